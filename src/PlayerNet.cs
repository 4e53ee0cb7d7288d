/*
 * Tracks one networked player's health, death, respawn, score and match clock. Damage arrives
 * through RpcTakeDamage; when health reaches zero, Dead hides and disables the player, credits the
 * killer with a kill, adds a death, recalculates both players' points and starts Respawn, which
 * calls SetDefaults after three seconds to bring the player back at a start point. Setup is the
 * entry point for the local player: SetDefaults starts the three-second StartWait once, after
 * which Update counts the match down for the local player only and, when time runs out, shows the
 * scoreboard and saves the points once through CheckExitScreen.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;
using Prototype.NetworkLobby;

public class PlayerNet : NetworkBehaviour
{
    /// <summary>
    /// Kept in a SyncVar so every copy of this player agrees on whether incoming damage should be
    /// ignored.
    /// </summary>
    [SyncVar]
    private bool _isDead = false;
    public bool isDead
    {
        get { return _isDead; }
        protected set
        {

            _isDead = value;
        }
    }

    /// <summary>
    /// The hook runs on clients when the value changes, resizing the health slider and refilling
    /// health to the new maximum.
    /// </summary>
    [SerializeField]
    [SyncVar(hook = "SetMaxHealth")]
    private float maxHealth = 100f;

    /// <summary>
    /// The hook keeps the slider, bar colour and gyro fill in step with health on clients whenever
    /// the synced value changes.
    /// </summary>
    [SyncVar(hook = "SetHealthUI")]
    public float currentHealth = 100f;
    [SyncVar]
    public int kills;
    [SyncVar]
    public int deaths;
    [SyncVar]
    public int points;
    [SyncVar]
    public string playerName;

    [SerializeField]
    private GameObject[] gameobjsDisableOnDeath;
    [SerializeField] private Behaviour[] behavioursDisableOnDeath;

    public Slider slider;
    public Image fillImage;
    public Color zeroHealthColor = Color.red, fullHealthColor = Color.green;

    
    public Image gyroFillImage;

    [SerializeField] private Text timeText;

    /// <summary>
    /// Match length in seconds; only the local player's copy counts it down, so each client keeps
    /// its own clock.
    /// </summary>
    private float gameTimer = 300;

    // Indicates if the player's score was already set
    private bool playerScoreSet = false;

    // If the match is going on
    public bool isPlaying = false;
    // If the wait time are done
    public bool waitOver = false;

    void Start()
    {
        waitOver = false;
    }

    // Update is called once per frame
    void Update()
    {
        if (!isLocalPlayer)
            return;

        // waitOver becomes true only at the end of StartWait, so the clock stands still for the
        // first three seconds.
        if (!waitOver) return; // If the wait time isn't done, don't do anything

        // Match time
        if (gameTimer <= 0)
        {
            // If the gameTimer is 0, then the match is over
            // Check if the local player is supposed to save his score
            CheckExitScreen();

            // Tell the player the match is over
            isPlaying = false;
            
            // This branch runs again on every frame after the clock reaches zero; only the save
            // inside CheckExitScreen is guarded so that it happens once.
            if(isLocalPlayer)
                GetComponentInChildren<ScoreButton>().scoreBoard.SetActive(true);

            timeText.text = "Match Ended!";

            // Back to lobby = back to menu here

            LobbyTopPanel.instance.ToggleVisibilityOn();
        }
        else
        {
            // Just, continue the match, nothing deciding combat is taking part, so make the time go down
            gameTimer -= Time.deltaTime;

            // Tells the player how many seconds he has until the match ends
            timeText.text = "Time Left: " + gameTimer.ToString("f1") + "s";
        }
        

        // Debug key to damage the player
        if (Input.GetKeyDown(KeyCode.Space))
        {
            RpcTakeDamage(10, transform.name);
        }
    }

    // Allows a player to save his score and update his high scores
    void CheckExitScreen()
    {
        // Prevent score stats to be set multiple time (only one coll)
        if (playerScoreSet)
            return;

        if (isLocalPlayer)
        {
            // Adds this match's points to the saved total, and playerScoreSet then stops later
            // frames from adding them again; for example 3 kills and 2 deaths add 4.
            SaveManager.Instance.state.multiplayerPoints += points;
            SaveManager.Instance.UpdateStats();

            playerScoreSet = true;
        }
    }

    /// <summary>
    /// Called from PlayerSetupNet.Start on the local player; recalculating right after SetDefaults
    /// makes a fresh player show kills*2-deaths, which is 0 at the start.
    /// </summary>
    public void Setup()
    {
        SetDefaults();
        CalculatePoints();
    }

    [ClientRpc]
    public void RpcTakeDamage(float amount, string sourceID)
    {
        // A player who is already dead ignores further hits until SetDefaults clears the flag on
        // respawn, so one death credits only one kill.
        if (isDead == true)
            return;
        currentHealth -= amount;

        // Health can go below zero, e.g. 5 health hit for 10 leaves -5; any value at or under zero
        // counts as death.
        if (currentHealth <= 0)
        {
            Dead(sourceID);
        }
    }

    void SetMaxHealth(float maxHealth)
    {
        this.maxHealth = maxHealth;
        slider.maxValue = maxHealth;
        // Setting a new maximum also refills health, which in turn runs SetHealthUI through its
        // own hook on synced copies.
        currentHealth = maxHealth;
    }

    void SetHealthUI(float currentHealth)
    {
        slider.value = currentHealth;
        // The fraction of maximum health picks the colour: 50 of 100 gives a 0.5 blend, halfway
        // between the zero and full colours.
        fillImage.color = Color.Lerp(zeroHealthColor, fullHealthColor, currentHealth / maxHealth);

        gyroFillImage.fillAmount = currentHealth / maxHealth;
    }

    void Dead(string sourceID)
    {
        isDead = true;

        for (int i = 0; i < behavioursDisableOnDeath.Length; i++)
        {
            behavioursDisableOnDeath[i].enabled = false;
        }

        for (int i = 0; i < gameobjsDisableOnDeath.Length; i++) 
        {
            gameobjsDisableOnDeath[i].SetActive(false);
        }

        // Gravity and the collider are switched off so the hidden body neither falls nor gets hit
        // while dead.
        GetComponent<Rigidbody>().useGravity = false;
        GetComponent<Collider>().enabled = false;

        // Shows a pooled explosion at the spot where the player died.
        ObjectsPooler.instance.InstantiateAndDeactivatePooledObject("Explosion", transform.position, Quaternion.identity, 2f);

        // Switch cameras
        if(isLocalPlayer)
        GameManagerNet.instance.SetSceneCameraActive(true);

        // The killer is looked up by the id passed with the damage; if no registered player
        // matches, no kill is credited but the death still counts.
        PlayerNet sourcePlayer = GameManagerNet.instance.GetPlayer(sourceID);
        if (sourcePlayer != null)
        {
            GameManagerNet.instance.onPlayerKilledCallback.Invoke(playerName, sourcePlayer.playerName);
            sourcePlayer.kills++;
            sourcePlayer.CalculatePoints();
        }


        deaths++;
        CalculatePoints();

        // Let the player know he's dead
        if(isLocalPlayer)
        GetComponentInChildren<ScoreButton>().scoreBoard.SetActive(true);

        StartCoroutine(Respawn());
    }

    public void CalculatePoints()
    {
        // Example: 5 kills and 3 deaths give 5*2-3 = 7; points go negative when deaths outnumber
        // twice the kills.
        points = kills * 2 - deaths; // Win 2 points per kill, loose 1 point per death
    }

    IEnumerator Respawn()
    {
        yield return new WaitForSeconds(3f);

        // SetDefaults runs before the move, so the player is re-enabled and refilled with health,
        // then placed at a start point picked by the network manager.
        SetDefaults();
        Transform startPoint = NetworkManager.singleton.GetStartPosition();
        transform.position = startPoint.position;
        transform.rotation = startPoint.rotation;

        yield return new WaitForSeconds(0.1f);
    }

    // Something to wait a bit before starting the match when the game begin
    IEnumerator StartWait ()
    {
        timeText.text = "Waiting For Shooters!";
        yield return new WaitForSeconds(3f);
        // isPlaying and waitOver are set together once the wait ends, which lets Update start the
        // clock.
        isPlaying = true;
        waitOver = true;
    }

    public void SetDefaults()
    {
        if (isLocalPlayer)
        {
            // Switch cameras
            GameManagerNet.instance.SetSceneCameraActive(false);

            // Make sure the score is off
            GetComponentInChildren<ScoreButton>().scoreBoard.SetActive(false);



            // StartWait runs only before the first wait has finished; later calls from Respawn
            // skip the delay and resume play at once.
            if (!waitOver)
            {
                StartCoroutine(StartWait());
            }
            else
            {
                // Start game anyway
                isPlaying = true;
            }
        }

        // Maximum health is read from the NetworkShooter component each time defaults are
        // restored, and health is refilled to it.
        maxHealth = GetComponent<NetworkShooter>().health; 
        isDead = false;



        currentHealth = maxHealth;
        // Calling SetHealthUI directly refreshes this copy's bar without waiting for a synced
        // change.
        SetHealthUI(currentHealth);

        


        // Re-enables exactly the behaviours and objects that Dead switched off, using the same
        // arrays.
        for (int i = 0; i < behavioursDisableOnDeath.Length; i++)
        {
            behavioursDisableOnDeath[i].enabled = true;
        }
        for (int i = 0; i < gameobjsDisableOnDeath.Length; i++)
        {
            gameobjsDisableOnDeath[i].SetActive(true);
        }

        GetComponent<Rigidbody>().useGravity = true;
        GetComponent<Collider>().enabled = true;
    }
}
