/*
 * Shares the bomb state flags and the plant and defuse buttons through the static instance, which
 * is set to the copy that woke last.
 */
using UnityEngine;
using UnityEngine.UI;

public class RoboTriggerController : MonoBehaviour 
{
	public static RoboTriggerController instance;

	[HideInInspector]
	public bool bombCollected;
	[HideInInspector]
	public bool bombPlanted;
	[HideInInspector]
	public bool bombDefused;
	[HideInInspector]
	public bool GSbombDefused;

	public Button bombPlantButton;
	public Button bombDefuseButton;

	void Awake()
	{
		instance = this;
	}
}
