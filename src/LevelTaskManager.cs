/*
 * Tracks the two objectives picked for the current level, shows on-screen banners as they are met,
 * saves their completion and the best round count, and works out the coin reward at the end of the
 * level. Awake sets a completion flag for every task and shows a reminder of the first unfinished
 * one. Start reads the level and, after a 0.2 second delay, turns on per-frame polling in Update,
 * which runs the check for each selected task. Each check sets its flag once and starts
 * OnTaskComplete, which saves progress and bumps the completed count. AfterLevel then turns the
 * counters and that count into coins; GetDoubleBonus and ShowAd handle the rewarded-ad path.
 */
using UnityEngine;
using System.Collections;
using System;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Advertisements;

/// <summary>
/// These attributes make Unity add both ad components alongside this one, so the
/// GetComponent&lt;GoogleAdLev&gt; lookup in Start finds one.
/// </summary>
[RequireComponent(typeof(GoogleAdLev))]
[RequireComponent(typeof(UnityAdsLev))]
public class LevelTaskManager : MonoBehaviour
{
    //Task Completion
    [SerializeField] [Header("Tasks")]
    Sprite[] taskCompletionSprites;

    /// <summary>
    /// Seconds that each completion or reminder banner stays on screen before it is hidden and its
    /// text cleared.
    /// </summary>
    float taskDisplayTime = 2f;
    /// <summary>
    /// Indexed by the integer value of the Task enum. Only slots 1 to 10 are written, so slot 0
    /// keeps its default false. OtherTaskStatus fills the flags in Awake and each task check sets
    /// its own flag to true once.
    /// </summary>
    bool[] taskCompleted = new bool[11];

    [HideInInspector]
    public int currentTaskCompleteCount;
    [SerializeField]
    Text roundText, task1Text, task2Text;
    [SerializeField]
    Image roundImage, task1Image, task2Image;

    //Earnings
    int earningsBaseValue = 50;
    /// <summary>
    /// Coins for each drop pod, turret and robo. The defaults match career robos 1 and 7, and
    /// EarningValues rescales them for the others.
    /// </summary>
    int dropPodsEarningValue = 10;
    int turretsEarningValue = 20;
    int robosEarningValue = 30;

    /// <summary>
    /// Set from zero in AfterLevel. GetDoubleBonus adds the same amount to the saved coins a second
    /// time.
    /// </summary>
    int coinsEarned;
    [HideInInspector]
    public bool winAllRounds;
    [HideInInspector]
    public float timer;

	/// <summary>
	/// Set in Awake, so the most recently awakened manager is the one other scripts reach.
	/// </summary>
	public static LevelTaskManager instance;
    [HideInInspector]
    public int dropPodsCollected;
    [HideInInspector]
    public int turretsDestroyed;
    [HideInInspector]
    public int robosKilled;
    [HideInInspector]
    public int totalRobosKilled;

    /// <summary>
    /// 1-based level number taken from the save state. Save arrays are indexed with level - 1.
    /// </summary>
    int level;

    /// <summary>
    /// Level totals that the drop-pod, turret and robo checks compare with exact equality against
    /// the counters above.
    /// </summary>
    public int AllDropPodsCount;
    public int AllTurretsCount;
    public int RobosInLevelCount;

    /// <summary>
    /// Banner objects. Only one of them is meant to be active while taskText shows its label.
    /// </summary>
    public GameObject taskIncomplete;
    public GameObject taskComplete;

    /// <summary>
    /// GetDoubleBonus hides the first object and shows the second after paying the bonus.
    /// </summary>
    public GameObject GetBonus, GotBonus;

    public Text taskText, starsText, coinsEarnedText, bonusCoinsText, bonusEarnedText;

    public Text tasksCountText, dropPodsCountText, turretsCountText, robosCountText;
    public Text tasksCoinsText, dropPodsCoinsText, turretsCoinsText, robosCoinsText;

    [SerializeField]
    Text adMsgText;

    /// <summary>
    /// Written by whichever check succeeds, just before it starts OnTaskComplete. OnTaskComplete
    /// reads it through EndMessage before it yields.
    /// </summary>
    string taskMsg;

    /// <summary>
    /// Stays false until Start's delay ends, so Update does no checks or timing before then.
    /// </summary>
    bool ready;

    GoogleAdLev googleAdScript;

    void Awake()
    {
        // Assigned in Awake rather than Start so that other components can use instance from their
        // own Start.
        instance = this;

        taskIncomplete.SetActive(false);

        taskComplete.SetActive(false);

        taskText.text = string.Empty;

        // Flags must be set before the first reminder and the first Update check read them.
        OtherTaskStatus();

        // Shows the first unfinished selected task as soon as the level loads.
        StartCoroutine(IncompleteTaskMessage());

    }

    // Use this for initialization
    IEnumerator Start ()
    {
        // Hidden until DisplayAdMessage turns it on for a short message.
        adMsgText.enabled = false;

        googleAdScript = GetComponent<GoogleAdLev>();
		ready = false;
		// For example, level 3 maps to index 2 in the per-robo save arrays used by SetTaskStatus.
		level = SaveManager.Instance.state.careerRoboLevSelected;
		// For the first 0.2 seconds Update returns at once, so no task can complete and the timer
		// does not advance.
		yield return new WaitForSeconds (0.2f);
		ready = true;
        // Runs after the delay, so the per-unit values are rescaled well before AfterLevel uses
        // them.
        EarningValues();


    }


	/// <summary>
	/// Runs only the checks for tasks chosen in either slot. A task chosen in both slots is still
	/// checked once per frame. Each check has its own taskCompleted guard, so repeated frames do
	/// not complete a task twice.
	/// </summary>
	void Update () 
	{
        if (!ready)
            return;
        
            if (SaveManager.Instance.state.task1Selected == Task.collectAllDropPods || SaveManager.Instance.state.task2Selected == Task.collectAllDropPods)
                CollectAllDropPods();
       
            if (SaveManager.Instance.state.task1Selected == Task.destroyAllTurrets || SaveManager.Instance.state.task2Selected == Task.destroyAllTurrets)
                DestroyAllTurrets();

            if (SaveManager.Instance.state.task1Selected == Task.killAllRobosAndWin || SaveManager.Instance.state.task2Selected == Task.killAllRobosAndWin)
                KillAllRobosAndWin();

            if (SaveManager.Instance.state.task1Selected == Task.explodeBombAtEnemyBase || SaveManager.Instance.state.task2Selected == Task.explodeBombAtEnemyBase)
                ExplodeBombAtEnemyBase();

            if (SaveManager.Instance.state.task1Selected == Task.winWithin180Secs || SaveManager.Instance.state.task2Selected == Task.winWithin180Secs)
                WinWithin180Secs();

            if (SaveManager.Instance.state.task1Selected == Task.winWithHalfHealthRemaining || SaveManager.Instance.state.task2Selected == Task.winWithHalfHealthRemaining)
                WinWithHalfHealthRemaining();

            if (SaveManager.Instance.state.task1Selected == Task.winWithoutBaseDefender || SaveManager.Instance.state.task2Selected == Task.winWithoutBaseDefender)
                WinWithoutBaseDefender();

            if (SaveManager.Instance.state.task1Selected == Task.winWithoutIncreasingPlayerSpeed || SaveManager.Instance.state.task2Selected == Task.winWithoutIncreasingPlayerSpeed)
                WinWithoutIncreasingPlayerSpeed();

            if (SaveManager.Instance.state.task1Selected == Task.winWithSameLevelRobo || SaveManager.Instance.state.task2Selected == Task.winWithSameLevelRobo)
                WinWithSameLevelRobo();

            if (SaveManager.Instance.state.task1Selected == Task.winWithLowLevelRobo || SaveManager.Instance.state.task2Selected == Task.winWithLowLevelRobo)
                WinWithLowerLevelRobo();

            // Runs every frame whatever tasks are selected. It fires once when the round count
            // reaches 3.
            WinAllRounds();

    }

    /// <summary>
    /// Completes when the collected count equals the level total exactly. With AllDropPodsCount at
    /// 0 and nothing collected, it completes on the first polled frame.
    /// </summary>
    void CollectAllDropPods()
    {
        if (dropPodsCollected == AllDropPodsCount && !taskCompleted[1])
        {
            taskMsg = "Collect All DropPods";
            taskCompleted[1] = true;
            StartCoroutine(OnTaskComplete());
        }
    }

    /// <summary>
    /// Same exact-equality rule as drop pods, using turretsDestroyed against AllTurretsCount.
    /// </summary>
    void DestroyAllTurrets()
    {
        if (turretsDestroyed == AllTurretsCount && !taskCompleted[2])
        {
            taskMsg = "Destroy All Turrets";
            taskCompleted[2] = true;
            StartCoroutine(OnTaskComplete());
        }
    }

    /// <summary>
    /// Compares robosKilled, not totalRobosKilled, with RobosInLevelCount.
    /// </summary>
    void KillAllRobosAndWin()
    {
        if (robosKilled == RobosInLevelCount && !taskCompleted[3])
        {
            taskMsg = "Kill All Robos And Win";
            taskCompleted[3] = true;
            StartCoroutine(OnTaskComplete());
        }
    }

    /// <summary>
    /// Needs both the planted flag on RoboTriggerController and the exploded flag on
    /// RoboGameManager to be true in the same frame.
    /// </summary>
    void ExplodeBombAtEnemyBase()
    {
        if (RoboTriggerController.instance.bombPlanted && RoboGameManager.instance.bombExploded && !taskCompleted[4])
        {
            taskMsg = "Explode Bomb At Enemy Base";
            taskCompleted[4] = true;
            StartCoroutine(OnTaskComplete());
        }
    }

    void WinWithin180Secs()
    {
        // Success needs the level completed while the timer is under 180. If the level completes
        // with the timer at 180 or more, neither branch runs, the flag stays false and the task
        // stays incomplete.
        if (RoboGameManager.instance.CompletedLevel() && timer < 180 && !taskCompleted[5])
        {
            taskMsg = "Win Within 180 Secs";
            taskCompleted[5] = true;
            StartCoroutine(OnTaskComplete());
        }
        else if (!RoboGameManager.instance.CompletedLevel() && !taskCompleted[5])
        {
            // The timer grows only in frames before completion, so its value is frozen at the
            // moment CompletedLevel first returns true.
            timer += Time.deltaTime;

            // Each window is one second wide, and the check runs every frame. So every frame whose
            // timer falls in [30, 31) starts a reminder, and the return skips the later windows
            // for that frame. After 181 seconds the timer keeps growing but no further reminder is
            // shown.
            if (timer >= 30 && timer < 31)
            {
                StartCoroutine(IncompleteWinWithinSecsTaskMessage(30));
                return;
            }
            if (timer >= 60 && timer < 61)
            {
                StartCoroutine(IncompleteWinWithinSecsTaskMessage(60));
                return;
            }
            if (timer >= 90 && timer < 91)
            {
                StartCoroutine(IncompleteWinWithinSecsTaskMessage(90));
                return;
            }
            if (timer >= 120 && timer < 121)
            {
                StartCoroutine(IncompleteWinWithinSecsTaskMessage(120));
                return;
            }
            if (timer >= 150 && timer < 151)
            {
                StartCoroutine(IncompleteWinWithinSecsTaskMessage(150));
                return;
            }
            if (timer >= 180 && timer < 181)
            {
                StartCoroutine(IncompleteWinWithinSecsTaskMessage(180));
                return;
            }
        }
       
    }

    /// <summary>
    /// While the level stays completed, this re-checks health every frame until the health test
    /// passes once.
    /// </summary>
    void WinWithHalfHealthRemaining()
    {
        if (RoboGameManager.instance.CompletedLevel() && !taskCompleted[6])
        {
            // Sets the flag only when the health check passes. The check itself lives on
            // RoboController.
            if (RoboController.instance.IsPlayerHealthMoreThanHalf())
            {
                taskMsg = "Win With Half Health Remaining";
                taskCompleted[6] = true;
                StartCoroutine(OnTaskComplete());
            }
        }
    }

    /// <summary>
    /// Succeeds on completion only if level bonus 0 is not unlocked in the save state.
    /// </summary>
    void WinWithoutBaseDefender()
    {
        if (RoboGameManager.instance.CompletedLevel() && !SaveManager.Instance.IsLevelBonusUnlocked(0) && !taskCompleted[7])
        {
            taskMsg = "Win Without Base Defender Turret";
            taskCompleted[7] = true;
            StartCoroutine(OnTaskComplete());
        }
    }

    /// <summary>
    /// Same pattern as the base-defender task, but for level bonus 1.
    /// </summary>
    void WinWithoutIncreasingPlayerSpeed()
    {
        if (RoboGameManager.instance.CompletedLevel() && !SaveManager.Instance.IsLevelBonusUnlocked(1) && !taskCompleted[8])
        {
            taskMsg = "Win Without Increasing Player Speed";
            taskCompleted[8] = true;
            StartCoroutine(OnTaskComplete());
        }
    }

    void WinWithSameLevelRobo()
    {
        // roboSelectedIndex is zero-based, so + 1 turns it into a level number. For example, index
        // 2 gives 3, and the task passes when roboMainLevelSelected is also 3.
        if (LevelTaskController.instance.roboMainLevelSelected == SaveManager.Instance.state.roboSelectedIndex + 1 && RoboGameManager.instance.CompletedLevel() && !taskCompleted[9])
        {
            taskMsg = "Win With Same Level Robo";
            taskCompleted[9] = true;
            StartCoroutine(OnTaskComplete());
        }
    }

    void WinWithLowerLevelRobo()
    {
        // Passes when the level's robo level is higher than the player's. For example,
        // roboMainLevelSelected 4 against index 2 (level 3) passes, and 3 against the same index
        // does not.
        if(LevelTaskController.instance.roboMainLevelSelected > SaveManager.Instance.state.roboSelectedIndex + 1 && RoboGameManager.instance.CompletedLevel() && !taskCompleted[10])
        {
            taskMsg = "Win With Low Level Robo";
            taskCompleted[10] = true;
            StartCoroutine(OnTaskComplete());
        }
    }

    void WinAllRounds()
    {
        // Fires when RoboGameManager reports exactly 3 round wins.
        if(RoboGameManager.instance.roundWins == 3 && !winAllRounds)
        {
            winAllRounds = true;
            taskMsg = "Win All Rounds";
            // Cancels the increment that OnTaskComplete makes after the banner, so this event
            // leaves currentTaskCompleteCount unchanged overall.
            currentTaskCompleteCount--;
            StartCoroutine(OnTaskComplete());
        }
    }

    /// <summary>
    /// Starts the completion banner, saves progress at once, waits taskDisplayTime, then counts the
    /// task and shows a reminder for anything still unfinished.
    /// </summary>
    IEnumerator OnTaskComplete()
    {
        taskComplete.SetActive(true);

        // Saving happens before the wait, so progress is stored even if the scene changes while
        // the banner is up.
        SetTaskStatus();

        // Reading taskMsg before the yield fixes this banner's text, even if another task
        // completes and overwrites taskMsg during the wait.
        var message = EndMessage();

        taskText.text = message;

        yield return new WaitForSeconds(taskDisplayTime);

        taskComplete.SetActive(false);

        taskText.text = string.Empty;

        // The count goes up only after the full display time. A task completed less than
        // taskDisplayTime before AfterLevel runs is not yet counted.
        currentTaskCompleteCount++;

        // Chains to the reminder, so after each completion the next unfinished selected task is
        // shown.
        StartCoroutine(IncompleteTaskMessage());
    }

    /// <summary>
    /// Shares taskIncomplete and taskText with the other banners, so an overlapping banner can hide
    /// this one or clear its text when it finishes.
    /// </summary>
    IEnumerator IncompleteWinWithinSecsTaskMessage(int elapsed)
    {
        taskIncomplete.SetActive(true);

        taskText.text = "Win Within 180 Secs(Elapsed " + elapsed + "s)";

        yield return new WaitForSeconds(taskDisplayTime);

        taskIncomplete.SetActive(false);

        taskText.text = string.Empty;
    }

    /// <summary>
    /// Shows one reminder at most: the first match in this chain, checking slot 1's task before
    /// slot 2's. If both tasks are done, nothing is shown, but the coroutine still waits and then
    /// clears the text and banner.
    /// </summary>
    IEnumerator IncompleteTaskMessage()
    {
        // Every branch pairs the flag at a task's enum index with that task being selected in the
        // slot.
        if (!taskCompleted[1] && SaveManager.Instance.state.task1Selected == Task.collectAllDropPods)
        {

            taskText.text = "Collect All DropPods";

            taskIncomplete.SetActive(true);
        }
        else if (!taskCompleted[2] && SaveManager.Instance.state.task1Selected == Task.destroyAllTurrets)
        {
            taskText.text = "Destroy All Turrets";

            taskIncomplete.SetActive(true);
        }
        else if (!taskCompleted[3] && SaveManager.Instance.state.task1Selected == Task.killAllRobosAndWin)
        {
            taskText.text = "Kill All Robos And Win";

            taskIncomplete.SetActive(true);
        }
        else if (!taskCompleted[4] && SaveManager.Instance.state.task1Selected == Task.explodeBombAtEnemyBase)
        {
            taskText.text = "Explode Bomb At Enemy Base";

            taskIncomplete.SetActive(true);
        }
        else if (!taskCompleted[5] && SaveManager.Instance.state.task1Selected== Task.winWithin180Secs)
        {
            taskText.text = "Win Within 180s";

            taskIncomplete.SetActive(true);
        }
        else if (!taskCompleted[6] && SaveManager.Instance.state.task1Selected== Task.winWithHalfHealthRemaining)
        {
            taskText.text = "Win With 50% Health Remaining";

            taskIncomplete.SetActive(true);
        }
        else if (!taskCompleted[7] && SaveManager.Instance.state.task1Selected== Task.winWithoutBaseDefender)
        {
            taskText.text = "Win Without Base Defender Turret";

            taskIncomplete.SetActive(true);
        }
        else if (!taskCompleted[8] && SaveManager.Instance.state.task1Selected== Task.winWithoutIncreasingPlayerSpeed)
        {
            taskText.text = "Win Without Increasing Player Speed";

            taskIncomplete.SetActive(true);
        }
        else if (!taskCompleted[9] && SaveManager.Instance.state.task1Selected== Task.winWithSameLevelRobo)
        {
            taskText.text = "Win With Same Level Robo";

            taskIncomplete.SetActive(true);
        }
        else if (!taskCompleted[10] && SaveManager.Instance.state.task1Selected == Task.winWithLowLevelRobo)
        {
            taskText.text = "Win With Low Level Robo";

            taskIncomplete.SetActive(true);
        }

        else if (!taskCompleted[1] && SaveManager.Instance.state.task2Selected == Task.collectAllDropPods)
        {
            taskText.text = "Collect All DropPods";

            taskIncomplete.SetActive(true);
        }
        else if (!taskCompleted[2] && SaveManager.Instance.state.task2Selected == Task.destroyAllTurrets)
        {
            taskText.text = "Destroy All Turrets";

            taskIncomplete.SetActive(true);
        }
        else if (!taskCompleted[3] && SaveManager.Instance.state.task2Selected == Task.killAllRobosAndWin)
        {
            taskText.text = "Kill All Robos And Win";

            taskIncomplete.SetActive(true);
        }
        else if (!taskCompleted[4] && SaveManager.Instance.state.task2Selected == Task.explodeBombAtEnemyBase)
        {
            taskText.text = "Explode Bomb At Enemy Base";

            taskIncomplete.SetActive(true);
        }
        else if (!taskCompleted[5] && SaveManager.Instance.state.task2Selected == Task.winWithin180Secs)
        {
            taskText.text = "Win Within 180s";

            taskIncomplete.SetActive(true);
        }
        else if (!taskCompleted[6] && SaveManager.Instance.state.task2Selected == Task.winWithHalfHealthRemaining)
        {
            taskText.text = "Win With 50% Health Reamining";

            taskIncomplete.SetActive(true);
        }
        else if (!taskCompleted[7] && SaveManager.Instance.state.task2Selected == Task.winWithoutBaseDefender)
        {
            taskText.text = "Win Without Base Defender Turret";

            taskIncomplete.SetActive(true);
        }
        else if (!taskCompleted[8] && SaveManager.Instance.state.task2Selected == Task.winWithoutIncreasingPlayerSpeed)
        {
            taskText.text = "Win Without Increasing Player Speed";

            taskIncomplete.SetActive(true);
        }
        else if (!taskCompleted[9] && SaveManager.Instance.state.task2Selected == Task.winWithSameLevelRobo)
        {
            taskText.text = "Win With Same Level Robo";

            taskIncomplete.SetActive(true);
        }
        else if (!taskCompleted[10] && SaveManager.Instance.state.task2Selected == Task.winWithLowLevelRobo)
        {
            taskText.text = "Win With Low Level Robo";

            taskIncomplete.SetActive(true);
        }

        // Hides the banner and clears the text after the wait, whether or not a branch above
        // matched.
        yield return new WaitForSeconds(taskDisplayTime);

        taskIncomplete.SetActive(false);

        taskText.text = string.Empty;
    }

    /// <summary>
    /// Returns the label last stored in taskMsg by a task check.
    /// </summary>
    string EndMessage()
    {
        return taskMsg;
    }

    /// <summary>
    /// Picks the per-robo save arrays from careerRoboSelected (1 to 12). It keeps the higher of the
    /// stored and current round wins at index level - 1, then records task flags for that robo. Any
    /// other value only saves stats.
    /// </summary>
    public void SetTaskStatus()
    {
        if (SaveManager.Instance.state.careerRoboSelected == 1)
        {
            // A stored count is only ever raised. For example, a stored 2 with a current 1 stays
            // 2.
            if (RoboGameManager.instance.roundWins > SaveManager.Instance.state.c09RoundsWon[(level - 1)])
                SaveManager.Instance.state.c09RoundsWon[(level - 1)] = RoboGameManager.instance.roundWins;

            Setc09TaskStatus(level);
           
        }
        if (SaveManager.Instance.state.careerRoboSelected == 2)
        {
            if (RoboGameManager.instance.roundWins > SaveManager.Instance.state.c17RoundsWon[(level - 1)])
                SaveManager.Instance.state.c17RoundsWon[(level - 1)] = RoboGameManager.instance.roundWins;

            Setc17TaskStatus(level);
           
        }
        if (SaveManager.Instance.state.careerRoboSelected == 3)
        {
            if (RoboGameManager.instance.roundWins > SaveManager.Instance.state.c33RoundsWon[(level - 1)])
                SaveManager.Instance.state.c33RoundsWon[(level - 1)] = RoboGameManager.instance.roundWins;

            Setc33TaskStatus(level);
           
        }

        if (SaveManager.Instance.state.careerRoboSelected == 4)
        {
            if (RoboGameManager.instance.roundWins > SaveManager.Instance.state.c55RoundsWon[(level - 1)])
                SaveManager.Instance.state.c55RoundsWon[(level - 1)] = RoboGameManager.instance.roundWins;

            Setc55TaskStatus(level);
          
        }
        if (SaveManager.Instance.state.careerRoboSelected == 5)
        {
            if (RoboGameManager.instance.roundWins > SaveManager.Instance.state.c71RoundsWon[(level - 1)])
                SaveManager.Instance.state.c71RoundsWon[(level - 1)] = RoboGameManager.instance.roundWins;

            Setc71TaskStatus(level);
        }

        if (SaveManager.Instance.state.careerRoboSelected == 6)
        {
            if (RoboGameManager.instance.roundWins > SaveManager.Instance.state.c90RoundsWon[(level - 1)])
                SaveManager.Instance.state.c90RoundsWon[(level - 1)] = RoboGameManager.instance.roundWins;

            Setc90TaskStatus(level);
           
        }
        if (SaveManager.Instance.state.careerRoboSelected == 7)
        {
            if (RoboGameManager.instance.roundWins > SaveManager.Instance.state.s09RoundsWon[(level - 1)])
                SaveManager.Instance.state.s09RoundsWon[(level - 1)] = RoboGameManager.instance.roundWins;

            Sets09TaskStatus(level);
          
        }

        if (SaveManager.Instance.state.careerRoboSelected == 8)
        {
            if (RoboGameManager.instance.roundWins > SaveManager.Instance.state.s17RoundsWon[(level - 1)])
                SaveManager.Instance.state.s17RoundsWon[(level - 1)] = RoboGameManager.instance.roundWins;

            Sets17TaskStatus(level);
            
        }
        if (SaveManager.Instance.state.careerRoboSelected ==9)
        {
            if (RoboGameManager.instance.roundWins > SaveManager.Instance.state.s33RoundsWon[(level - 1)])
                SaveManager.Instance.state.s33RoundsWon[(level - 1)] = RoboGameManager.instance.roundWins;

            Sets33TaskStatus(level);
          
        }

        if (SaveManager.Instance.state.careerRoboSelected == 10)
        {
            if (RoboGameManager.instance.roundWins > SaveManager.Instance.state.s55RoundsWon[(level - 1)])
                SaveManager.Instance.state.s55RoundsWon[(level - 1)] = RoboGameManager.instance.roundWins;

            Sets55TaskStatus(level);
            
        }
        if (SaveManager.Instance.state.careerRoboSelected == 11)
        {
            if (RoboGameManager.instance.roundWins > SaveManager.Instance.state.s71RoundsWon[(level - 1)])
                SaveManager.Instance.state.s71RoundsWon[(level - 1)] = RoboGameManager.instance.roundWins;

            Sets71TaskStatus(level);
            
        }

        if (SaveManager.Instance.state.careerRoboSelected == 12)
        {
            if (RoboGameManager.instance.roundWins > SaveManager.Instance.state.s90RoundsWon[(level - 1)])
                SaveManager.Instance.state.s90RoundsWon[(level - 1)] = RoboGameManager.instance.roundWins;

            Sets90TaskStatus(level);
         
        }

        

        // Runs after every branch, so round and task updates are saved together.
        SaveManager.Instance.UpdateStats();
    }

    /// <summary>
    /// The loop only ever matches i equal to the selected task's value, so it amounts to checking
    /// that task's flag. Slot 1 is recorded with 3 and slot 2 with 4.
    /// </summary>
    void Setc09TaskStatus(int level)
    {
        // Index 0 is included, and its flag is always false, so a task value of 0 is never
        // recorded.
        for (int i = 0; i <= 10; i++)
        {
            if ((int)SaveManager.Instance.state.task1Selected == i)
            {
                if (taskCompleted[i])
                {
                    // Slot 1 of this robo's tasks for the level at index level - 1.
                    SaveManager.Instance.Setc09LevelTaskCompleted((level - 1), 3);
                }
            }
            if ((int)SaveManager.Instance.state.task2Selected == i)
            {
                if (taskCompleted[i])
                {
                    SaveManager.Instance.Setc09LevelTaskCompleted((level - 1), 4);
                }
            }
        }
    }
    /// <summary>
    /// Unlike Setc09TaskStatus, the tasks come from RoboC17Tasks' LevelTask1 and LevelTask2 entries
    /// at position level. The save call still uses level - 1.
    /// </summary>
    void Setc17TaskStatus(int level)
    {
        for (int i = 0; i <= 10; i++)
        {
            // Casts the stored task to int so it can be compared with the loop index and used to
            // read taskCompleted.
            if ((int)RoboC17Tasks.instance.LevelTask1[level] == i)
            {
                if (taskCompleted[i])
                {
                    SaveManager.Instance.Setc17LevelTaskCompleted((level - 1), 3);
                }

            }


            if ((int)RoboC17Tasks.instance.LevelTask2[level] == i)
            {
                if (taskCompleted[i])
                {
                    SaveManager.Instance.Setc17LevelTaskCompleted((level - 1), 4);
                }
            }
        }
    }

    void Setc33TaskStatus(int level)
    {
        for (int i = 0; i <= 10; i++)
        {
            if ((int)RoboC33Tasks.instance.LevelTask1[level] == i)
            {
                if (taskCompleted[i])
                {
                    SaveManager.Instance.Setc33LevelTaskCompleted((level - 1), 3);
                }

            }


            if ((int)RoboC33Tasks.instance.LevelTask2[level] == i)
            {
                if (taskCompleted[i])
                {
                    SaveManager.Instance.Setc33LevelTaskCompleted((level - 1), 4);
                }
            }
        }
    }

    void Setc55TaskStatus(int level)
    {
        for (int i = 0; i <= 10; i++)
        {
            if ((int)RoboC55Tasks.instance.LevelTask1[level] == i)
            {
                if (taskCompleted[i])
                {
                    SaveManager.Instance.Setc55LevelTaskCompleted((level - 1), 3);
                }
            }

            if ((int)RoboC55Tasks.instance.LevelTask2[level] == i)
            {
                if (taskCompleted[i])
                {
                    SaveManager.Instance.Setc55LevelTaskCompleted((level - 1), 4);
                }
            }
        }
    }

    void Setc71TaskStatus(int level)
    {
        for (int i = 0; i <= 10; i++)
        {
            if ((int)RoboC71Tasks.instance.LevelTask1[level] == i)
            {
                if (taskCompleted[i])
                {
                    SaveManager.Instance.Setc71LevelTaskCompleted((level - 1), 3);
                }
            }

            if ((int)RoboC71Tasks.instance.LevelTask2[level] == i)
            {
                if (taskCompleted[i])
                {
                    SaveManager.Instance.Setc71LevelTaskCompleted((level - 1), 4);
                }
            }
        }
    }

    void Setc90TaskStatus(int level)
    {
        for (int i = 0; i <= 10; i++)
        {
            if ((int)RoboC90Tasks.instance.LevelTask1[level] == i)
            {
                if (taskCompleted[i])
                {
                    SaveManager.Instance.Setc90LevelTaskCompleted((level - 1), 3);
                }
            }

            if ((int)RoboC90Tasks.instance.LevelTask2[level] == i)
            {
                if (taskCompleted[i])
                {
                    SaveManager.Instance.Setc90LevelTaskCompleted((level - 1), 4);
                }
            }
        }
    }

    /// <summary>
    /// The second group of robos (7 to 12) uses the same pattern with their own save setters. This
    /// one reads its task lists from RoboC09Tasks.
    /// </summary>
    void Sets09TaskStatus(int level)
    {
        for (int i = 0; i <= 10; i++)
        {
            if ((int)RoboC09Tasks.instance.LevelTask1[level] == i)
            {
                if (taskCompleted[i])
                {
                    SaveManager.Instance.Sets09LevelTaskCompleted((level - 1), 3);
                }
            }

            if ((int)RoboC09Tasks.instance.LevelTask2[level] == i)
            {
                if (taskCompleted[i])
                {
                    SaveManager.Instance.Sets09LevelTaskCompleted((level - 1), 4);
                }
            }
        }
    }

    void Sets17TaskStatus(int level)
    {
        for (int i = 0; i <= 10; i++)
        {
            if ((int)RoboC17Tasks.instance.LevelTask1[level] == i)
            {
                if (taskCompleted[i])
                {
                    SaveManager.Instance.Sets17LevelTaskCompleted((level - 1), 3);
                }
            }

            if ((int)RoboC17Tasks.instance.LevelTask2[level] == i)
            {
                if (taskCompleted[i])
                {
                    SaveManager.Instance.Sets17LevelTaskCompleted((level - 1), 4);
                }
            }
        }
    }

    void Sets33TaskStatus(int level)
    {
        for (int i = 0; i <= 10; i++)
        {
            if ((int)RoboC33Tasks.instance.LevelTask1[level] == i)
            {
                if (taskCompleted[i])
                {
                    SaveManager.Instance.Sets33LevelTaskCompleted((level - 1), 3);
                }
            }

            if ((int)RoboC33Tasks.instance.LevelTask2[level] == i)
            {
                if (taskCompleted[i])
                {
                    SaveManager.Instance.Sets33LevelTaskCompleted((level - 1), 4);
                }
            }
        }
    }

    void Sets55TaskStatus(int level)
    {
        for (int i = 0; i <= 10; i++)
        {
            if ((int)RoboC55Tasks.instance.LevelTask1[level] == i)
            {
                if (taskCompleted[i])
                {
                    SaveManager.Instance.Sets55LevelTaskCompleted((level - 1), 3);
                }
            }

            if ((int)RoboC55Tasks.instance.LevelTask2[level] == i)
            {
                if (taskCompleted[i])
                {
                    SaveManager.Instance.Sets55LevelTaskCompleted((level - 1), 4);
                }
            }


        }
    }

    void Sets71TaskStatus(int level)
    {
        for (int i = 0; i <= 10; i++)
        {
            if ((int)RoboC71Tasks.instance.LevelTask1[level] == i)
            {
                if (taskCompleted[i])
                {
                    SaveManager.Instance.Sets71LevelTaskCompleted((level - 1), 3);
                }
            }

            if ((int)RoboC71Tasks.instance.LevelTask2[level] == i)
            {
                if (taskCompleted[i])
                {
                    SaveManager.Instance.Sets71LevelTaskCompleted((level - 1), 4);
                }
            }
        }
    }

    void Sets90TaskStatus(int level)
    {
        for (int i = 0; i <= 10; i++)
        {
            if ((int)RoboC90Tasks.instance.LevelTask1[level] == i)
            {
                if (taskCompleted[i])
                {
                    SaveManager.Instance.Sets90LevelTaskCompleted((level - 1), 3);
                }
            }

            if ((int)RoboC90Tasks.instance.LevelTask2[level] == i)
            {
                if (taskCompleted[i])
                {
                    SaveManager.Instance.Sets90LevelTaskCompleted((level - 1), 4);
                }
            }
        }
    }

    /// <summary>
    /// Stores 2 in returnFromLevel in the save state. Nothing else is changed here.
    /// </summary>
    public void OnTaskCompletion()
    {
        SaveManager.Instance.state.returnFromLevel = 2;

    }

    /// <summary>
    /// Selected tasks start unfinished (false) and every other slot from 1 to 10 starts finished
    /// (true). For example, with tasks 3 and 5 chosen, only flags 3 and 5 are false. This relies on
    /// the integer values of Task matching the array indices.
    /// </summary>
    void OtherTaskStatus()
    {
        for (int i = 1; i <= 10; i++)
        {
            if ((int)SaveManager.Instance.state.task1Selected == i || (int)SaveManager.Instance.state.task2Selected == i)
            {
                taskCompleted[i] = false;
                continue;
            }
            else
                taskCompleted[i] = true;
                continue;
            
        }
    }

    /// <summary>
    /// Fills the summary and pays coins. It expects one call per level, because each call adds
    /// roundWins to the task count and coinsEarned to the saved coins again.
    /// </summary>
    public void AfterLevel()
    {
        coinsEarned = 0;
        // Each round won counts like a completed task. For example, 2 tasks and 3 rounds give 5,
        // shown as "5/5".
        currentTaskCompleteCount += RoboGameManager.instance.roundWins;

        tasksCountText.text = "x" + currentTaskCompleteCount.ToString();
        dropPodsCountText.text = "x" + dropPodsCollected.ToString();
        turretsCountText.text = "x" + turretsDestroyed.ToString();
        robosCountText.text = "x" + totalRobosKilled.ToString();

        dropPodsCoinsText.text = (dropPodsCollected * dropPodsEarningValue).ToString();
        turretsCoinsText.text = (turretsDestroyed * turretsEarningValue).ToString();
        robosCoinsText.text = (totalRobosKilled * robosEarningValue).ToString();

        starsText.text = currentTaskCompleteCount.ToString() + "/5";


        //coinsEarned
        for (int i = 0; i <6; i++)
        {
            // The loop runs for i from 0 to 5 and only the i equal to the count matters, so it
            // adds earningsBaseValue × count. For example, a count of 3 at base 50 gives 150. A
            // count above 5 adds nothing and leaves tasksCoinsText as it was.
            if (currentTaskCompleteCount == i && i > 0)
            {
                tasksCoinsText.text = (earningsBaseValue * i).ToString();
                coinsEarned += (earningsBaseValue * i);
                
            }
            

            // A count of 0 gives a flat 20 coins instead of nothing.
            if (currentTaskCompleteCount == i && i == 0)
           
            {
                tasksCoinsText.text = "20";
                coinsEarned += 20;

            }
        }

        

        // For example, 4 pods × 10 + 2 turrets × 20 + 5 robos × 30 = 230, added to the task coins.
        coinsEarned += (dropPodsCollected * dropPodsEarningValue) + (turretsDestroyed * turretsEarningValue) + (totalRobosKilled * robosEarningValue);

        coinsEarnedText.text = coinsEarned.ToString();
        // Both bonus labels show double the earnings. That total is reached only if GetDoubleBonus
        // later adds coinsEarned once more.
        bonusCoinsText.text = (coinsEarned * 2).ToString();
        bonusEarnedText.text = (coinsEarned * 2).ToString();

        // Updates the round and task icons before the coins are saved.
        AfterLevelRoundsAndTasks();

        // Only the base earnings are banked here. The doubled amount depends on GetDoubleBonus.
        SaveManager.Instance.state.coins = SaveManager.Instance.state.coins + coinsEarned;
        SaveManager.Instance.UpdateStats();
    }

    /// <summary>
    /// Maps each slot's selected task to its summary label. A value matching none of the branches
    /// leaves that label unchanged.
    /// </summary>
    void SetTaskText()
    {
        if(SaveManager.Instance.state.task1Selected == Task.collectAllDropPods)
        {
            task1Text.text = "Collect All DropPods";
        }

        else if (SaveManager.Instance.state.task1Selected == Task.destroyAllTurrets)
        {
            task1Text.text = "Destroy All Turrets";
        }

        else if (SaveManager.Instance.state.task1Selected == Task.killAllRobosAndWin)
        {
            task1Text.text = "Kill All Robos And Win";
        }
        else if (SaveManager.Instance.state.task1Selected == Task.explodeBombAtEnemyBase)
        {
            task1Text.text = "Explode Bomb At Enemy Base";
        }
        else if (SaveManager.Instance.state.task1Selected == Task.winWithin180Secs)
        {
            task1Text.text = "Win Within 180s";
        }
        else if (SaveManager.Instance.state.task1Selected == Task.winWithHalfHealthRemaining)
        {
            task1Text.text = "Win With 50% Health Remaining";
        }
        else if (SaveManager.Instance.state.task1Selected == Task.winWithoutBaseDefender)
        {
            task1Text.text = "Win Without Base Defender Turret Help";
        }
        else if (SaveManager.Instance.state.task1Selected== Task.winWithoutIncreasingPlayerSpeed)
        {
            task1Text.text = "Win Without Increasing Player Speed by 30%";
        }
        else if (SaveManager.Instance.state.task1Selected == Task.winWithSameLevelRobo)
        {
            task1Text.text = "Win With Same Level Robo";
        }
        else if (SaveManager.Instance.state.task1Selected == Task.winWithLowLevelRobo)
        {
            task1Text.text = "Win With Low Level Robo";
        }

        if (SaveManager.Instance.state.task2Selected == Task.collectAllDropPods)
        {
            task2Text.text = "Collect All DropPods";
        }

        else if (SaveManager.Instance.state.task2Selected == Task.destroyAllTurrets)
        {
            task2Text.text = "Destroy All Turrets";
        }
        else if (SaveManager.Instance.state.task2Selected == Task.killAllRobosAndWin)
        {
            task2Text.text = "Kill All Robos And Win";
        }
        else if (SaveManager.Instance.state.task2Selected== Task.explodeBombAtEnemyBase)
        {
            task2Text.text = "Explode Bomb At Enemy Base";
        }
        else if (SaveManager.Instance.state.task2Selected == Task.winWithin180Secs)
        {
            task2Text.text = "Win Within 180s";
        }
        else if (SaveManager.Instance.state.task2Selected== Task.winWithHalfHealthRemaining)
        {
            task2Text.text = "Win With 50% Health Remaining";
        }
        else if (SaveManager.Instance.state.task2Selected == Task.winWithoutBaseDefender)
        {
            task2Text.text = "Win Without Base Defender Turret Help";
        }
        else if (SaveManager.Instance.state.task2Selected == Task.winWithoutIncreasingPlayerSpeed)
        {
            task2Text.text = "Win Without Increasing Player Speed by 30%";
        }
        else if (SaveManager.Instance.state.task2Selected == Task.winWithSameLevelRobo)
        {
            task2Text.text = "Win With Same Level Robo";
        }
        else if (SaveManager.Instance.state.task2Selected == Task.winWithLowLevelRobo)
        {
            task2Text.text = "Win With Low Level Robo";
        }
    }

    void AfterLevelRoundsAndTasks()
    {
        // Shows wins out of 3. The tick sprite (index 1) appears only for exactly 3 wins, and the
        // other sprite (index 0) for anything else.
        roundText.text = "Rounds Won: " + RoboGameManager.instance.roundWins + "/3";

        if (RoboGameManager.instance.roundWins == 3)
            roundImage.sprite = taskCompletionSprites[1];
        else
            roundImage.sprite = taskCompletionSprites[0];

        

        SetTaskText();

        // Resets the icon to sprite 0 on each iteration until the selected task's index is
        // reached. There it switches to sprite 1 and stops if that task is done. The result is the
        // same as checking the selected task's flag directly.
        for(int i = 0; i <=10; i++)
        {
            if ((int)SaveManager.Instance.state.task1Selected == i && taskCompleted[i])
            {
                task1Image.sprite = taskCompletionSprites[1];
                break;
            }
            // If no index matches a completed task, the icon ends on sprite 0 after the last
            // iteration.
            task1Image.sprite = taskCompletionSprites[0];
        }

        for (int i = 0; i <= 10; i++)
        {
            if ((int)SaveManager.Instance.state.task2Selected == i && taskCompleted[i])
            {
                task2Image.sprite = taskCompletionSprites[1];
                break;
            }
            task2Image.sprite = taskCompletionSprites[0];
        }
    }

    /// <summary>
    /// Adds coinsEarned again, so the total banked for the level becomes twice the base. Hiding
    /// GetBonus removes the button that reaches this call.
    /// </summary>
    public void GetDoubleBonus()
    {
        GetBonus.SetActive(false);
        GotBonus.SetActive(true);
        // Uses the value from the last AfterLevel. Before AfterLevel has run, coinsEarned is 0 and
        // nothing is added.
        SaveManager.Instance.state.coins = SaveManager.Instance.state.coins + coinsEarned;
        SaveManager.Instance.UpdateStats();
    }

    /// <summary>
    /// Robos 1 to 6 and their counterparts 7 to 12 share multipliers of 1, 1.5, 2, 2.5, 3 and 3.5.
    /// Any other value keeps the defaults.
    /// </summary>
    void EarningValues()
    {
        if(SaveManager.Instance.state.careerRoboSelected == 1 || SaveManager.Instance.state.careerRoboSelected == 7)
        {
            earningsBaseValue = 50 * 1;
            dropPodsEarningValue = 10 * 1;
            turretsEarningValue = 20 * 1;
            robosEarningValue = 30 * 1;
        }
        else if(SaveManager.Instance.state.careerRoboSelected == 2 || SaveManager.Instance.state.careerRoboSelected == 8)
        {
            // The int casts truncate, but every product here is a whole number. For example, 50 ×
            // 1.5 = 75 and 30 × 3.5 = 105.
            earningsBaseValue = (int)(50 * 1.5f);
            dropPodsEarningValue = (int)(10 * 1.5f);
            turretsEarningValue = (int)(20 * 1.5f);
            robosEarningValue = (int)(30 * 1.5f);
        }
        else if (SaveManager.Instance.state.careerRoboSelected == 3 || SaveManager.Instance.state.careerRoboSelected == 9)
        {
            earningsBaseValue = (int)(50 * 2f);
            dropPodsEarningValue = (int)(10 * 2f);
            turretsEarningValue = (int)(20 * 2f);
            robosEarningValue = (int)(30 * 2f);
        }
        else if (SaveManager.Instance.state.careerRoboSelected == 4 || SaveManager.Instance.state.careerRoboSelected == 10)
        {
            earningsBaseValue = (int)(50 * 2.5f);
            dropPodsEarningValue = (int)(10 * 2.5f);
            turretsEarningValue = (int)(20 * 2.5f);
            robosEarningValue = (int)(30 * 2.5f);
        }
        else if (SaveManager.Instance.state.careerRoboSelected == 5 || SaveManager.Instance.state.careerRoboSelected == 11)
        {
            earningsBaseValue = (int)(50 * 3f);
            dropPodsEarningValue = (int)(10 * 3f);
            turretsEarningValue = (int)(20 * 3f);
            robosEarningValue = (int)(30 * 3f);
        }
        else if (SaveManager.Instance.state.careerRoboSelected == 6 || SaveManager.Instance.state.careerRoboSelected == 12)
        {
            earningsBaseValue = (int)(50 * 3.5f);
            dropPodsEarningValue = (int)(10 * 3.5f);
            turretsEarningValue = (int)(20 * 3.5f);
            robosEarningValue = (int)(30 * 3.5f);
        }
    }

    /// <summary>
    /// When both networks are ready, one is chosen at random. If only one is ready, that one is
    /// shown. If neither is ready, an error message is shown.
    /// </summary>
    public void ShowAd()
    {
        if (Advertisement.IsReady() && googleAdScript.rewardBasedVideoAd.IsLoaded())
        {
            // Random.Range with int arguments excludes the upper bound, giving 0 to 99. The
            // ToString and Parse round trip returns the same number.
            var showAd = int.Parse(UnityEngine.Random.Range(0, 100).ToString());

            // 0 to 50 is 51 of the 100 values, so Unity Ads is picked 51% of the time and the
            // Google video 49%.
            if (showAd <= 50)
            {
                UnityAdsLev.instance.ShowAd(string.Empty);
            }
            else
            {
                googleAdScript.ShowGoogleVideoAd();
            }

        }
        else if (Advertisement.IsReady() && !googleAdScript.rewardBasedVideoAd.IsLoaded())
        {
            // Unity Ads is ready but the Google video is not loaded.
            UnityAdsLev.instance.ShowAd(string.Empty);
        }
        else if(!Advertisement.IsReady()&& googleAdScript.rewardBasedVideoAd.IsLoaded())
        {
            // Only the Google video is loaded.
            googleAdScript.ShowGoogleVideoAd();
        }
        else
            OnAdError();
            
    }

    /// <summary>
    /// Public so it can be called from outside this class. It shows the no-ad message for three
    /// seconds.
    /// </summary>
    public void OnAdError()
    {
        StartCoroutine(DisplayAdMessage("No Ad/No Internet"));
    }

    /// <summary>
    /// Shows the skipped-ad message the same way. No reward is added here.
    /// </summary>
    public void OnAdSkip()
    {
        StartCoroutine(DisplayAdMessage("Sorry, You Ad Was Skipped!"));
    }


    /// <summary>
    /// Overlapping calls share one label. An earlier coroutine can hide a later message before the
    /// later message's own three seconds are up.
    /// </summary>
    IEnumerator DisplayAdMessage(string msg)
    {
        adMsgText.enabled = true;

        adMsgText.text = msg;

        yield return new WaitForSeconds(3);

        adMsgText.enabled = false;
    }
}
