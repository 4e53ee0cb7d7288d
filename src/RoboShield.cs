/*
 * Holds one flag, shielded, for other scripts to set and read.
 */
using UnityEngine;

public class RoboShield : MonoBehaviour 
{
	public bool shielded;
}
