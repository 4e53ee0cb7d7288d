/*
 * Holds setup and control for one spawned robot, either player or AI. SetupAI picks a random
 * colour and passes the waypoints to the RoboStateController, while SetupPlayerRobo uses the
 * preset playerRoboColor. Both tint every mesh, light and laser line and build a rich-text label
 * such as <color=#FF0000>PLAYER 1</color>. The player uses the gyro controller when the saved
 * robot index is above 5 or the scene's build index is 2, and RoboController otherwise.
 * EnableControl and DisableControl toggle that controller, the state controller and the robot
 * canvas. Reset moves the robot to its spawn point and toggles it off and on.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

[System.Serializable]
public class RoboManager
{
	[HideInInspector]public Transform spawnPoint;			

	[HideInInspector] public int playerRoboNumber;          
	[HideInInspector] public string playerColorText;       
	[HideInInspector] public GameObject roboInstance;     
	[HideInInspector] public int wins;
	[HideInInspector]public List<Transform> wayPointList;
	[HideInInspector] public Color playerRoboColor;
	Color[] roboColors = {
		new Color (1, 0, 0),
		new Color (.6f, .6f, .6f),
		new Color (0, 1, 1),
		new Color (0, 1, 0),
		new Color (1, 1, 0),
		new Color (1, 0.5f, 0),
		new Color (.5f, .25f, 1),
		new Color (1, 1, 1)};
	private RoboController movement;
	private RoboControllerGyro movementG;
	private GameObject roboCanvas;
	[HideInInspector]public RoboStateController stateController;

	// To setup AI
	public void SetupAI (List<Transform> wayPointList)
	{
        // Random.Range with int arguments excludes the upper bound, so any of the eight colours
        // can be chosen.
        playerRoboColor = roboColors[Random.Range(0, roboColors.Length)];
		stateController = roboInstance.GetComponent<RoboStateController> ();
		stateController.SetupAI(true, wayPointList);
		roboCanvas = roboInstance.GetComponentInChildren<Canvas> ().gameObject;
		playerColorText = "<color=#" + ColorUtility.ToHtmlStringRGB(playerRoboColor) + ">PLAYER " + playerRoboNumber + "</color>";
		MeshRenderer[] renderers = roboInstance.GetComponentsInChildren<MeshRenderer> ();

		for (int i = 0; i < renderers.Length; i++)
		{
			// Reading .material gives each renderer its own material instance, so tinting one
			// robot leaves others that share the material unchanged.
			renderers[i].material.color = playerRoboColor;
		}
		
		Light[] lights = roboInstance.GetComponentsInChildren<Light>();
		
		for (int i = 0; i < lights.Length; i++)
		{
			lights[i].color = playerRoboColor;
		}
		
		LineRenderer line = roboInstance.GetComponentInChildren<LineRenderer>();
		line.material.color = playerRoboColor;
		
	}

	// To setup player
	public void SetupPlayerRobo()
	{
		// roboInstance must be set before this call, and the controller chosen here must match the
		// same test repeated in EnableControl and DisableControl.
		if (SaveManager.Instance.state.roboSelectedIndex > 5 || SceneManager.GetActiveScene().buildIndex == 2)
		{
			movementG = roboInstance.GetComponent<RoboControllerGyro>();
		}
		else
		{
			movement = roboInstance.GetComponent<RoboController>();
		}

		roboCanvas = roboInstance.GetComponentInChildren<Canvas> ().gameObject;
		if (SaveManager.Instance.state.roboSelectedIndex > 5 || SceneManager.GetActiveScene().buildIndex == 2)
		{
			movementG.roboNumber = playerRoboNumber;
		}
		else
		{
			movement.roboNumber = playerRoboNumber;
		}
		
		playerColorText = "<color=#" + ColorUtility.ToHtmlStringRGB(playerRoboColor) + ">PLAYER " + playerRoboNumber + "</color>";
		MeshRenderer[] renderers = roboInstance.GetComponentsInChildren<MeshRenderer>();
		
		for (int i = 0; i < renderers.Length; i++)
		{
			renderers[i].material.color = playerRoboColor;
		}
		
		Light[] lights = roboInstance.GetComponentsInChildren<Light>();
		
		for (int i = 0; i < lights.Length; i++)
		{
			lights[i].color = playerRoboColor;
		}
		
		LineRenderer line = roboInstance.GetComponentInChildren<LineRenderer>();
		line.material.color = playerRoboColor;
	}

	// To disable player and AI controls.
	public void DisableControl ()
	{
		// The null checks cover AI robots, whose setup never assigns the movement fields, and the
		// player, whose setup never assigns stateController.
		if (SaveManager.Instance.state.roboSelectedIndex > 5 || SceneManager.GetActiveScene().buildIndex == 2)
		{
			if (movementG != null)
			{
				movementG.enabled = false;
			}
		}
		
		else
		{
			if (movement != null)
			{
				movement.enabled = false;
			}
		}
		
		if (stateController != null)
		{
			stateController.enabled = false;
		}
		
		// roboCanvas is assigned only by the two setup methods, so one of them must run first.
		roboCanvas.SetActive (false);
	}

	// To enable player and AI controls.
	public void EnableControl ()
	{
		if (SaveManager.Instance.state.roboSelectedIndex > 5 || SceneManager.GetActiveScene().buildIndex == 2)
		{
			if (movementG != null)
			{
				movementG.enabled = true;
			}
		}
		else
		{
			if (movement != null)
			{
				movement.enabled = true;
			}
		}
		
		if (stateController != null)
		{
			stateController.enabled = true;
		}
		
		roboCanvas.SetActive (true);
	}

	// To reset positions of player and AI.
	public void Reset ()
    {
        roboInstance.transform.position = spawnPoint.position;
        roboInstance.transform.rotation = spawnPoint.rotation;
        // Switching the object off and on reruns its OnEnable hooks; RoboHealth.OnEnable, for
        // example, restores full health and clears the dead flags.
        roboInstance.SetActive (false);
        roboInstance.SetActive (true);
    }
}
