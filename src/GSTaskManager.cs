/*
 * Tracks five in-level objectives, shows on-screen prompts for them, and saves each one's
 * completion. Update polls every frame once Start's short delay ends, checking counters that other
 * scripts raise and bomb flags on RoboTriggerController.instance. When a check passes, its bool is
 * set, taskMsg is filled, and OnTaskComplete shows a banner followed by the next unfinished prompt
 * from IncompleteTaskMessage. Completion is written to SaveManager under a per-task index, in a
 * separate record for build index 1 or 2. AfterLevel later builds the results panel from those
 * saved records, not from the in-memory bools.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GSTaskManager : MonoBehaviour
{
    #region DECLARATIONS
    public static GSTaskManager instance;

    /// <summary>
    /// Completion flags, one per task; each is set once and never cleared here, which stops its
    /// task from firing again.
    /// </summary>
    [HideInInspector]
    public bool destroyAllTurrets, collectDropPod, defuseBomb, killAllRobos, plantBomb;
    /// <summary>
    /// Progress counters raised by other scripts through instance; the turret, drop pod and robo
    /// tasks complete when their counter equals exactly 2.
    /// </summary>
    [HideInInspector]
    public int turretsDestroyed, dropPodsCollected, robosKilled;
    [SerializeField]
    private GameObject afterLevel;
    [SerializeField]
    private Text resultText;
    [SerializeField]
    private Sprite[] taskIcons;
    [SerializeField]
    private Image[] taskStatusImage;
    [SerializeField]
    private GameObject nextButton;
    [SerializeField]
    private GameObject loadingIcon;
    public GameObject taskIncomplete, taskComplete;
    public Text taskText;
    private string taskMsg;

    private bool ready;
    /// <summary>
    /// Seconds each banner or prompt stays visible, and also the pause between a completion banner
    /// and the next prompt.
    /// </summary>
    private float taskDisplayTime = 2.0f;
    #endregion

    #region AWAKE
    void Awake()
    {
        instance = this;
    }
    #endregion

    #region START
    /// <summary>
    /// Hides all panels, starts the first prompt, and keeps ready false for 0.2 seconds so Update
    /// neither checks tasks nor reads RoboTriggerController.instance before then.
    /// </summary>
    IEnumerator Start()
    {
        ready = false;
        afterLevel.SetActive(false);
        taskIncomplete.SetActive(false);
        taskComplete.SetActive(false);
        taskText.text = string.Empty;
        StartCoroutine(IncompleteTaskMessage());
        yield return new WaitForSeconds(0.2f);
        ready = true;
    }
    #endregion

    #region UPDATE
    private void Update()
    {
        if (!ready)
        {
            return;
        }

        TurretDestroyTask();
        CollectDropPodTask();
        DefuseBombTask();
        KillRobosTask();
        PlantBombTask();
    }
    #endregion

    #region TURRET DESTROY TASK
    private void TurretDestroyTask()
    {
        // Saved as task index 0.
        if (turretsDestroyed == 2 && !destroyAllTurrets)
        {
            destroyAllTurrets = true;
            taskMsg = "Destroy All Turrets";
            // taskMsg is set first because the coroutine reads it through EndMessage before its
            // first yield.
            StartCoroutine(OnTaskComplete());
            // Build index 1 writes to the GSTD record and 2 to the Gyro record; other scenes only
            // call UpdateStats.
            if (SceneManager.GetActiveScene().buildIndex == 1)
            {
                SaveManager.Instance.SetGSTDTaskCompleted(0);
            }
            else if (SceneManager.GetActiveScene().buildIndex == 2)
            {
                SaveManager.Instance.SetGSGyroTaskCompleted(0);
            }
            SaveManager.Instance.UpdateStats();
        }
    }
    #endregion

    #region COLLECT DROP POD TASK
    private void CollectDropPodTask()
    {
        // Saved as task index 3.
        if (dropPodsCollected == 2 && !collectDropPod)
        {
            collectDropPod = true;
            taskMsg = "Collect All DropPod";
            StartCoroutine(OnTaskComplete());
            if (SceneManager.GetActiveScene().buildIndex == 1)
            {
                SaveManager.Instance.SetGSTDTaskCompleted(3);
            }
            else if (SceneManager.GetActiveScene().buildIndex == 2)
            {
                SaveManager.Instance.SetGSGyroTaskCompleted(3);
            }
            SaveManager.Instance.UpdateStats();
        }
    }
    #endregion

    #region DEFUSE BOMB TASK
    private void DefuseBombTask()
    {
        // Saved as task index 1; completion comes from RoboTriggerController's defused flag rather
        // than a counter.
        if (RoboTriggerController.instance.GSbombDefused && !defuseBomb)
        {
            defuseBomb = true;
            taskMsg = "Defuse Bomb";
            StartCoroutine(OnTaskComplete());
            if (SceneManager.GetActiveScene().buildIndex == 1)
            {
                SaveManager.Instance.SetGSTDTaskCompleted(1);
            }
            else if (SceneManager.GetActiveScene().buildIndex == 2)
            {
                SaveManager.Instance.SetGSGyroTaskCompleted(1);
            }
            SaveManager.Instance.UpdateStats();
        }
    }
    #endregion

    #region KILL ROBOS TASK
    private void KillRobosTask()
    {
        // Saved as task index 2.
        if (robosKilled == 2 && !killAllRobos)
        {
            killAllRobos = true;
            taskMsg = "Kill All Robos";
            StartCoroutine(OnTaskComplete());
            if (SceneManager.GetActiveScene().buildIndex == 1)
            {
                SaveManager.Instance.SetGSTDTaskCompleted(2);
            }
            else if (SceneManager.GetActiveScene().buildIndex == 2)
            {
                SaveManager.Instance.SetGSGyroTaskCompleted(2);
            }
            SaveManager.Instance.UpdateStats();
        }
    }
    #endregion

    #region PLANT BOMB TASK
    private void PlantBombTask()
    {
        // Saved as task index 4.
        if (RoboTriggerController.instance.bombPlanted && !plantBomb)
        {
            plantBomb = true;
            taskMsg = "Plant Bomb";
            StartCoroutine(OnTaskComplete());
            if (SceneManager.GetActiveScene().buildIndex == 1)
            {
                SaveManager.Instance.SetGSTDTaskCompleted(4);
            }
            else if (SceneManager.GetActiveScene().buildIndex == 2)
            {
                SaveManager.Instance.SetGSGyroTaskCompleted(4);
            }
            SaveManager.Instance.UpdateStats();
        }
    }
    #endregion

    #region ON TASK COMPLETE COROUTINE
    /// <summary>
    /// Shows the banner for taskDisplayTime, blanks it, waits another taskDisplayTime, then shows
    /// the next unfinished prompt; with the default 2 seconds that prompt appears 4 seconds after
    /// completion. Tasks finishing close together run overlapping copies that share taskText.
    /// </summary>
    IEnumerator OnTaskComplete()
    {
        taskComplete.SetActive(true);
        string message = EndMessage();
        taskText.text = message;

        yield return new WaitForSeconds(taskDisplayTime);
        taskComplete.SetActive(false);
        taskText.text = string.Empty;
        yield return new WaitForSeconds(taskDisplayTime);
        StartCoroutine(IncompleteTaskMessage());
    }

    /// <summary>
    /// For indices 0 to 4, sets taskStatusImage[i] to taskIcons[1] if saved complete, else
    /// taskIcons[0], so these arrays need at least 5 and 2 entries. Completions saved in earlier
    /// plays count too. In scenes other than build index 1 or 2, count stays 0 and the result reads
    /// TRY AGAIN.
    /// </summary>
    public void AfterLevel()
    {
        int count = 0;
        if(SceneManager.GetActiveScene().buildIndex == 1)
        {
            for(int i = 0; i < 5; i++)
            {
                if (SaveManager.Instance.IsGSTDTaskCompleted(i))
                {
                    taskStatusImage[i].sprite = taskIcons[1];
                    count++;
                }
                else
                {
                    taskStatusImage[i].sprite = taskIcons[0];
                }
            }
        }
        else if (SceneManager.GetActiveScene().buildIndex == 2)
        {
            for (int i = 0; i < 5; i++)
            {
                if (SaveManager.Instance.IsGSGyroTaskCompleted(i))
                {
                    taskStatusImage[i].sprite = taskIcons[1];
                    count++;
                }
                else
                {
                    taskStatusImage[i].sprite = taskIcons[0];
                }
            }
        }

        if(count == 5)
        {
            resultText.text = "COMPLETED !!!";
        }
        else
        {
            resultText.text = "TRY AGAIN !!!";
        }
        nextButton.SetActive(true);
        loadingIcon.SetActive(false);
        afterLevel.SetActive(true);
    }

    /// <summary>
    /// Swaps the next button for the loading icon and sets returnFromLevel to 1 in the save state;
    /// it loads no scene itself.
    /// </summary>
    public void OnTaskCompletion()
    {
        nextButton.SetActive(false);
        loadingIcon.SetActive(true);
        SaveManager.Instance.state.returnFromLevel = 1;
    }
    #endregion

    #region INCOMPLETE_TASK_COROUTINE
    IEnumerator IncompleteTaskMessage()
    {
        // The incomplete panel shows unless all five flags are set.
        taskIncomplete.SetActive(!(destroyAllTurrets && defuseBomb && killAllRobos && collectDropPod && plantBomb));
        // Prompts only the first unfinished task in this fixed order, which differs from the saved
        // index order; with all done, the text is left unchanged.
        if (!destroyAllTurrets)
        {
            taskText.text = "Destroy All Turrets";
        }
        else if (!defuseBomb)
        {
            taskText.text = "Defuse Bomb";
        }
        else if (!killAllRobos)
        {
            taskText.text = "Kill All Robos";
        }
        else if (!collectDropPod)
        {
            taskText.text = "Collect All DropPods";
        }
        else if (!plantBomb)
        {
            taskText.text = "Plant Bomb";
        }
        yield return new WaitForSeconds(taskDisplayTime);
        taskIncomplete.SetActive(false);
        taskText.text = string.Empty;
    }
    #endregion

    #region END MESSAGE
    string EndMessage()
    {
        return taskMsg;
    }
    #endregion
}
