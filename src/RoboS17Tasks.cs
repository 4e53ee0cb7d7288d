/*
 * Groups two Task fields per level for twelve levels, under inspector headers, and exposes them
 * through a static instance so other scripts can read them without a scene lookup.
 */
using UnityEngine;

public class RoboS17Tasks : MonoBehaviour 
{
	public static RoboS17Tasks instance;

    [Header("Level1")]
	public Task Level1Task1;
	public Task Level1Task2;

	[Header("Level2")]
	public Task Level2Task1;
	public Task Level2Task2;

	[Header("Level3")]
	public Task Level3Task1;
	public Task Level3Task2;

	[Header("Level4")]
	public Task Level4Task1;
	public Task Level4Task2;

	[Header("Level5")]
	public Task Level5Task1;
	public Task Level5Task2;

	[Header("Level6")]
	public Task Level6Task1;
	public Task Level6Task2;

	[Header("Level7")]
	public Task Level7Task1;
	public Task Level7Task2;

	[Header("Level8")]
	public Task Level8Task1;
	public Task Level8Task2;

	[Header("Level9")]
	public Task Level9Task1;
	public Task Level9Task2;

	[Header("Level10")]
	public Task Level10Task1;
	public Task Level10Task2;

	[Header("Level11")]
	public Task Level11Task1;
	public Task Level11Task2;

	[Header("Level12")]
	public Task Level12Task1;
	public Task Level12Task2;

    /// <summary>
    /// Assigned in Awake, before the Start of any object loaded with the scene; a later-waking copy
    /// replaces it.
    /// </summary>
    void Awake()
	{
		instance = this;
	}
}
