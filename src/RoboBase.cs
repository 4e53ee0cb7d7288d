/*
 * While the player's robo is inside this trigger, it enables the plant button at a B base when the
 * player carries an unplanted bomb, and the defuse button at an A base when the AI has planted;
 * leaving the trigger disables both.
 */
using UnityEngine;
using UnityEngine.UI;

public class RoboBase : MonoBehaviour 
{
	public bool roboBaseA;
	public bool roboBaseB;
	
	void OnTriggerEnter(Collider other)
	{
		if(other.tag ==  "Player" )
		{
			RoboTriggerController roboTriggerControllerInstance = other.GetComponent<RoboTriggerController> ();

			if (roboTriggerControllerInstance.bombCollected && !roboTriggerControllerInstance.bombPlanted  && roboBaseB == true) 
				roboTriggerControllerInstance.bombPlantButton.interactable = true;	
			else roboTriggerControllerInstance.bombPlantButton.interactable = false;

			if (RoboGameManager.instance.aiBombPlanted && roboBaseA == true )
				roboTriggerControllerInstance.bombDefuseButton.interactable = BombDiffuseButton.instance.canDefuse = true;									
			else roboTriggerControllerInstance.bombDefuseButton.interactable = false;
		}
	}

	void OnTriggerExit(Collider other)
	{
		if(other.tag ==  "Player" ) 
		{
			RoboTriggerController roboTriggerControllerInstance = other.GetComponent<RoboTriggerController> ();
				
			roboTriggerControllerInstance.bombPlantButton.interactable = false;
			roboTriggerControllerInstance.bombDefuseButton.interactable = false;
		}
	}
}
