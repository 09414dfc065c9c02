// Stand-in for the transforming-robot character asset, with only what TransformingRobotUserController
// calls: each form and action plays its animation on the object's Animator, and Move walks the
// transform, vertical forward (z) and horizontal sideways (x).
using UnityEngine;

public class TransformingRobotCharacter : MonoBehaviour
{
    public string form = "Robot";
    public float speed = 0.1f;

    public void Plane() => Become("Plane");
    public void Robot() => Become("Robot");
    public void Tank() => Become("Tank");
    public void Attack() => Play("Attack");
    public void Punch() => Play("Punch");
    public void Hit() => Play("Hit");

    public void Move(float vertical, float horizontal)
    {
        Vector3 p = transform.position;
        transform.position = new Vector3(p.x + horizontal * speed, p.y, p.z + vertical * speed);
    }

    void Become(string newForm)
    {
        form = newForm;
        Play(newForm);
    }

    void Play(string state)
    {
        GetComponent<Animator>().Play(state);
    }
}
