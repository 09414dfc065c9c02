/*
 * Records itself as the static Instance on Awake, holds the current level number, and shows the
 * level-failed or level-complete panel when asked.
 */
using UnityEngine;

public class GameManager : MonoBehaviour
{
    public static GameManager Instance;
    public int CurrentLevel = 1;

    public GameObject levelFailedPanel;
    public GameObject levelCompletePanel;

    void Awake()
    {
        Instance = this;
    }

    public void GameLoose()
    {
        levelFailedPanel.SetActive(true);
    }

    public void TaskComplete()
    {
        levelCompletePanel.SetActive(true);
    }
}
