/*
 * Toggles the linked scoreboard on and off with each click.
 */
using UnityEngine;

public class ScoreButton : MonoBehaviour
{
    public GameObject scoreBoard;

    public void OnClickScore()
    {
        scoreBoard.SetActive(!scoreBoard.activeSelf);
    }
}
