/*
 * Fills RoboGameManager.instance's prefab and spawn-point slots for the current scene, writing
 * slot 0 for the player and every later slot for AI robos. Build index 1 and any index above 2
 * take the player's prefab from the saved roboSelectedIndex, while index 2 always uses entry 6;
 * build index 0 changes nothing.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LevelRoboSelector : MonoBehaviour
{
    #region DECLARATIONS
    public static LevelRoboSelector instance;

    [SerializeField]
    private GameObject[] playerPrefabs;
    [SerializeField]
    private GameObject[] aiRoboPrefabs;
    [SerializeField]
    private Transform[] spawnPoints;
    #endregion

    #region AWAKE
    void Awake()
    {
        instance = this;
    }
    #endregion

    #region SETTING ROBO
    public void SetPlayerRobo()
    {
        if (SceneManager.GetActiveScene().buildIndex == 1)
        {
            // roboSelectedIndex indexes playerPrefabs directly, so it must be below that array's
            // length.
            RoboGameManager.instance.roboPrefabs[0] = playerPrefabs[SaveManager.Instance.state.roboSelectedIndex];
            RoboGameManager.instance.roboManagers[0].spawnPoint = spawnPoints[0];
        }
        else if (SceneManager.GetActiveScene().buildIndex == 2)
        {
            RoboGameManager.instance.roboPrefabs[0] = playerPrefabs[6];
            RoboGameManager.instance.roboManagers[0].spawnPoint = spawnPoints[0];
        }
        else if (SceneManager.GetActiveScene().buildIndex > 2)
        {
            RoboGameManager.instance.roboPrefabs[0] = playerPrefabs[SaveManager.Instance.state.roboSelectedIndex];
            RoboGameManager.instance.roboManagers[0].spawnPoint = spawnPoints[0];
        }
    }

    public void SetAIRobo()
    {
        // Slots start at 1 because slot 0 belongs to the player; spawnPoints needs at least as
        // many entries as roboManagers.
        int count = RoboGameManager.instance.roboManagers.Length;
        if (SceneManager.GetActiveScene().buildIndex == 1)
        {
            for (int i = 1; i < count; i++)
            {
                RoboGameManager.instance.roboPrefabs[i] = aiRoboPrefabs[0];
                RoboGameManager.instance.roboManagers[i].spawnPoint = spawnPoints[i];
            }
        }
        else if (SceneManager.GetActiveScene().buildIndex == 2)
        {
            for (int i = 1; i < count; i++)
            {
                RoboGameManager.instance.roboPrefabs[i] = aiRoboPrefabs[6];
                RoboGameManager.instance.roboManagers[i].spawnPoint = spawnPoints[i];
            }
        }
        else if (SceneManager.GetActiveScene().buildIndex > 2)
        {
            for (int i = 1; i < count; i++)
            {
                // careerRoboSelected is one-based here: a value of 1 picks aiRoboPrefabs[0], and
                // every AI robo gets that same prefab.
                RoboGameManager.instance.roboPrefabs[i] = aiRoboPrefabs[SaveManager.Instance.state.careerRoboSelected - 1];
                RoboGameManager.instance.roboManagers[i].spawnPoint = spawnPoints[i];
            }
        }
    }
    #endregion
}
