/*
 * Drives the career level-select panel. On start it totals the stars earned across every robo and
 * level in the save data. When the player picks a robo or a level, it fills in the panel's labels,
 * task descriptions, star tints and status icons. Clicks on a level pass through OnClickLevel into
 * OnClickSubLevel, which stores the choice in SaveManager's state and then runs MiddleBarInfo,
 * TaskInfo and LevelBonusStatus in that order. The shared state is roboMainLevelSelected (1–12),
 * subLevelSelected (1–12) and SaveManager.Instance.state, where task1Selected and task2Selected
 * are written by the task lookup before LevelTaskStrings reads them.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Needs SaveManager.Instance and SetPlayerValues.instance to exist by the time Start runs, and the
/// six Robo…Tasks singletons and SetLevelStars.instance to exist before any click handler runs,
/// since every method here dereferences them without checks.
/// </summary>
public class LevelTaskController : MonoBehaviour
{

	/// <summary>
	/// Static handle other scripts use to reach this panel; it is assigned in Awake, so it is null
	/// before that and points at the most recently awakened copy if more than one exists.
	/// </summary>
	public static LevelTaskController instance;
	
	/// <summary>
	/// Status images that switch between taskStatusIcon[0] and taskStatusIcon[1]: one for winning
	/// all rounds, one for each of the two level bonuses, and one for each of the two level tasks.
	/// </summary>
	public Image			winAllRoundsStatusImage,
							getBaseDefenderStatusImage,
							improvePlayerSpeedStatusImage,
							task1StatusImage,
							task2StatusImage;
	/// <summary>
	/// Two-entry lookup used throughout: index 0 is shown for not done or locked, index 1 for done
	/// or unlocked, so the array needs at least two sprites.
	/// </summary>
	public Sprite[]			taskStatusIcon;
	/// <summary>
	/// Needs at least five entries: stars[0..2] show how many rounds of the level were won, and
	/// stars[3] and stars[4] show the two level tasks, matching the task indices 3 and 4 passed to
	/// LevelStatus.
	/// </summary>
	public Image[]			stars;
	/// <summary>
	/// UI labels for the player's equipped robo, the control mode, the "robo: level" heading and
	/// the two task descriptions.
	/// </summary>
	public Text				playerRoboText,
							modeText,
							levelText,
							task1Text,
							task2Text;
	/// <summary>
	/// roboMainLevelSelected is read as 1–12 (1–6 shown as Top Down, 7–12 as Gyro) and
	/// subLevelSelected as 1–12. Values outside those ranges match no branch, so the related UI is
	/// left as it was.
	/// </summary>
	public int				roboMainLevelSelected,
							subLevelSelected;
	/// <summary>
	/// Tints for star images: white leaves the sprite as drawn, black darkens it fully. The
	/// three-argument Color constructor sets alpha to 1, so unearned stars stay visible but black.
	/// </summary>
	private Color			complete = new Color(1, 1, 1),
							incomplete = new Color(0, 0, 0);
	/// <summary>
	/// Scratch strings built by LevelInfoText and LevelTaskStrings and then copied into Text
	/// fields. They persist between clicks, so a branch that assigns nothing leaves the previous
	/// selection's text in place.
	/// </summary>
	private string			levelInfoString,
							task1String,
							task2String;
							
							
	// Use this for initialization
	void Awake()
	{
		// Registering in Awake rather than Start lets other scripts' Start methods find this
		// instance, because Unity runs every Awake in the loaded scene before any Start.
		instance = this;
	}

	void Start()
	{
		// The star total is recomputed once each time this component starts, from the saved
		// records, rather than kept as a running count.
		CountStarsEarned();
	}
	
	/// <summary>
	/// Sums stars over 12 robo groups × 12 levels. Each level gives one star per completed task
	/// (indices 3 and 4) plus its rounds-won count. With rounds capped at 3 that is at most 5 per
	/// level and 720 in all. Example: a level with 2 rounds won and only task 3 done adds 3.
	/// </summary>
	void CountStarsEarned()
	{
		// Starts from zero on every call, so the total is rebuilt from scratch rather than added
		// on top of the stored value.
		int _stars = 0;
		
		// a is the 0-based level index (0–11), the same index LevelStatus receives as
		// subLevelSelected - 1.
		for (int a = 0; a < 12; a++)
		{
			// Only task slots 3 and 4 are counted as booleans here; the first three star slots
			// come from the rounds-won number added below.
			for (int b = 3; b < 5; b++)
			{
				if (SaveManager.Instance.Isc09LevelTaskCompleted(a, b))
				{
					_stars++;
				}
			}
			
			// The rounds-won count is added as is, so a level with 3 rounds won contributes 3
			// stars here, matching the three round stars LevelStatus lights for that value.
			_stars += SaveManager.Instance.C09LevelRoundsWin(a);
		}
		
		// Same pattern for the second robo group. Each group adds to the same running total, so
		// the order of the twelve loops does not change the result.
		for (int a = 0; a < 12; a++)
		{
			for (int b = 3; b < 5; b++)
			{
				if (SaveManager.Instance.Isc17LevelTaskCompleted(a, b))
				{
					_stars++;
				}
			}
			
			_stars += SaveManager.Instance.C17LevelRoundsWin(a);
		}
		
		// Third robo group; it reads its own task and rounds records through the c33 and C33 save
		// queries.
		for (int a = 0; a < 12; a++)
		{
			for (int b = 3; b < 5; b++)
			{
				if (SaveManager.Instance.Isc33LevelTaskCompleted(a, b))
				{
					_stars++;
				}
			}
			
			_stars += SaveManager.Instance.C33LevelRoundsWin(a);
		}
		
		// Fourth group, using the c55 and C55 records.
		for (int a = 0; a < 12; a++)
		{
			for (int b = 3; b < 5; b++)
			{
				if (SaveManager.Instance.Isc55LevelTaskCompleted(a, b))
				{
					_stars++;
				}
			}
			
			_stars += SaveManager.Instance.C55LevelRoundsWin(a);
		}
		
		// Fifth group, using the c71 and C71 records.
		for (int a = 0; a < 12; a++)
		{
			for (int b = 3; b < 5; b++)
			{
				if (SaveManager.Instance.Isc71LevelTaskCompleted(a, b))
				{
					_stars++;
				}
			}
			
			_stars += SaveManager.Instance.C71LevelRoundsWin(a);
		}
		
		// Sixth group, the last one read through the c-prefixed queries; the next six use the
		// s-prefixed ones.
		for (int a = 0; a < 12; a++)
		{
			for (int b = 3; b < 5; b++)
			{
				if (SaveManager.Instance.Isc90LevelTaskCompleted(a, b))
				{
					_stars++;
				}
			}
			
			_stars += SaveManager.Instance.C90LevelRoundsWin(a);
		}
		
		// First of the six groups read through the s-prefixed queries. These are the records
		// LevelStatus shows for roboMainLevelSelected 7–12.
		for (int a = 0; a < 12; a++)
		{
			for (int b = 3; b < 5; b++)
			{
				if (SaveManager.Instance.Iss09LevelTaskCompleted(a, b))
				{
					_stars++;
				}
			}
			
			_stars += SaveManager.Instance.S09LevelRoundsWin(a);
		}
		
		// s17 records, which LevelStatus shows when roboMainLevelSelected is 8.
		for (int a = 0; a < 12; a++)
		{
			for (int b = 3; b < 5; b++)
			{
				if (SaveManager.Instance.Iss17LevelTaskCompleted(a, b))
				{
					_stars++;
				}
			}
			
			_stars += SaveManager.Instance.S17LevelRoundsWin(a);
		}
		
		// s33 records, which LevelStatus shows when roboMainLevelSelected is 9.
		for (int a = 0; a < 12; a++)
		{
			for (int b = 3; b < 5; b++)
			{
				if (SaveManager.Instance.Iss33LevelTaskCompleted(a, b))
				{
					_stars++;
				}
			}
			
			_stars += SaveManager.Instance.S33LevelRoundsWin(a);
		}
		
		// s55 records, which LevelStatus shows when roboMainLevelSelected is 10.
		for (int a = 0; a < 12; a++)
		{
			for (int b = 3; b < 5; b++)
			{
				if (SaveManager.Instance.Iss55LevelTaskCompleted(a, b))
				{
					_stars++;
				}
			}
			
			_stars += SaveManager.Instance.S55LevelRoundsWin(a);
		}
		
		// s71 records, which LevelStatus shows when roboMainLevelSelected is 11.
		for (int a = 0; a < 12; a++)
		{
			for (int b = 3; b < 5; b++)
			{
				if (SaveManager.Instance.Iss71LevelTaskCompleted(a, b))
				{
					_stars++;
				}
			}
			
			_stars += SaveManager.Instance.S71LevelRoundsWin(a);
		}
		
		// s90 records, the last group, which LevelStatus shows when roboMainLevelSelected is 12.
		for (int a = 0; a < 12; a++)
		{
			for (int b = 3; b < 5; b++)
			{
				if (SaveManager.Instance.Iss90LevelTaskCompleted(a, b))
				{
					_stars++;
				}
			}
			
			_stars += SaveManager.Instance.S90LevelRoundsWin(a);
		}
		
		// Overwrites the saved star count with the fresh total, so records cleared elsewhere also
		// lower it.
		SaveManager.Instance.state.stars = _stars;
		
		// Both calls come after state.stars is assigned, so anything they read from it sees the
		// recount rather than the old value.
		SaveManager.Instance.UpdateStats();
		SetPlayerValues.instance.SetValues();
	}
	
	/// <summary>
	/// Handles selecting a level. It writes the career robo and level into the save state first,
	/// then refreshes the header, the tasks with their stars, and the bonus icons. TaskInfo writes
	/// task1Selected and task2Selected into that same state.
	/// </summary>
	public void OnClickSubLevel()
	{
		// These save-state copies mirror the two fields, so later code reading the career
		// selection from the save state sees the level being displayed.
		SaveManager.Instance.state.careerRoboSelected = roboMainLevelSelected;
		SaveManager.Instance.state.careerRoboLevSelected = subLevelSelected;
		// MiddleBarInfo calls LevelInfoText, which sets modeText and levelInfoString from
		// roboMainLevelSelected and subLevelSelected, so both fields must be set before this runs.
		MiddleBarInfo();
		TaskInfo();
		LevelBonusStatus();
	}
	
	/// <summary>
	/// Changes only the robo selection and asks SetLevelStars to refresh its level overview. The
	/// task panel here is not redrawn until a level is clicked, so it keeps showing the previous
	/// robo's level until then.
	/// </summary>
	public void OnClickRobo(int robo)
	{
		roboMainLevelSelected = robo;
		SaveManager.Instance.state.careerRoboSelected = robo;
		SetLevelStars.instance.LevelStatus();
	}
	
	/// <summary>
	/// Entry point for level buttons. level is stored as given, so buttons should pass 1–12:
	/// LevelStatus subtracts one to reach the 0-based save index, and SubLevelInfoText prints it as
	/// is.
	/// </summary>
	public void OnClickLevel(int level)
	{
		subLevelSelected = level;
		OnClickSubLevel();
	}
	
	/// <summary>
	/// Shows the two bonus unlock states, bonus 0 on the base-defender image and bonus 1 on the
	/// player-speed image. The query passes only the bonus index, so the icons do not vary with the
	/// selected robo or level.
	/// </summary>
	private void LevelBonusStatus()
	{
		if (SaveManager.Instance.IsLevelBonusUnlocked(0))
		{
			getBaseDefenderStatusImage.sprite = taskStatusIcon[1];
		}
		
		else
		{
			getBaseDefenderStatusImage.sprite = taskStatusIcon[0];
		}
		
		if (SaveManager.Instance.IsLevelBonusUnlocked(1))
		{
			improvePlayerSpeedStatusImage.sprite = taskStatusIcon[1];
		}
		
		else
		{
			improvePlayerSpeedStatusImage.sprite = taskStatusIcon[0];
		}
	}
	
	private void MiddleBarInfo()
	{
		// Branches on state.roboSelectedIndex, a 0-based index (0–11) separate from the 1-based
		// roboMainLevelSelected, to label the player's robo. Only inside a matching branch are
		// LevelInfoText and levelText run, so an index outside 0–11 leaves the robo label, heading
		// and mode text unchanged.
		if (SaveManager.Instance.state.roboSelectedIndex == 0)
		{
			playerRoboText.text = "Robo C09";
			// LevelInfoText must run before the assignment below because it rebuilds
			// levelInfoString; reversing them would show the previous selection's heading.
			LevelInfoText();
			levelText.text = levelInfoString;
		}
		
		else if (SaveManager.Instance.state.roboSelectedIndex == 1)
		{
			playerRoboText.text= "Robo C17";
			LevelInfoText();
			levelText.text = levelInfoString;
		}
		
		else if (SaveManager.Instance.state.roboSelectedIndex == 2)
		{
			playerRoboText.text= "Robo C33";
			LevelInfoText();
			levelText.text = levelInfoString;
		}
		
		else if (SaveManager.Instance.state.roboSelectedIndex == 3)
		{
			playerRoboText.text= "Robo C55";
			LevelInfoText();
			levelText.text = levelInfoString;
		}
		
		else if (SaveManager.Instance.state.roboSelectedIndex == 4)
		{
			playerRoboText.text= "Robo C71";
			LevelInfoText();
			levelText.text = levelInfoString;
		}
		
		else if (SaveManager.Instance.state.roboSelectedIndex == 5)
		{
			playerRoboText.text= "Robo C90";
			LevelInfoText();
			levelText.text = levelInfoString;
		}
		
		else if (SaveManager.Instance.state.roboSelectedIndex == 6)
		{
			// Indices 6–11 give the S-series labels, in the same order as the C-series labels for
			// 0–5.
			playerRoboText.text= "Robo S09";
			LevelInfoText();
			levelText.text = levelInfoString;
		}
		
		else if (SaveManager.Instance.state.roboSelectedIndex == 7)
		{
			playerRoboText.text= "Robo S17";
			LevelInfoText();
			levelText.text = levelInfoString;
		}
		
		else if (SaveManager.Instance.state.roboSelectedIndex == 8)
		{
			playerRoboText.text= "Robo S33";
			LevelInfoText();
			levelText.text = levelInfoString;
		}
		
		else if (SaveManager.Instance.state.roboSelectedIndex == 9)
		{
			playerRoboText.text= "Robo S55";
			LevelInfoText();
			levelText.text = levelInfoString;
		}
		
		else if (SaveManager.Instance.state.roboSelectedIndex == 10)
		{
			playerRoboText.text= "Robo S71";
			LevelInfoText();
			levelText.text = levelInfoString;
		}
		
		else if (SaveManager.Instance.state.roboSelectedIndex == 11)
		{
			playerRoboText.text= "Robo S90";
			LevelInfoText();
			levelText.text = levelInfoString;
		}
	}
	
	/// <summary>
	/// Builds the heading prefix and sets the mode label from the career robo selection. Robos 1–6
	/// get "Top Down Mode" and 7–12 "Gyro Mode", and each branch then appends the level part.
	/// Example: robo 8 with level 5 gives "Robo S17: Level 5" in Gyro Mode.
	/// </summary>
	private void LevelInfoText()
	{
			if (roboMainLevelSelected == 1)
			{
				// Assigning rather than appending resets the string each call, so repeated clicks
				// do not pile up text; SubLevelInfoText then appends to this fresh prefix.
				levelInfoString = "Robo C09: ";
				modeText.text = "Top Down Mode";
				
				SubLevelInfoText();
			}
			
			else if (roboMainLevelSelected == 2)
			{
				levelInfoString = "Robo C17: ";
				modeText.text = "Top Down Mode";
				
				SubLevelInfoText();
			}
			
			else if (roboMainLevelSelected == 3)
			{
				levelInfoString = "Robo C33: ";
				modeText.text = "Top Down Mode";
				
				SubLevelInfoText();
			}
			
			else if (roboMainLevelSelected == 4)
			{
				levelInfoString = "Robo C55: ";
				modeText.text = "Top Down Mode";
				
				SubLevelInfoText();
			}
			
			else if (roboMainLevelSelected == 5)
			{
				levelInfoString = "Robo C71: ";
				modeText.text = "Top Down Mode";
				
				SubLevelInfoText();
			}
			
			else if (roboMainLevelSelected == 6)
			{
				levelInfoString = "Robo C90: ";
				modeText.text = "Top Down Mode";
				
				SubLevelInfoText();
			}
			
			else if (roboMainLevelSelected == 7)
			{
				// From here on the mode switches to Gyro; the labels repeat the C-series numbering
				// with an S prefix.
				levelInfoString = "Robo S09: ";
				modeText.text = "Gyro Mode";
				
				SubLevelInfoText();
			}
			
			else if (roboMainLevelSelected == 8)
			{
				levelInfoString = "Robo S17: ";
				modeText.text = "Gyro Mode";
				
				SubLevelInfoText();
			}
			
			else if (roboMainLevelSelected == 9)
			{
				levelInfoString = "Robo S33: ";
				modeText.text = "Gyro Mode";
				
				SubLevelInfoText();
			}
			
			else if (roboMainLevelSelected == 10)
			{
				levelInfoString = "Robo S55: ";
				modeText.text = "Gyro Mode";
				
				SubLevelInfoText();
			}
			
			else if (roboMainLevelSelected == 11)
			{
				levelInfoString = "Robo S71: ";
				modeText.text = "Gyro Mode";
				
				SubLevelInfoText();
			}
			
			else if (roboMainLevelSelected == 12)
			{
				levelInfoString = "Robo S90: ";
				modeText.text = "Gyro Mode";
				
				SubLevelInfoText();
			}
	}
	
	/// <summary>
	/// Appends "Level N" only when subLevelSelected is within 1–12; the loop stops at 12, so 0,
	/// negative or larger values leave just the "Robo …: " prefix.
	/// </summary>
	private void SubLevelInfoText()
	{
		for (int a = 1; a < 13; a++)
		{
			if (a == subLevelSelected)
			{
				levelInfoString += "Level " + subLevelSelected;
			}
		}
	}
	
	/// <summary>
	/// Robo k and robo k+6 share a task table (1 and 7 use the C09 table, and so on), so Top Down
	/// and Gyro versions of a level carry the same two tasks. The table fills the save state, stars
	/// and icons are updated for task slots 3 and 4, and the task labels are rebuilt.
	/// </summary>
	private void TaskInfo()
	{
		// A roboMainLevelSelected outside 1–12 skips every lookup, so task1Selected and
		// task2Selected keep whatever values they held before.
		if (roboMainLevelSelected == 1 || roboMainLevelSelected == 7)
		{
			SubLevel1(subLevelSelected);
		}
		
		else if (roboMainLevelSelected == 2 || roboMainLevelSelected == 8)
		{
			SubLevel2(subLevelSelected);
		}
		
		else if (roboMainLevelSelected == 3 || roboMainLevelSelected == 9)
		{
			SubLevel3(subLevelSelected);
		}
		
		else if (roboMainLevelSelected == 4 || roboMainLevelSelected == 10)
		{
			SubLevel4(subLevelSelected);
		}
		
		else if (roboMainLevelSelected == 5 || roboMainLevelSelected == 11)
		{
			SubLevel5(subLevelSelected);
		}
		
		else if (roboMainLevelSelected == 6 || roboMainLevelSelected == 12)
		{
			SubLevel6(subLevelSelected);
		}
		
		// Slots 3 and 4 match the save-record task indices counted in CountStarsEarned. Each call
		// also repaints the three round stars, so they are set twice with the same result.
		for (int a = 3; a < 5; a++)
		{
			// The minus one turns the 1-based subLevelSelected into the 0-based save index; level
			// 1 reads record 0.
			LevelStatus(subLevelSelected - 1, a);
		}
		
		// Must follow the SubLevel lookup, because LevelTaskStrings reads task1Selected and
		// task2Selected from the save state rather than receiving them.
		LevelTaskStrings();
		
		task1Text.text = task1String;
		task2Text.text = task2String;
	}
	
	/// <summary>
	/// Copies the two task ids stored at index level of the C09 task arrays into the save state,
	/// where LevelTaskStrings reads them; SubLevel2–SubLevel6 do the same for the other five task
	/// tables.
	/// </summary>
	private void SubLevel1(int level)
	{
		SaveManager.Instance.state.task1Selected = RoboC09Tasks.instance.LevelTask1[level];
		SaveManager.Instance.state.task2Selected = RoboC09Tasks.instance.LevelTask2[level];
	}
	
	private void SubLevel2(int level)
	{
		SaveManager.Instance.state.task1Selected = RoboC17Tasks.instance.LevelTask1[level];
		SaveManager.Instance.state.task2Selected = RoboC17Tasks.instance.LevelTask2[level];
	}
	
	private void SubLevel3(int level)
	{
		SaveManager.Instance.state.task1Selected = RoboC33Tasks.instance.LevelTask1[level];
		SaveManager.Instance.state.task2Selected = RoboC33Tasks.instance.LevelTask2[level];
	}
	
	private void SubLevel4(int level)
	{
		SaveManager.Instance.state.task1Selected = RoboC55Tasks.instance.LevelTask1[level];
		SaveManager.Instance.state.task2Selected = RoboC55Tasks.instance.LevelTask2[level];
	}
	
	private void SubLevel5(int level)
	{
		SaveManager.Instance.state.task1Selected = RoboC71Tasks.instance.LevelTask1[level];
		SaveManager.Instance.state.task2Selected = RoboC71Tasks.instance.LevelTask2[level];
	}
	
	private void SubLevel6(int level)
	{
		SaveManager.Instance.state.task1Selected = RoboC90Tasks.instance.LevelTask1[level];
		SaveManager.Instance.state.task2Selected = RoboC90Tasks.instance.LevelTask2[level];
	}
	
	/// <summary>
	/// Maps each task id to its display text in two separate chains, one per task slot. An id
	/// matching none of the ten listed cases leaves that slot's string at its previous value, so
	/// the label then shows the last recognised task.
	/// </summary>
	private void LevelTaskStrings()
	{
		if (SaveManager.Instance.state.task1Selected == Task.collectAllDropPods)
		{
			task1String = "Collect All DropPods";
		}
		
		else if (SaveManager.Instance.state.task1Selected == Task.destroyAllTurrets)
		{
			task1String = "Destroy All Turrets";
		}
		
		else if (SaveManager.Instance.state.task1Selected == Task.killAllRobosAndWin)
		{
			task1String = "Kill All Robos And Win";
		}
		
		else if (SaveManager.Instance.state.task1Selected == Task.explodeBombAtEnemyBase)
		{
			task1String = "Explode Bomb At Enemy Base";
		}
		
		else if (SaveManager.Instance.state.task1Selected == Task.winWithin180Secs)
		{
			task1String = "Win Within 180s";
		}
		
		else if (SaveManager.Instance.state.task1Selected == Task.winWithHalfHealthRemaining)
		{
			task1String = "Win With 50% Health Remaining";
		}
		
		else if (SaveManager.Instance.state.task1Selected == Task.winWithoutBaseDefender)
		{
			task1String = "Win Without Base Defender Turret Help";
		}
		
		else if (SaveManager.Instance.state.task1Selected == Task.winWithoutIncreasingPlayerSpeed)
		{
			task1String = "Win Without Increasing Player Speed by 30%";
		}
		
		else if (SaveManager.Instance.state.task1Selected == Task.winWithSameLevelRobo)
		{
			task1String = "Win With Same Level Robo";
		}
		
		else if (SaveManager.Instance.state.task1Selected == Task.winWithLowLevelRobo)
		{
			task1String = "Win With Low Level Robo";
		}
		
		
		// The second chain is independent of the first, so both slots may show the same text if
		// the table assigns the same task twice.
		if (SaveManager.Instance.state.task2Selected == Task.collectAllDropPods)
		{
			task2String = "Collect All DropPods";
		}
		
		else if (SaveManager.Instance.state.task2Selected == Task.destroyAllTurrets)
		{
			task2String = "Destroy All Turrets";
		}
		
		else if (SaveManager.Instance.state.task2Selected == Task.killAllRobosAndWin)
		{
			task2String = "Kill All Robos And Win";
		}
		
		else if (SaveManager.Instance.state.task2Selected == Task.explodeBombAtEnemyBase)
		{
			task2String = "Explode Bomb At Enemy Base";
		}
		
		else if (SaveManager.Instance.state.task2Selected == Task.winWithin180Secs)
		{
			task2String = "Win Within 180s";
		}
		
		else if (SaveManager.Instance.state.task2Selected == Task.winWithHalfHealthRemaining)
		{
			task2String = "Win With 50% Health Remaining";
		}
		
		else if (SaveManager.Instance.state.task2Selected == Task.winWithoutBaseDefender)
		{
			task2String = "Win Without Base Defender Turret Help";
		}
		
		else if (SaveManager.Instance.state.task2Selected == Task.winWithoutIncreasingPlayerSpeed)
		{
			task2String = "Win Without Increasing Player Speed by 30%";
		}
		
		else if (SaveManager.Instance.state.task2Selected == Task.winWithSameLevelRobo)
		{
			task2String = "Win With Same Level Robo";
		}
		
		else if (SaveManager.Instance.state.task2Selected == Task.winWithLowLevelRobo)
		{
			task2String = "Win With Low Level Robo";
		}
	}
	
	/// <summary>
	/// Paints one task star and icon for taskIndex 3 or 4, then the three round stars and the
	/// win-all icon, for whichever robo is selected. Each robo block uses its own pair of save
	/// queries but the same UI writes. Example: 2 rounds won lights stars 0–1, darkens star 2 and
	/// leaves the win-all icon at index 0.
	/// </summary>
	private void LevelStatus(int levelIndex, int taskIndex)
	{
		if (roboMainLevelSelected == 1)
		{
			if (SaveManager.Instance.Isc09LevelTaskCompleted(levelIndex, taskIndex))
			{
				// taskIndex doubles as the star slot, so task 3 always tints stars[3] and task 4
				// tints stars[4].
				stars[taskIndex].color = complete;
				
				// Only indices 3 and 4 drive an icon; any other taskIndex would tint a star
				// without changing either task status image.
				if (taskIndex == 3)
				{
					task1StatusImage.sprite = taskStatusIcon[1];
				}
				
				if (taskIndex == 4)
				{
					task2StatusImage.sprite = taskStatusIcon[1];
				}
			}
			
			else
			{
				stars[taskIndex].color = incomplete;
				
				if (taskIndex == 3)
				{
					task1StatusImage.sprite = taskStatusIcon[0];
				}
				
				if (taskIndex == 4)
				{
					task2StatusImage.sprite = taskStatusIcon[0];
				}
			}
			
			// Each branch writes all three round stars, so a count can go down as well as up when
			// switching levels. A rounds-won value outside 0–3 matches no branch and leaves the
			// previous level's round stars and win-all icon showing.
			if (SaveManager.Instance.C09LevelRoundsWin(levelIndex) == 0)
			{
				stars[0].color = incomplete;
				stars[1].color = incomplete;
				stars[2].color = incomplete;
				
				// The win-all icon switches to the done sprite only at exactly 3 rounds won;
				// counts of 1 or 2 light stars but keep this icon at index 0.
				winAllRoundsStatusImage.sprite = taskStatusIcon[0];
			}
			
			else if (SaveManager.Instance.C09LevelRoundsWin(levelIndex) == 1)
			{
				stars[0].color = complete;
				stars[1].color = incomplete;
				stars[2].color = incomplete;
				
				winAllRoundsStatusImage.sprite = taskStatusIcon[0];
			}
			
			else if (SaveManager.Instance.C09LevelRoundsWin(levelIndex) == 2)
			{
				stars[0].color = complete;
				stars[1].color = complete;
				stars[2].color = incomplete;
				
				winAllRoundsStatusImage.sprite = taskStatusIcon[0];
			}
			
			else if (SaveManager.Instance.C09LevelRoundsWin(levelIndex) == 3)
			{
				stars[0].color = complete;
				stars[1].color = complete;
				stars[2].color = complete;
				
				winAllRoundsStatusImage.sprite = taskStatusIcon[1];
			}
		}
		
		// Plain if statements rather than else-if, but roboMainLevelSelected matches at most one
		// block, so only one block runs per call.
		if (roboMainLevelSelected == 2)
		{
			if (SaveManager.Instance.Isc17LevelTaskCompleted(levelIndex, taskIndex))
			{
				stars[taskIndex].color = complete;
				
				if (taskIndex == 3)
				{
					task1StatusImage.sprite = taskStatusIcon[1];
				}
				
				if (taskIndex == 4)
				{
					task2StatusImage.sprite = taskStatusIcon[1];
				}
			}
			
			else
			{
				stars[taskIndex].color = incomplete;
				
				if (taskIndex == 3)
				{
					task1StatusImage.sprite = taskStatusIcon[0];
				}
				
				if (taskIndex == 4)
				{
					task2StatusImage.sprite = taskStatusIcon[0];
				}
			}
			
			// Same round-star mapping as the first block, read from the C17 rounds record.
			if (SaveManager.Instance.C17LevelRoundsWin(levelIndex) == 0)
			{
				stars[0].color = incomplete;
				stars[1].color = incomplete;
				stars[2].color = incomplete;
				
				winAllRoundsStatusImage.sprite = taskStatusIcon[0];
			}
			
			else if (SaveManager.Instance.C17LevelRoundsWin(levelIndex) == 1)
			{
				stars[0].color = complete;
				stars[1].color = incomplete;
				stars[2].color = incomplete;
				
				winAllRoundsStatusImage.sprite = taskStatusIcon[0];
			}
			
			else if (SaveManager.Instance.C17LevelRoundsWin(levelIndex) == 2)
			{
				stars[0].color = complete;
				stars[1].color = complete;
				stars[2].color = incomplete;
				
				winAllRoundsStatusImage.sprite = taskStatusIcon[0];
			}
			
			else if (SaveManager.Instance.C17LevelRoundsWin(levelIndex) == 3)
			{
				stars[0].color = complete;
				stars[1].color = complete;
				stars[2].color = complete;
				
				winAllRoundsStatusImage.sprite = taskStatusIcon[1];
			}
		}
		
		// Robo 3 uses the c33 and C33 records.
		if (roboMainLevelSelected == 3)
		{
			if (SaveManager.Instance.Isc33LevelTaskCompleted(levelIndex, taskIndex))
			{
				stars[taskIndex].color = complete;
				
				if (taskIndex == 3)
				{
					task1StatusImage.sprite = taskStatusIcon[1];
				}
				
				if (taskIndex == 4)
				{
					task2StatusImage.sprite = taskStatusIcon[1];
				}
			}
			
			else
			{
				stars[taskIndex].color = incomplete;
				
				if (taskIndex == 3)
				{
					task1StatusImage.sprite = taskStatusIcon[0];
				}
				
				if (taskIndex == 4)
				{
					task2StatusImage.sprite = taskStatusIcon[0];
				}
			}
			
			// Round stars for robo 3 follow the 0–3 rule of the first block.
			if (SaveManager.Instance.C33LevelRoundsWin(levelIndex) == 0)
			{
				stars[0].color = incomplete;
				stars[1].color = incomplete;
				stars[2].color = incomplete;
				
				winAllRoundsStatusImage.sprite = taskStatusIcon[0];
			}
			
			else if (SaveManager.Instance.C33LevelRoundsWin(levelIndex) == 1)
			{
				stars[0].color = complete;
				stars[1].color = incomplete;
				stars[2].color = incomplete;
				
				winAllRoundsStatusImage.sprite = taskStatusIcon[0];
			}
			
			else if (SaveManager.Instance.C33LevelRoundsWin(levelIndex) == 2)
			{
				stars[0].color = complete;
				stars[1].color = complete;
				stars[2].color = incomplete;
				
				winAllRoundsStatusImage.sprite = taskStatusIcon[0];
			}
			
			else if (SaveManager.Instance.C33LevelRoundsWin(levelIndex) == 3)
			{
				stars[0].color = complete;
				stars[1].color = complete;
				stars[2].color = complete;
				
				winAllRoundsStatusImage.sprite = taskStatusIcon[1];
			}
		}
		
		// Robo 4 uses the c55 and C55 records.
		if (roboMainLevelSelected == 4)
		{
			if (SaveManager.Instance.Isc55LevelTaskCompleted(levelIndex, taskIndex))
			{
				stars[taskIndex].color = complete;
				
				if (taskIndex == 3)
				{
					task1StatusImage.sprite = taskStatusIcon[1];
				}
				
				if (taskIndex == 4)
				{
					task2StatusImage.sprite = taskStatusIcon[1];
				}
			}
			
			else
			{
				stars[taskIndex].color = incomplete;
				
				if (taskIndex == 3)
				{
					task1StatusImage.sprite = taskStatusIcon[0];
				}
				
				if (taskIndex == 4)
				{
					task2StatusImage.sprite = taskStatusIcon[0];
				}
			}
			
			// Round stars and the win-all icon for robo 4, with the same 0–3 mapping.
			if (SaveManager.Instance.C55LevelRoundsWin(levelIndex) == 0)
			{
				stars[0].color = incomplete;
				stars[1].color = incomplete;
				stars[2].color = incomplete;
				
				winAllRoundsStatusImage.sprite = taskStatusIcon[0];
			}
			
			else if (SaveManager.Instance.C55LevelRoundsWin(levelIndex) == 1)
			{
				stars[0].color = complete;
				stars[1].color = incomplete;
				stars[2].color = incomplete;
				
				winAllRoundsStatusImage.sprite = taskStatusIcon[0];
			}
			
			else if (SaveManager.Instance.C55LevelRoundsWin(levelIndex) == 2)
			{
				stars[0].color = complete;
				stars[1].color = complete;
				stars[2].color = incomplete;
				
				winAllRoundsStatusImage.sprite = taskStatusIcon[0];
			}
			
			else if (SaveManager.Instance.C55LevelRoundsWin(levelIndex) == 3)
			{
				stars[0].color = complete;
				stars[1].color = complete;
				stars[2].color = complete;
				
				winAllRoundsStatusImage.sprite = taskStatusIcon[1];
			}
		}
		
		// Robo 5 uses the c71 and C71 records.
		if (roboMainLevelSelected == 5)
		{
			if (SaveManager.Instance.Isc71LevelTaskCompleted(levelIndex, taskIndex))
			{
				stars[taskIndex].color = complete;
				
				if (taskIndex == 3)
				{
					task1StatusImage.sprite = taskStatusIcon[1];
				}
				
				if (taskIndex == 4)
				{
					task2StatusImage.sprite = taskStatusIcon[1];
				}
			}
			
			else
			{
				stars[taskIndex].color = incomplete;
				
				if (taskIndex == 3)
				{
					task1StatusImage.sprite = taskStatusIcon[0];
				}
				
				if (taskIndex == 4)
				{
					task2StatusImage.sprite = taskStatusIcon[0];
				}
			}
			
			// Robo 5 round stars; only a count of exactly 3 swaps the win-all icon.
			if (SaveManager.Instance.C71LevelRoundsWin(levelIndex) == 0)
			{
				stars[0].color = incomplete;
				stars[1].color = incomplete;
				stars[2].color = incomplete;
				
				winAllRoundsStatusImage.sprite = taskStatusIcon[0];
			}
			
			else if (SaveManager.Instance.C71LevelRoundsWin(levelIndex) == 1)
			{
				stars[0].color = complete;
				stars[1].color = incomplete;
				stars[2].color = incomplete;
				
				winAllRoundsStatusImage.sprite = taskStatusIcon[0];
			}
			
			else if (SaveManager.Instance.C71LevelRoundsWin(levelIndex) == 2)
			{
				stars[0].color = complete;
				stars[1].color = complete;
				stars[2].color = incomplete;
				
				winAllRoundsStatusImage.sprite = taskStatusIcon[0];
			}
			
			else if (SaveManager.Instance.C71LevelRoundsWin(levelIndex) == 3)
			{
				stars[0].color = complete;
				stars[1].color = complete;
				stars[2].color = complete;
				
				winAllRoundsStatusImage.sprite = taskStatusIcon[1];
			}
		}
		
		// Robo 6, the last Top Down robo, uses the c90 and C90 records.
		if (roboMainLevelSelected == 6)
		{
			if (SaveManager.Instance.Isc90LevelTaskCompleted(levelIndex, taskIndex))
			{
				stars[taskIndex].color = complete;
				
				if (taskIndex == 3)
				{
					task1StatusImage.sprite = taskStatusIcon[1];
				}
				
				if (taskIndex == 4)
				{
					task2StatusImage.sprite = taskStatusIcon[1];
				}
			}
			
			else
			{
				stars[taskIndex].color = incomplete;
				
				if (taskIndex == 3)
				{
					task1StatusImage.sprite = taskStatusIcon[0];
				}
				
				if (taskIndex == 4)
				{
					task2StatusImage.sprite = taskStatusIcon[0];
				}
			}
			
			// Round stars for robo 6, with the same mapping.
			if (SaveManager.Instance.C90LevelRoundsWin(levelIndex) == 0)
			{
				stars[0].color = incomplete;
				stars[1].color = incomplete;
				stars[2].color = incomplete;
				
				winAllRoundsStatusImage.sprite = taskStatusIcon[0];
			}
			
			else if (SaveManager.Instance.C90LevelRoundsWin(levelIndex) == 1)
			{
				stars[0].color = complete;
				stars[1].color = incomplete;
				stars[2].color = incomplete;
				
				winAllRoundsStatusImage.sprite = taskStatusIcon[0];
			}
			
			else if (SaveManager.Instance.C90LevelRoundsWin(levelIndex) == 2)
			{
				stars[0].color = complete;
				stars[1].color = complete;
				stars[2].color = incomplete;
				
				winAllRoundsStatusImage.sprite = taskStatusIcon[0];
			}
			
			else if (SaveManager.Instance.C90LevelRoundsWin(levelIndex) == 3)
			{
				stars[0].color = complete;
				stars[1].color = complete;
				stars[2].color = complete;
				
				winAllRoundsStatusImage.sprite = taskStatusIcon[1];
			}
		}

		// From robo 7 onward the s-prefixed queries are used. The task text comes from the same
		// table as robo 1, but these stars reflect separately saved progress.
		if (roboMainLevelSelected == 7)
		{
			if (SaveManager.Instance.Iss09LevelTaskCompleted(levelIndex, taskIndex))
			{
				stars[taskIndex].color = complete;
				
				if (taskIndex == 3)
				{
					task1StatusImage.sprite = taskStatusIcon[1];
				}
				
				if (taskIndex == 4)
				{
					task2StatusImage.sprite = taskStatusIcon[1];
				}
			}
			
			else
			{
				stars[taskIndex].color = incomplete;
				
				if (taskIndex == 3)
				{
					task1StatusImage.sprite = taskStatusIcon[0];
				}
				
				if (taskIndex == 4)
				{
					task2StatusImage.sprite = taskStatusIcon[0];
				}
			}
			
			// Round stars for robo 7 come from the S09 rounds record, independent of robo 1's C09
			// record.
			if (SaveManager.Instance.S09LevelRoundsWin(levelIndex) == 0)
			{
				stars[0].color = incomplete;
				stars[1].color = incomplete;
				stars[2].color = incomplete;
				
				winAllRoundsStatusImage.sprite = taskStatusIcon[0];
			}
			
			else if (SaveManager.Instance.S09LevelRoundsWin(levelIndex) == 1)
			{
				stars[0].color = complete;
				stars[1].color = incomplete;
				stars[2].color = incomplete;
				
				winAllRoundsStatusImage.sprite = taskStatusIcon[0];
			}
			
			else if (SaveManager.Instance.S09LevelRoundsWin(levelIndex) == 2)
			{
				stars[0].color = complete;
				stars[1].color = complete;
				stars[2].color = incomplete;
				
				winAllRoundsStatusImage.sprite = taskStatusIcon[0];
			}
			
			else if (SaveManager.Instance.S09LevelRoundsWin(levelIndex) == 3)
			{
				stars[0].color = complete;
				stars[1].color = complete;
				stars[2].color = complete;
				
				winAllRoundsStatusImage.sprite = taskStatusIcon[1];
			}
		}
		
		// Robo 8 reads the s17 and S17 records.
		if (roboMainLevelSelected == 8)
		{
			if (SaveManager.Instance.Iss17LevelTaskCompleted(levelIndex, taskIndex))
			{
				stars[taskIndex].color = complete;
				
				if (taskIndex == 3)
				{
					task1StatusImage.sprite = taskStatusIcon[1];
				}
				
				if (taskIndex == 4)
				{
					task2StatusImage.sprite = taskStatusIcon[1];
				}
			}
			
			else
			{
				stars[taskIndex].color = incomplete;
				
				if (taskIndex == 3)
				{
					task1StatusImage.sprite = taskStatusIcon[0];
				}
				
				if (taskIndex == 4)
				{
					task2StatusImage.sprite = taskStatusIcon[0];
				}
			}
			
			// Round stars for robo 8, with the same 0–3 mapping.
			if (SaveManager.Instance.S17LevelRoundsWin(levelIndex) == 0)
			{
				stars[0].color = incomplete;
				stars[1].color = incomplete;
				stars[2].color = incomplete;
				
				winAllRoundsStatusImage.sprite = taskStatusIcon[0];
			}
			
			else if (SaveManager.Instance.S17LevelRoundsWin(levelIndex) == 1)
			{
				stars[0].color = complete;
				stars[1].color = incomplete;
				stars[2].color = incomplete;
				
				winAllRoundsStatusImage.sprite = taskStatusIcon[0];
			}
			
			else if (SaveManager.Instance.S17LevelRoundsWin(levelIndex) == 2)
			{
				stars[0].color = complete;
				stars[1].color = complete;
				stars[2].color = incomplete;
				
				winAllRoundsStatusImage.sprite = taskStatusIcon[0];
			}
			
			else if (SaveManager.Instance.S17LevelRoundsWin(levelIndex) == 3)
			{
				stars[0].color = complete;
				stars[1].color = complete;
				stars[2].color = complete;
				
				winAllRoundsStatusImage.sprite = taskStatusIcon[1];
			}
		}

		// Robo 9 reads the s33 and S33 records.
		if (roboMainLevelSelected == 9)
		{
			if (SaveManager.Instance.Iss33LevelTaskCompleted(levelIndex, taskIndex))
			{
				stars[taskIndex].color = complete;
				
				if (taskIndex == 3)
				{
					task1StatusImage.sprite = taskStatusIcon[1];
				}
				
				if (taskIndex == 4)
				{
					task2StatusImage.sprite = taskStatusIcon[1];
				}
			}
			
			else
			{
				stars[taskIndex].color = incomplete;
				
				if (taskIndex == 3)
				{
					task1StatusImage.sprite = taskStatusIcon[0];
				}
				
				if (taskIndex == 4)
				{
					task2StatusImage.sprite = taskStatusIcon[0];
				}
			}
			
			// Round stars for robo 9.
			if (SaveManager.Instance.S33LevelRoundsWin(levelIndex) == 0)
			{
				stars[0].color = incomplete;
				stars[1].color = incomplete;
				stars[2].color = incomplete;
				
				winAllRoundsStatusImage.sprite = taskStatusIcon[0];
			}
			
			else if (SaveManager.Instance.S33LevelRoundsWin(levelIndex) == 1)
			{
				stars[0].color = complete;
				stars[1].color = incomplete;
				stars[2].color = incomplete;
				
				winAllRoundsStatusImage.sprite = taskStatusIcon[0];
			}
			
			else if (SaveManager.Instance.S33LevelRoundsWin(levelIndex) == 2)
			{
				stars[0].color = complete;
				stars[1].color = complete;
				stars[2].color = incomplete;
				
				winAllRoundsStatusImage.sprite = taskStatusIcon[0];
			}
			
			else if (SaveManager.Instance.S33LevelRoundsWin(levelIndex) == 3)
			{
				stars[0].color = complete;
				stars[1].color = complete;
				stars[2].color = complete;
				
				winAllRoundsStatusImage.sprite = taskStatusIcon[1];
			}
		}
		
		// Robo 10 reads the s55 and S55 records.
		if (roboMainLevelSelected == 10)
		{
			if (SaveManager.Instance.Iss55LevelTaskCompleted(levelIndex, taskIndex))
			{
				stars[taskIndex].color = complete;
				
				if (taskIndex == 3)
				{
					task1StatusImage.sprite = taskStatusIcon[1];
				}
				
				if (taskIndex == 4)
				{
					task2StatusImage.sprite = taskStatusIcon[1];
				}
			}
			
			else
			{
				stars[taskIndex].color = incomplete;
				
				if (taskIndex == 3)
				{
					task1StatusImage.sprite = taskStatusIcon[0];
				}
				
				if (taskIndex == 4)
				{
					task2StatusImage.sprite = taskStatusIcon[0];
				}
			}
			
			// Round stars for robo 10.
			if (SaveManager.Instance.S55LevelRoundsWin(levelIndex) == 0)
			{
				stars[0].color = incomplete;
				stars[1].color = incomplete;
				stars[2].color = incomplete;
				
				winAllRoundsStatusImage.sprite = taskStatusIcon[0];
			}
			
			else if (SaveManager.Instance.S55LevelRoundsWin(levelIndex) == 1)
			{
				stars[0].color = complete;
				stars[1].color = incomplete;
				stars[2].color = incomplete;
				
				winAllRoundsStatusImage.sprite = taskStatusIcon[0];
			}
			
			else if (SaveManager.Instance.S55LevelRoundsWin(levelIndex) == 2)
			{
				stars[0].color = complete;
				stars[1].color = complete;
				stars[2].color = incomplete;
				
				winAllRoundsStatusImage.sprite = taskStatusIcon[0];
			}
			
			else if (SaveManager.Instance.S55LevelRoundsWin(levelIndex) == 3)
			{
				stars[0].color = complete;
				stars[1].color = complete;
				stars[2].color = complete;
				
				winAllRoundsStatusImage.sprite = taskStatusIcon[1];
			}
		}
		
		// Robo 11 reads the s71 and S71 records.
		if (roboMainLevelSelected == 11)
		{
			if (SaveManager.Instance.Iss71LevelTaskCompleted(levelIndex, taskIndex))
			{
				stars[taskIndex].color = complete;
				
				if (taskIndex == 3)
				{
					task1StatusImage.sprite = taskStatusIcon[1];
				}
				
				if (taskIndex == 4)
				{
					task2StatusImage.sprite = taskStatusIcon[1];
				}
			}
			
			else
			{
				stars[taskIndex].color = incomplete;
				
				if (taskIndex == 3)
				{
					task1StatusImage.sprite = taskStatusIcon[0];
				}
				
				if (taskIndex == 4)
				{
					task2StatusImage.sprite = taskStatusIcon[0];
				}
			}
			
			// Round stars for robo 11.
			if (SaveManager.Instance.S71LevelRoundsWin(levelIndex) == 0)
			{
				stars[0].color = incomplete;
				stars[1].color = incomplete;
				stars[2].color = incomplete;
				
				winAllRoundsStatusImage.sprite = taskStatusIcon[0];
			}
			
			else if (SaveManager.Instance.S71LevelRoundsWin(levelIndex) == 1)
			{
				stars[0].color = complete;
				stars[1].color = incomplete;
				stars[2].color = incomplete;
				
				winAllRoundsStatusImage.sprite = taskStatusIcon[0];
			}
			
			else if (SaveManager.Instance.S71LevelRoundsWin(levelIndex) == 2)
			{
				stars[0].color = complete;
				stars[1].color = complete;
				stars[2].color = incomplete;
				
				winAllRoundsStatusImage.sprite = taskStatusIcon[0];
			}
			
			else if (SaveManager.Instance.S71LevelRoundsWin(levelIndex) == 3)
			{
				stars[0].color = complete;
				stars[1].color = complete;
				stars[2].color = complete;
				
				winAllRoundsStatusImage.sprite = taskStatusIcon[1];
			}
		}
		
		// Robo 12, the last block, reads the s90 and S90 records. Values above 12 reach no block
		// and change nothing on the panel.
		if (roboMainLevelSelected == 12)
		{
			if (SaveManager.Instance.Iss90LevelTaskCompleted(levelIndex, taskIndex))
			{
				stars[taskIndex].color = complete;
				
				if (taskIndex == 3)
				{
					task1StatusImage.sprite = taskStatusIcon[1];
				}
				
				if (taskIndex == 4)
				{
					task2StatusImage.sprite = taskStatusIcon[1];
				}
			}
			
			else
			{
				stars[taskIndex].color = incomplete;
				
				if (taskIndex == 3)
				{
					task1StatusImage.sprite = taskStatusIcon[0];
				}
				
				if (taskIndex == 4)
				{
					task2StatusImage.sprite = taskStatusIcon[0];
				}
			}
			
			// Round stars for robo 12; as in every block, the win-all icon shows done only at 3
			// rounds won.
			if (SaveManager.Instance.S90LevelRoundsWin(levelIndex) == 0)
			{
				stars[0].color = incomplete;
				stars[1].color = incomplete;
				stars[2].color = incomplete;
				
				winAllRoundsStatusImage.sprite = taskStatusIcon[0];
			}
			
			else if (SaveManager.Instance.S90LevelRoundsWin(levelIndex) == 1)
			{
				stars[0].color = complete;
				stars[1].color = incomplete;
				stars[2].color = incomplete;
				
				winAllRoundsStatusImage.sprite = taskStatusIcon[0];
			}
			
			else if (SaveManager.Instance.S90LevelRoundsWin(levelIndex) == 2)
			{
				stars[0].color = complete;
				stars[1].color = complete;
				stars[2].color = incomplete;
				
				winAllRoundsStatusImage.sprite = taskStatusIcon[0];
			}
			
			else if (SaveManager.Instance.S90LevelRoundsWin(levelIndex) == 3)
			{
				stars[0].color = complete;
				stars[1].color = complete;
				stars[2].color = complete;
				
				winAllRoundsStatusImage.sprite = taskStatusIcon[1];
			}
		}
	}
}
