/*
 * Keeps one persistent object that stops the device screen from sleeping. It quits the application
 * when Escape is pressed while the scene at build index 0 is active; Unity also reports the
 * Android back button as Escape.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class BackButtonAndSleepModeLogic : MonoBehaviour
{
    public static BackButtonAndSleepModeLogic instance;
    private void Awake()
    {
        if (instance == null)
        {
            DontDestroyOnLoad(gameObject);
            instance = this;
        }
        else if (instance != this)
        {
            Destroy(gameObject);
        }
    }

    void Start()
    {
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
    }

    private void LateUpdate()
    {
        if (Input.GetKeyDown(KeyCode.Escape) == true)
        {
            if (SceneManager.GetActiveScene().buildIndex == 0)
            {
                Application.Quit();
            }
        }
    }
}
