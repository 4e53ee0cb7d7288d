/*
 * Holds the player's whole progress in one SaveState object, which a single SaveManager keeps
 * alive across scenes. The state is stored in PlayerPrefs as one string under the "system" key,
 * produced by SaveHelper's Serialize and then Encrypt. The query and set methods read or set bits
 * in the state's int masks and per-level arrays, and none of them writes to storage, so callers
 * change the state and then call UpdateStats, which saves and reloads. When the active scene has
 * build index 0, loading also schedules a delayed refresh of the menu through GSTaskController and
 * SetPlayerValues.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class SaveManager : MonoBehaviour
{
    /// <summary>
    /// The first SaveManager to wake stores itself here and survives scene loads, and any later
    /// copy destroys its own GameObject.
    /// </summary>
    public static SaveManager Instance { get; set; }

    public SaveState state;

    void Awake()
    {
        if (Instance == null)
        {
            DontDestroyOnLoad(gameObject);
            Instance = this;
        }
        else if (Instance != this)
        {
            Destroy(gameObject);
        }

        Load();
    }

	private void Update()
	{
        // Pressing R deletes the stored keys and, on scene 0, redraws the menu from the in-memory
        // state, which ResetSave sets back to a new SaveState.
        if (Input.GetKeyDown(KeyCode.R))
        {
            ResetSave();
            if (SceneManager.GetActiveScene().buildIndex == 0)
                StartCoroutine(SetValues());
        }
    }

    private void Save()
    {
        // Negative multiplayer points are clamped to 0 before writing, so the stored string never
        // carries a negative value for this field.
        if(state.multiplayerPoints < 0)
            state.multiplayerPoints = 0;

        // The state is serialized first and the resulting text is encrypted, and Load reverses the
        // two steps in the opposite order.
        PlayerPrefs.SetString("system", SaveHelper.Encrypt(SaveHelper.Serialize(state)));
    }

    private void Load()
    {
        // With no "system" key, as on a first run or after ResetSave, a default SaveState is
        // created and saved at once, and no menu refresh is scheduled.
        if (PlayerPrefs.HasKey("system"))
        {
            state = SaveHelper.Deserialize<SaveState>(SaveHelper.Decrypt(PlayerPrefs.GetString("system")));
            
            // Only build index 0 is treated as having the menu displays that SetValues updates.
            if(SceneManager.GetActiveScene().buildIndex == 0)
                StartCoroutine(SetValues());
        }
        else
        {
            state = new SaveState();
            Save();
        }
    }

    IEnumerator SetValues()
    {
        // SetPlayerValues assigns its static instance only in its own Awake, and waiting 0.2
        // seconds keeps the call from running before the menu objects of the same scene load have
        // woken.
        yield return new WaitForSeconds(0.2f);
        GSTaskController.instance.SetValues();
        SetPlayerValues.instance.SetValues();
    }

    public bool IsRoboUnlocked(int index)
    {
        // Each bit of roboUnlocked is one robot index. For example, the default 0b000001_000001 is
        // 65, with bits 0 and 6 set, so IsRoboUnlocked(6) tests 65 & 64 = 64, which is non-zero
        // and returns true.
        return (state.roboUnlocked & (1 << index)) != 0;
    }

    public void UnlockRobo(int index)
    {
        // Setting a bit that is already set leaves the mask unchanged. For example, UnlockRobo(3)
        // on 65 gives 65 | 8 = 73, and calling it again still gives 73.
        state.roboUnlocked |= (1 << index);
    }

    public bool IsGSTDTaskCompleted(int index)
    {
        // This uses the same one-bit-per-index scheme as the robot mask, applied to the GSTD task
        // flags.
        return (state.GSTDTaskCompleted & (1 << index)) != 0;
    }

    public void SetGSTDTaskCompleted(int index)
    {
        state.GSTDTaskCompleted |= (1 << index);
    }

    public bool IsGSGyroTaskCompleted(int index)
    {
        return (state.GSGyroTaskCompleted & (1 << index)) != 0;
    }

    public void SetGSGyroTaskCompleted(int index)
    {
        state.GSGyroTaskCompleted |= (1 << index);
    }

    /// <summary>
    /// Each c and s family keeps one int per level in a 12-element array, so levelIndex must be 0
    /// to 11 or the array access throws, and taskIndex selects a bit inside that level's mask. For
    /// example, c09Tasks[2] = 5 marks tasks 0 and 2, so Isc09LevelTaskCompleted(2, 1) checks 5
    /// &amp; 2 = 0 and returns false.
    /// </summary>
    public bool Isc09LevelTaskCompleted(int levelIndex, int taskIndex)
    {
        return (state.c09Tasks[levelIndex] & (1 << taskIndex)) != 0;
    }

    public void Setc09LevelTaskCompleted(int levelIndex, int taskIndex)
    {
        // The task is marked in memory only, and UpdateStats must run for the change to reach
        // PlayerPrefs.
        state.c09Tasks[levelIndex] |= (1 << taskIndex);
    }

    public bool Isc17LevelTaskCompleted(int levelIndex, int taskIndex)
    {
        return (state.c17Tasks[levelIndex] & (1 << taskIndex)) != 0;
    }

    public void Setc17LevelTaskCompleted(int levelIndex, int taskIndex)
    {
        state.c17Tasks[levelIndex] |= (1 << taskIndex);
    }

    public bool Isc33LevelTaskCompleted(int levelIndex, int taskIndex)
    {
        return (state.c33Tasks[levelIndex] & (1 << taskIndex)) != 0;
    }

    public void Setc33LevelTaskCompleted(int levelIndex, int taskIndex)
    {
        state.c33Tasks[levelIndex] |= (1 << taskIndex);
    }

    public bool Isc55LevelTaskCompleted(int levelIndex, int taskIndex)
    {
        return (state.c55Tasks[levelIndex] & (1 << taskIndex)) != 0;
    }

    public void Setc55LevelTaskCompleted(int levelIndex, int taskIndex)
    {
        state.c55Tasks[levelIndex] |= (1 << taskIndex);
    }

    public bool Isc71LevelTaskCompleted(int levelIndex, int taskIndex)
    {
        return (state.c71Tasks[levelIndex] & (1 << taskIndex)) != 0;
    }

    public void Setc71LevelTaskCompleted(int levelIndex, int taskIndex)
    {
        state.c71Tasks[levelIndex] |= (1 << taskIndex);
    }

    public bool Isc90LevelTaskCompleted(int levelIndex, int taskIndex)
    {
        return (state.c90Tasks[levelIndex] & (1 << taskIndex)) != 0;
    }

    public void Setc90LevelTaskCompleted(int levelIndex, int taskIndex)
    {
        state.c90Tasks[levelIndex] |= (1 << taskIndex);
    }

    /// <summary>
    /// The s-prefixed methods mirror the c-prefixed ones exactly, each working on its own arrays.
    /// </summary>
    public bool Iss09LevelTaskCompleted(int levelIndex, int taskIndex)
    {
        return (state.s09Tasks[levelIndex] & (1 << taskIndex)) != 0;
    }

    public void Sets09LevelTaskCompleted(int levelIndex, int taskIndex)
    {
        state.s09Tasks[levelIndex] |= (1 << taskIndex);
    }

    public bool Iss17LevelTaskCompleted(int levelIndex, int taskIndex)
    {
        return (state.s17Tasks[levelIndex] & (1 << taskIndex)) != 0;
    }

    public void Sets17LevelTaskCompleted(int levelIndex, int taskIndex)
    {
        state.s17Tasks[levelIndex] |= (1 << taskIndex);
    }

    public bool Iss33LevelTaskCompleted(int levelIndex, int taskIndex)
    {
        return (state.s33Tasks[levelIndex] & (1 << taskIndex)) != 0;
    }

    public void Sets33LevelTaskCompleted(int levelIndex, int taskIndex)
    {
        state.s33Tasks[levelIndex] |= (1 << taskIndex);
    }

    public bool Iss55LevelTaskCompleted(int levelIndex, int taskIndex)
    {
        return (state.s55Tasks[levelIndex] & (1 << taskIndex)) != 0;
    }

    public void Sets55LevelTaskCompleted(int levelIndex, int taskIndex)
    {
        state.s55Tasks[levelIndex] |= (1 << taskIndex);
    }

    public bool Iss71LevelTaskCompleted(int levelIndex, int taskIndex)
    {
        return (state.s71Tasks[levelIndex] & (1 << taskIndex)) != 0;
    }

    public void Sets71LevelTaskCompleted(int levelIndex, int taskIndex)
    {
        state.s71Tasks[levelIndex] |= (1 << taskIndex);
    }

    public bool Iss90LevelTaskCompleted(int levelIndex, int taskIndex)
    {
        return (state.s90Tasks[levelIndex] & (1 << taskIndex)) != 0;
    }

    public void Sets90LevelTaskCompleted(int levelIndex, int taskIndex)
    {
        state.s90Tasks[levelIndex] |= (1 << taskIndex);
    }

    public int C09LevelRoundsWin(int levelIndex)
    {
        // The stored count is returned unchanged, and levelIndex has the same 0 to 11 range as the
        // task methods. SaveManager itself has no setter for any rounds-won array.
        return state.c09RoundsWon[levelIndex];
    }

    public int C17LevelRoundsWin(int levelIndex)
    {
        return state.c17RoundsWon[levelIndex];
    }

    public int C33LevelRoundsWin(int levelIndex)
    {
        return state.c33RoundsWon[levelIndex];
    }

    public int C55LevelRoundsWin(int levelIndex)
    {
        return state.c55RoundsWon[levelIndex];
    }

    public int C71LevelRoundsWin(int levelIndex)
    {
        return state.c71RoundsWon[levelIndex];
    }

    public int C90LevelRoundsWin(int levelIndex)
    {
        return state.c90RoundsWon[levelIndex];
    }

    public int S09LevelRoundsWin(int levelIndex)
    {
        return state.s09RoundsWon[levelIndex];
    }

    public int S17LevelRoundsWin(int levelIndex)
    {
        return state.s17RoundsWon[levelIndex];
    }

    public int S33LevelRoundsWin(int levelIndex)
    {
        return state.s33RoundsWon[levelIndex];
    }

    public int S55LevelRoundsWin(int levelIndex)
    {
        return state.s55RoundsWon[levelIndex];
    }

    public int S71LevelRoundsWin(int levelIndex)
    {
        return state.s71RoundsWon[levelIndex];
    }

    public int S90LevelRoundsWin(int levelIndex)
    {
        return state.s90RoundsWon[levelIndex];
    }

    public bool IsLevelBonusUnlocked(int index)
    {
        // levelBonus uses one bit per level index, with the same test and set as the robot mask.
        return (state.levelBonus & (1 << index)) != 0;
    }

    public void UnLockLevelBonus(int index)
    {
        state.levelBonus |= (1 << index);
    }

    public bool IsRoboCareerUnlocked(int index)
    {
        // roboCareer starts as 0b000000_000010, so on a fresh save only index 1 reports as
        // unlocked.
        return (state.roboCareer & (1 << index)) != 0;
    }

    public void UnlockRoboCareer(int index)
    {
        state.roboCareer |= (1 << index);
    }

    private void ResetSave()
    {
        // The stored keys are removed and the state in memory starts again as a new SaveState, so
        // a later save cannot write the old progress back.
        PlayerPrefs.DeleteKey("system");
        PlayerPrefs.DeleteKey("LastGiftClaim");
        state = new SaveState();
    }

    public void UpdateStats()
    {
        // Saving and then reading back makes the stored text the source of the new state, and on
        // scene 0 the reload also triggers the menu refresh from Load.
        Save();
        Load();
    }
}

/// <summary>
/// These values are what task1Selected and task2Selected in SaveState hold, and none is the default
/// for both.
/// </summary>
public enum Task
{
    none,
    collectAllDropPods,
    destroyAllTurrets,
    killAllRobosAndWin,
    explodeBombAtEnemyBase,
    winWithin180Secs,
    winWithHalfHealthRemaining,
    winWithoutBaseDefender,
    winWithoutIncreasingPlayerSpeed,
    winWithSameLevelRobo,
    winWithLowLevelRobo
};

/// <summary>
/// The field initializers here are the values that a first run starts with, since Load builds a new
/// SaveState when nothing is stored.
/// </summary>
public class SaveState
{
    public string playerName = string.Empty;
    public int coins = 100;
    public int spCoins = 1;
    public int stars = 0;
    public int multiplayerPoints = 0;
    /// <summary>
    /// A lower number falls in a better band in SetPlayerValues, and the start value 1001 lands in
    /// the last band.
    /// </summary>
    public int multiRank = 1001;
    public int multiplayerTickets = 5;

    public int roboUnlocked = 0b000001_000001; //12 bit. Till 12 Robos
    public float fireRate = 0;
    public float damage = 0;
    public float health = 0;

    /// <summary>
    /// Each array holds one upgrade level per robot index, matching the 12 robot bits.
    /// </summary>
    public int[] firerateUpdateLevel = new int[12];   //Till 12 Robos
    public int[] damageUpdateLevel = new int[12];     //Till 12 Robos
    public int[] healthUpdateLevel = new int[12];     //Till 12 Robos

    public int roboBluePrintCount = 0;
    public int roboSelectedIndex = 0;
    public int roboColorIndex = 0;

    public int GSTDTaskCompleted = 0b0000_00_000000;   //Till 6
    public int GSGyroTaskCompleted = 0b0000_00_000000; //Till 6
    public Task task1Selected = Task.none;
    public Task task2Selected = Task.none;

    /// <summary>
    /// Each element is one level's task bit mask, read and set by the matching Is and Set
    /// LevelTaskCompleted methods.
    /// </summary>
    public int[] c09Tasks = new int[12];               //Till 12 Levels
    public int[] c17Tasks = new int[12];               //Till 12 Levels
    public int[] c33Tasks = new int[12];               //Till 12 Levels
    public int[] c55Tasks = new int[12];               //Till 12 Levels
    public int[] c71Tasks = new int[12];               //Till 12 Levels
    public int[] c90Tasks = new int[12];               //Till 12 Levels
    public int[] s09Tasks = new int[12];               //Till 12 Levels
    public int[] s17Tasks = new int[12];               //Till 12 Levels
    public int[] s33Tasks = new int[12];               //Till 12 Levels
    public int[] s55Tasks = new int[12];               //Till 12 Levels
    public int[] s71Tasks = new int[12];               //Till 12 Levels
    public int[] s90Tasks = new int[12];               //Till 12 Levels

    /// <summary>
    /// Each element is one level's rounds-won count, returned by the matching LevelRoundsWin
    /// method.
    /// </summary>
    public int[] c09RoundsWon = new int[12];           //Till 12 Levels
    public int[] c17RoundsWon = new int[12];           //Till 12 Levels
    public int[] c33RoundsWon = new int[12];           //Till 12 Levels
    public int[] c55RoundsWon = new int[12];           //Till 12 Levels
    public int[] c71RoundsWon = new int[12];           //Till 12 Levels
    public int[] c90RoundsWon = new int[12];           //Till 12 Levels
    public int[] s09RoundsWon = new int[12];           //Till 12 Levels
    public int[] s17RoundsWon = new int[12];           //Till 12 Levels
    public int[] s33RoundsWon = new int[12];           //Till 12 Levels
    public int[] s55RoundsWon = new int[12];           //Till 12 Levels
    public int[] s71RoundsWon = new int[12];           //Till 12 Levels
    public int[] s90RoundsWon = new int[12];           //Till 12 Levels

    public string screenId = "Menu";
    public bool isTDCareerMode = true;

    /// <summary>
    /// The bits of levelBonus are read by IsLevelBonusUnlocked and set by UnLockLevelBonus.
    /// </summary>
    public int levelBonus = 0;               //Till 18 Levels

    public int roboCareer = 0b000000_000010; // 12 bit Till 12 Robos
    public int careerRoboSelected = 0;
    public int careerRoboLevSelected = 0;

    public bool firstTimeGyroGuide = true;

    public int returnFromLevel = 0;

    public int offerNumber = 0;
}
