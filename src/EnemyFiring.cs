/*
 * Holds an enemy's player and aim transforms, which the level wires and retargets.
 */
using UnityEngine;

public class EnemyFiring : MonoBehaviour
{
    public Transform player;
    public Transform target;
}
