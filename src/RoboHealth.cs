/*
 * Tracks health for the player and AI robots, shows it on a slider whose fill colour blends from
 * zeroHealthColor to fullHealthColor, and handles death. OnEnable picks the starting health by
 * tag: saved health for Player, RoboGameManager's value for RoboAI, and 100 for RoboAIGS. It also
 * clears the dead flags, so re-enabling the object revives it. TakeDamage ignores hits on a
 * shielded player. When health first reaches zero, OnDeath updates kill counts, drops a carried
 * bomb for AI robots, spawns an explosion and deactivates the object.
 */
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.SceneManagement;

public class RoboHealth : MonoBehaviour
{
	public static RoboHealth instance;
	[HideInInspector] public float startHealth;              
	public Slider slider;                                   
	public Image fillImage;                               
	public Color fullHealthColor = Color.green;                
	public Color zeroHealthColor = Color.red;                   
	
	[HideInInspector] public float currentHealth;                   
	[HideInInspector] public bool dead;                           
	[HideInInspector] public bool playerDead;

	void Awake()
	{
		instance = this;
	}
    
    
	void OnEnable ()
	{
		if (transform.CompareTag("Player"))
		{
			startHealth = SaveManager.Instance.state.health;
			slider.maxValue = currentHealth;
			currentHealth = startHealth;
		}
		else if (transform.CompareTag("RoboAI"))
		{
            startHealth = RoboGameManager.instance.health;
            slider.maxValue = currentHealth;
            currentHealth = startHealth;
		}
		else if (transform.CompareTag("RoboAIGS"))
		{
            startHealth = 100;
            slider.maxValue = currentHealth;
            currentHealth = startHealth;
		}
		
        // set up the reset values
		slider.maxValue = currentHealth;
		currentHealth = startHealth;
		dead = false;
		playerDead = false;
        SetHealthUI();
	}


	/// <summary>
	/// The shield check applies only to the Player tag; AI robots take damage even if they carry a
	/// shielded RoboShield.
	/// </summary>
	public void TakeDamage (float amount)
	{
        RoboShield myShield = GetComponent<RoboShield>();
        if (transform.CompareTag("Player"))
        {

            if (myShield != null)
            {
                if (myShield.shielded)
                {
                    return;
                }
            }
                
        }
		currentHealth -= amount; 
		SetHealthUI ();
		// The dead flag keeps OnDeath from running again when health is already at or below zero.
		if (currentHealth <= 0f && !dead)
		{
			OnDeath ();
		}
	}


	public void SetHealthUI ()
	{
		slider.value = currentHealth;
	    // The blend uses the health fraction: at 75 of 100 the colour sits three quarters of the
	    // way from zeroHealthColor to fullHealthColor.
	    fillImage.color = Color.Lerp (zeroHealthColor, fullHealthColor, currentHealth / startHealth);
    }


	private void OnDeath ()
	{
		dead = true;

		if (transform.tag == "RoboAI" || transform.tag == "RoboAIGS")
		{
			TaskStatus();

			var stateController = GetComponent<RoboStateController>();
			if (stateController.bombCollected)
			{
				// The bomb is dropped 1.28 units below the robot's position.
				ObjectsPooler.instance.InstantiatePooledObject("Bomb", new Vector3(transform.position.x, transform.position.y - 1.28f, transform.position.z), Quaternion.identity);
			}

			// The carry and defuse flags are cleared on both the manager and the state controller,
			// so no bomb stays marked as held by the dead robot.
			RoboGameManager.instance.aiBombCollected = false;
			stateController.bombDefusing = false;
			stateController.bombCollected = false;
		}
		else if (transform.tag == "Player")
		{
			playerDead = true;
		}
		ObjectsPooler.instance.InstantiateAndDeactivatePooledObject("Explosion", transform.position, Quaternion.identity, 1);
		gameObject.SetActive (false);
	}

	private void TaskStatus()
	{
		// Build indices 1 and 2 count kills in GSTaskManager; every other scene uses
		// LevelTaskManager, which also keeps a running total.
		int levelIndex = SceneManager.GetActiveScene().buildIndex;

		if (levelIndex == 1 || levelIndex == 2)
		{
			GSTaskManager.instance.robosKilled++;
		}
		else
		{
			LevelTaskManager.instance.robosKilled++;
			LevelTaskManager.instance.totalRobosKilled++;
		}
	}
}
