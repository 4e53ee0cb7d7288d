/*
 * Runs a robo bomb match. At start it reads the saved career robo and level, derives AI stats from
 * them, sizes the robo arrays, and spawns the player at index 0 with AI robos after it. It then
 * drives rounds through coroutines. Scenes with build index 1 or 2 repeat single attempts until
 * the player plants, dies or their base explodes; higher indexes play three rounds and count wins.
 * Other scripts write the bomb flags here, the round loops poll them every frame, and each round
 * start clears them.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections;
using System.Collections.Generic;

public class RoboGameManager : MonoBehaviour 
{	
	/// <summary>
	/// Set in Awake, so other scripts can read the bomb flags and call CompletedLevel through it.
	/// </summary>
	public static RoboGameManager instance;

	public Text messageText;

	/// <summary>
	/// Both arrays are resized in SetRoboPrefabCount; SpawnAllRobos treats entry 0 as the player
	/// and every later entry as an AI robo.
	/// </summary>
	[HideInInspector]
	public GameObject[] roboPrefabs;
	[HideInInspector]
	public RoboManager[] roboManagers;
	public List<Transform> wayPointsForAI;

	[Header("Collectable")]
	public Transform[] bombSpawnPoints;
	public List<Transform> baseB;
	public List<Transform> baseA;
	
	/// <summary>
	/// AI-side bomb flags. ResetBombConditions clears them at every round start, and the play loops
	/// and EndMessage read them.
	/// </summary>
	[HideInInspector]
	public bool aiBombCollected;
	[HideInInspector]
	public bool aiBombPlanted;
	/// <summary>
	/// When set, a level round stops and counts as lost.
	/// </summary>
	[HideInInspector]
	public bool aiBombDiffused;
	/// <summary>
	/// FixedUpdate recomputes this from the AI robos' state controllers.
	/// </summary>
	[HideInInspector]
	public bool aiBombDefusing;
	[HideInInspector]
	public bool bombExploded;
	
	/// <summary>
	/// Build index of the active scene: 1 and 2 select the get-started flow, and anything above 2
	/// selects the three-round level flow.
	/// </summary>
	[Header("Scenes")]
	private int SceneNumber;

	[Header("Rounds")]
	private int roundNumber;
	[HideInInspector]
	public int roundWins;
	public Text roundNumberText;
	public Text roundWinsText;

	[Header("AfterLevel")]
	public GameObject afterLevel;

	[Header("MapButton")]
	public GameObject Buttons;
	
	/// <summary>
	/// attackRate, attackDamage and health are overwritten in Start from the saved selection; the
	/// other stats keep their initializer values.
	/// </summary>
	[HideInInspector]
	public float attackRate;
	[HideInInspector]
	public int attackDamage;
	[HideInInspector]
	public float moveSpeed = 3.5f;
	[HideInInspector]
	public float health;
	[HideInInspector]
	public float lookRange = 40f;
	[HideInInspector]
	public float lookSphereCastRadius = 1f;
	[HideInInspector]
	public float listenSphereRadius = 12f;
	[HideInInspector]
	public float attackRange = 10f;
	public LayerMask playerMask;
	[HideInInspector]
	public float attackForce = 15f;
	[HideInInspector]
	public float searchDuration = 3f;
	[HideInInspector]
	public float searchingTurnSpeed = 180f;
	
	private float timer;
	
	/// <summary>
	/// Copied from saved state in Start. The main level picks a stat tier, and the sub level picks
	/// a row within that tier.
	/// </summary>
	private int roboMainLevel;
	private int roboSubLevel;
	private int levelRow;

	/// <summary>
	/// Stays false until the first RoundStarting, so FixedUpdate does no polling during the opening
	/// delay.
	/// </summary>
	private bool ready;

	void Awake()
	{
		instance = this;
	}
	
	// Use this for initialization
	void Start () 
	{		
		ready = false;
		// Hidden until EnableRoboControl shows it at the start of play.
		Buttons.SetActive (false);
		
		SceneNumber = SceneManager.GetActiveScene().buildIndex;
		
		roboMainLevel = SaveManager.Instance.state.careerRoboSelected;
		roboSubLevel = SaveManager.Instance.state.careerRoboLevSelected;
		
		// Must run before the three stat setters, which all read levelRow.
		LevelRowNumber ();
		SetDamageValues ();
		SetHealthValues ();
		SetFirerateValues ();

		// Must run before SpawnAllRobos, which indexes every entry up to roboManagers.Length.
		SetRoboPrefabCount ();

		roundNumber = 0;
		roundWins = 0;
		
		SpawnAllRobos ();
		SceneGameLoop ();
	}

	/// <summary>
	/// Maps the sub level to a row: 1-3 give 0, 4-6 give 1, 7-8 give 2, 9-10 give 3, 11 gives 4 and
	/// 12 gives 5. Any other value leaves levelRow unchanged, which is 0 on the first run.
	/// </summary>
	private void LevelRowNumber()
	{
		if (roboSubLevel > 0 && roboSubLevel <= 3)
			levelRow = 0;

		else if (roboSubLevel > 3 && roboSubLevel <= 6)
			levelRow = 1;

		else if (roboSubLevel > 6 && roboSubLevel <= 8)
			levelRow = 2;

		else if (roboSubLevel > 8 && roboSubLevel <= 10)
			levelRow = 3;

		else if (roboSubLevel == 11)
			levelRow = 4;

		else if (roboSubLevel == 12)
			levelRow = 5;	
	}

	/// <summary>
	/// Main levels 1-6 and 7-12 share the same tiers. The base starts at 10 and rises by 5 per
	/// tier, and the row is added on top. For example, main 8 with sub 5 gives row 1 and damage 15
	/// + 1 = 16. A main level outside 1-12 leaves attackDamage unchanged.
	/// </summary>
	private void SetDamageValues()
	{
		if (roboMainLevel == 1 || roboMainLevel == 7) 
			attackDamage = 10 +  levelRow; 

		else if (roboMainLevel == 2 || roboMainLevel == 8) 
			attackDamage = 15 + levelRow; 

		else if (roboMainLevel == 3 || roboMainLevel == 9) 
			attackDamage = 20 + levelRow; 

		else if (roboMainLevel == 4 || roboMainLevel == 10) 
			attackDamage = 25 + levelRow; 

		else if (roboMainLevel == 5 || roboMainLevel == 11) 
			attackDamage = 30 + levelRow; 

		else if (roboMainLevel == 6 || roboMainLevel == 12) 
			attackDamage = 35 + levelRow; 

	}
	
	/// <summary>
	/// Each tier has its own base and its own step per row. For example, main 4 with sub 9 gives
	/// row 3, so health is 360 + 3 * 28 = 444.
	/// </summary>
	private void SetHealthValues()
	{
		if (roboMainLevel == 1 || roboMainLevel == 7) 
			health = 100 + levelRow * 16; 

		else if (roboMainLevel == 2 || roboMainLevel == 8) 
			health = 180 + levelRow * 16; 

		else if (roboMainLevel == 3 || roboMainLevel == 9) 
			health = 260 + levelRow * 20; 

		else if (roboMainLevel == 4 || roboMainLevel == 10) 
			health = 360 + levelRow * 28; 

		else if (roboMainLevel == 5 || roboMainLevel == 11) 
			health = 500 + levelRow * 32; 

		else if (roboMainLevel == 6 || roboMainLevel == 12) 
			health = 660 + levelRow * 44; 	
	
	}
	
	/// <summary>
	/// The base drops by 0.1 per tier from 1.0, and each row subtracts 0.02 more. For example, main
	/// 6 with sub 12 gives row 5, so the rate is 0.5 - 5 * 0.02 = 0.4.
	/// </summary>
	private void SetFirerateValues()
	{
		if (roboMainLevel == 1 || roboMainLevel == 7) 
			attackRate = 1f - levelRow * 0.02f; 
	
		else if (roboMainLevel == 2 || roboMainLevel == 8) 
			attackRate = 0.9f - levelRow * 0.02f; 
	
		else if (roboMainLevel == 3 || roboMainLevel == 9) 
			attackRate = 0.8f - levelRow * 0.02f; 
	
		else if (roboMainLevel == 4 || roboMainLevel == 10) 
			attackRate = 0.7f - levelRow * 0.02f; 

		else if (roboMainLevel == 5 || roboMainLevel == 11) 
			attackRate = 0.6f - levelRow * 0.02f; 

		else if (roboMainLevel == 6 || roboMainLevel == 12) 
			attackRate = 0.5f - levelRow * 0.02f; 
	}

	/// <summary>
	/// Build index 1 or 2 keeps two robos. Higher scenes size both arrays from the saved sub level:
	/// 4 for 1-2, 5 for 3-5, 6 for 6-8, 7 for 9-11 and 8 for 12. Array.Resize keeps existing
	/// entries up to the new length and fills any new slots with default values. Other sub levels,
	/// and build index 0, leave the arrays as assigned.
	/// </summary>
	private void SetRoboPrefabCount()
	{
		if (SceneManager.GetActiveScene ().buildIndex == 1 || SceneManager.GetActiveScene ().buildIndex == 2) 
		{
			System.Array.Resize (ref roboPrefabs, 2);
			System.Array.Resize (ref roboManagers, 2);
		} 
		else if (SceneManager.GetActiveScene ().buildIndex > 2) 
		{
			switch (SaveManager.Instance.state.careerRoboLevSelected) 
			{
			case 1:			
				System.Array.Resize (ref roboPrefabs, 4);
				System.Array.Resize (ref roboManagers, 4);
				break;
			
			case 2:			
				System.Array.Resize (ref roboPrefabs, 4);
				System.Array.Resize (ref roboManagers, 4);						
				break;
			
			case 3:			
				System.Array.Resize (ref roboPrefabs, 5);
				System.Array.Resize (ref roboManagers, 5);					
				break;
			
			case 4:			
				System.Array.Resize (ref roboPrefabs, 5);
				System.Array.Resize (ref roboManagers, 5);					
				break;
			
			case 5:			
				System.Array.Resize (ref roboPrefabs, 5);
				System.Array.Resize (ref roboManagers, 5);					
				break;
			
			case 6:			
				System.Array.Resize (ref roboPrefabs, 6);
				System.Array.Resize (ref roboManagers, 6);					
				break;
			
			case 7:				
				System.Array.Resize (ref roboPrefabs, 6);
				System.Array.Resize (ref roboManagers, 6);					
				break;
			
			case 8:			
				System.Array.Resize (ref roboPrefabs, 6);
				System.Array.Resize (ref roboManagers, 6);					
				break;
			
			case 9:			
				System.Array.Resize (ref roboPrefabs, 7);
				System.Array.Resize (ref roboManagers, 7);					
				break;
			
			case 10:		
				System.Array.Resize (ref roboPrefabs, 7);
				System.Array.Resize (ref roboManagers, 7);					
				break;
			
			case 11:	
				System.Array.Resize (ref roboPrefabs, 7);
				System.Array.Resize (ref roboManagers, 7);					
				break;
			
			case 12:		
				System.Array.Resize (ref roboPrefabs, 8);
				System.Array.Resize (ref roboManagers, 8);					
				break;
			}
		}

		// These calls run only after the arrays have their final size.
		LevelRoboSelector.instance.SetPlayerRobo ();
		LevelRoboSelector.instance.SetAIRobo ();
	}
		
	/// <summary>
	/// Reports whether any AI robo, at index 1 upward, is currently defusing.
	/// </summary>
	void FixedUpdate () 
	{
		if (!ready)
			return;
		
		int timerCount = 0;
		for (int i = 1; i < roboManagers.Length; i++) 
		{
			if (roboManagers [i].stateController.bombDefusing)
				timerCount++;

			// The flag is rewritten on every pass, so after the loop it reflects the running count
			// over all AI robos. With no AI robos it keeps its previous value.
			if (timerCount == 0)
				aiBombDefusing = false;
			else aiBombDefusing = true;
		}
	}
	
	/// <summary>
	/// A build index of 0 starts no loop.
	/// </summary>
	private void SceneGameLoop()
	{
		if (SceneNumber == 1 || SceneNumber == 2)		
			StartCoroutine (GameLoopGetStarted ());
		
		else if (SceneNumber > 2) 
			StartCoroutine (GameLoopLevels ());
	}

	/// <summary>
	/// The player robo at index 0 gets number 1 and the player setup. Each AI at index i gets
	/// number i + 1 and the shared waypoint list. Every prefab and manager index below
	/// roboManagers.Length must be filled.
	/// </summary>
	private void SpawnAllRobos()
	{
		roboManagers [0].roboInstance = Instantiate (roboPrefabs [0], roboManagers [0].spawnPoint.position, roboManagers [0].spawnPoint.rotation);
		roboManagers [0].playerRoboNumber = 1;
		roboManagers [0].SetupPlayerRobo ();

		for (int i = 1; i < roboManagers.Length; i++) 
		{
			roboManagers [i].roboInstance = Instantiate (roboPrefabs [i], roboManagers [i].spawnPoint.position, roboManagers [i].spawnPoint.rotation);
			roboManagers [i].playerRoboNumber = i + 1;
			roboManagers [i].SetupAI (wayPointsForAI);			
		}				
	}

	/// <summary>
	/// Each pass is one attempt. Success (the player planted) and failure (the player is dead or
	/// the AI bomb exploded) both call AfterLevel. The coroutine restarts itself only when neither
	/// holds after the ending delay.
	/// </summary>
	private IEnumerator GameLoopGetStarted()
	{
		messageText.text = "Mini Robo Career";
		
		DisableRoboControl ();

		yield return new WaitForSeconds (1f);

		yield return StartCoroutine (RoundStarting());

		yield return StartCoroutine (RoundPlayingGetStarted());

		yield return StartCoroutine (RoundEnding());

		if (CompletedGetStarted ()) 
		{
			GSTaskManager.instance.AfterLevel();
			DisableBomb ();
		}	
		else if (!PlayerAlive () || PlayerBaseBombExplode()) 
		{
			GSTaskManager.instance.AfterLevel();
			DisableBomb ();
		}			
		else StartCoroutine (GameLoopGetStarted());
	}

	/// <summary>
	/// Unlike the level loop, a player defuse does not end this loop: the AI bomb flags clear, the
	/// bomb is disabled and a fresh one spawns, so play continues.
	/// </summary>
	private IEnumerator RoundPlayingGetStarted()
	{
		EnableRoboControl ();

		messageText.text = string.Empty;

		while (!CompletedGetStarted() && PlayerAlive () && !PlayerBaseBombExplode()) 
		{
			// The defuse flag is cleared first, so the same defuse is handled only once.
			if (RoboTriggerController.instance.bombDefused == true) 
			{
				RoboTriggerController.instance.bombDefused = false;
				
				aiBombCollected = false;
				aiBombPlanted = false;

				DisableBomb ();
				ResetBombSpawn();
			}

			yield return null;
		}
	}

	private bool CompletedGetStarted()
    {
        if(RoboTriggerController.instance.bombPlanted == true)
        {
			return true;
        }
        else return false;
    }
	
	/// <summary>
	/// One round per pass. roundNumber is incremented in RoundStarting, and the coroutine restarts
	/// itself until RoundsDone sees round 3.
	/// </summary>
	private IEnumerator GameLoopLevels()
	{
		messageText.text = "Mini Robo Career";

		DisableRoboControl ();
		
		yield return new WaitForSeconds (1f);
		
		yield return StartCoroutine (RoundStarting());
		
		yield return StartCoroutine (RoundPlayingLevel());
		
		// The win is counted as the play loop exits, before the task status update and the ending
		// message that displays it.
		if (CompletedLevel ())
			roundWins++;
		
		LevelTaskManager.instance.SetTaskStatus ();

		yield return StartCoroutine (RoundEnding());

		if (RoundsDone ()) 
		{		
			LevelTaskManager.instance.AfterLevel();
			afterLevel.SetActive(true);
		}		
		else StartCoroutine (GameLoopLevels());
	}
	
	/// <summary>
	/// Exits on a player win, player death, all AI robos down, an AI defuse, or an AI bomb
	/// explosion at the player's base.
	/// </summary>
	private IEnumerator RoundPlayingLevel()
	{
		EnableRoboControl ();
		
		messageText.text = string.Empty;
		
		while (!CompletedLevel () && PlayerAlive ()  && !OnlyPlayerAlive() && !AiBombDefused() && !PlayerBaseBombExplode()) 		
			yield return null;	
	}
	
	/// <summary>
	/// &amp;&amp; binds tighter than ||, so a win is either the player's bomb planted and exploded,
	/// or every AI robo inactive.
	/// </summary>
	public bool CompletedLevel()
	{
		if (RoboTriggerController.instance.bombPlanted == true && bombExploded == true || OnlyPlayerAlive () == true)	
			return true;		
		else return false;
	}

	/// <summary>
	/// Robos, control and bomb state are reset before the banner is shown. The 2 second wait passes
	/// before the caller enables control.
	/// </summary>
	private IEnumerator RoundStarting()
	{
		ResetAllRobos ();
		DisableRoboControl ();
		ResetBombSpawn ();
		ResetBombConditions ();

		if (SceneNumber == 1 || SceneNumber == 2) 
		{
			messageText.text = "Ready!";
			roundWinsText.text = string.Empty;
			roundNumberText.text = string.Empty;
		} 
		else if (SceneNumber > 2) 
		{
			// In level scenes the round counter increments here, so the first round shows "ROUND
			// 1" and "Round 1/3".
			LevelTaskManager.instance.timer = 0f;
			afterLevel.SetActive(false);
			
			roundNumber++;
			
			messageText.text = "ROUND " + roundNumber;
			roundWinsText.text = "Wins " + roundWins + "/3";
			roundNumberText.text = "Round " + roundNumber + "/3";
		}
		
		// From here on FixedUpdate polls the AI defusing state.
		ready = true;
		
		yield return new WaitForSeconds (2f);
	}

	/// <summary>
	/// Control and the bomb are disabled before the message is chosen. The message then holds for 3
	/// seconds.
	/// </summary>
	private IEnumerator RoundEnding()
	{
		Buttons.SetActive (false);
		DisableRoboControl ();
		DisableBomb ();		
		
		string message = EndMessage ();
		
		messageText.text = message;
		
		yield return new WaitForSeconds (3f);
	}

	/// <summary>
	/// Each call that returns true also zeroes the saved level bonus and calls UpdateStats. In the
	/// third round both EndMessage and GameLoopLevels may call it.
	/// </summary>
	private bool RoundsDone()
	{
		if (roundNumber == 3)
        {
            SaveManager.Instance.state.levelBonus = 0;
			SaveManager.Instance.UpdateStats ();
			return true;
        }
		else return false;
	}
	
	/// <summary>
	/// The first matching branch wins. In get-started scenes the result is "Completed!", "Try
	/// Again!", or empty if neither holds. In level scenes a win reads "Rounds Won N" in round 3
	/// and "Round Won" before that, a loss reads "Round Lost", and these branches also refresh the
	/// wins and round labels.
	/// </summary>
	private string EndMessage()
	{
		string message = string.Empty;
		
		if (SceneNumber == 1 || SceneNumber == 2) 
		{
			if (CompletedGetStarted ()) 
				message = "Completed!";
			else if (!PlayerAlive () || PlayerBaseBombExplode ())
				message = "Try Again!";
		} 
		else if (CompletedLevel () == true && RoundsDone () == true) 
		{			
			message = "Rounds Won " + roundWins;

			roundWinsText.text = "Wins " + roundWins + "/3";
			roundNumberText.text = "Round " + roundNumber + "/3";
		} 
		else if (CompletedLevel () == true && RoundsDone () == false)
		{			
			message = "Round Won";
			
			roundWinsText.text = "Wins " + roundWins + "/3";
			roundNumberText.text = "Round " + roundNumber + "/3";
		}
		else if (PlayerAlive () == false || PlayerBaseBombExplode () == true || AiBombDefused () == true) 
		{			
			message = "Round Lost";
			
			roundWinsText.text = "Wins " + roundWins + "/3";
			roundNumberText.text = "Round " + roundNumber + "/3";
		}
		else if (RoundsDone () == true) 
		{
			if (PlayerAlive () == false || PlayerBaseBombExplode () == true || AiBombDefused () == true) {
				message = "Rounds Won " + roundWins;

				roundWinsText.text = "Wins " + roundWins + "/3";
				roundNumberText.text = "Round " + roundNumber + "/3";
			}
		}
		return message;
	}

	private bool PlayerBaseBombExplode()
	{
		if (aiBombPlanted == true && bombExploded == true)
			return true;
		else return false;
	}
	
	/// <summary>
	/// "Alive" means the player's robo object is active, so anything that deactivates it counts as
	/// a death.
	/// </summary>
	private bool PlayerAlive()
	{
		if (roboManagers[0].roboInstance.activeSelf == true)
			return true;
		else return false;
	}
	
	/// <summary>
	/// Counts active AI instances from index 1 upward; with no AI robos this is true at once.
	/// </summary>
	private bool OnlyPlayerAlive()
	{
		int robosAlive = 0;
		
		for (int i = 1; i < roboManagers.Length; i++) 
		{
			if (roboManagers [i].roboInstance.activeSelf == true)			
				robosAlive++;					
		}		
		if (robosAlive == 0)
			return true;
		else return false;
	}
	
	private bool AiBombDefused()
	{
		if (aiBombDiffused == true)
			return true;
		else return false;
	}
	
	/// <summary>
	/// Level scenes also reset the kill counter on the task manager every round.
	/// </summary>
	private void ResetAllRobos()
	{
		for (int i = 0; i < roboManagers.Length; i++) 
		{
			roboManagers [i].Reset ();
		}

		if (SceneNumber != 1 && SceneNumber != 2)
			LevelTaskManager.instance.robosKilled = 0;
	}
	
	private void EnableRoboControl()
	{
		for (int i = 0; i < roboManagers.Length; i++) 
		{
			roboManagers [i].EnableControl ();
		}
		// The on-screen buttons appear only while the robos are controllable; RoundEnding hides
		// them again.
		Buttons.SetActive (true);
	}
	
	private void DisableRoboControl()
	{
		for (int i = 0; i < roboManagers.Length; i++) 
		{
			roboManagers [i].DisableControl ();
		}
	}
	
	/// <summary>
	/// Places a pooled bomb at a random spawn point. bombSpawnPoints must not be empty, because
	/// Random.Range(0, 0) returns 0 and indexing an empty array throws.
	/// </summary>
	private void ResetBombSpawn()
	{
		ObjectsPooler.instance.InstantiatePooledObject("Bomb", bombSpawnPoints[Random.Range(0, bombSpawnPoints.Length)].transform.position, Quaternion.identity);
		
		BombController.instance.timeText.text = string.Empty;
	}
	
	/// <summary>
	/// Clears both the AI-side and player-side bomb flags and blanks the bomb UI text.
	/// </summary>
	private void ResetBombConditions()
	{
		aiBombCollected = false;
		aiBombDiffused = false;
		aiBombPlanted = false;

		bombExploded = false;

		RoboTriggerController.instance.bombCollected = false;
		RoboTriggerController.instance.bombDefused = false;
		RoboTriggerController.instance.bombPlanted = false;

		BombController.instance.plantDefuseTimeText.text = string.Empty;
		BombController.instance.timeText.text = string.Empty;
		// Every round's bomb countdown starts from 30 seconds.
		BombController.instance.timeRemaining = 30f;
	}
	
	void DisableBomb()
	{
		BombController.instance.DisableBomb ();
	}	
	
	/// <summary>
	/// Tells the task manager for the current scene type that the task has ended, then loads build
	/// index 0.
	/// </summary>
	public void OnClickMissOutorNext()
	{
		// Time.timeScale persists across scene loads, so it is restored to normal speed before
		// leaving.
		Time.timeScale = 1f;

		AudioManager.instance.PlaySelectSound ();

		if (SceneNumber != 1 && SceneNumber != 2)
        {
            LevelTaskManager.instance.OnTaskCompletion();
			SceneManager.LoadScene (0);			
        }
		else {
			GSTaskManager.instance.OnTaskCompletion ();
			SceneManager.LoadScene (0);
		}
	}
}
