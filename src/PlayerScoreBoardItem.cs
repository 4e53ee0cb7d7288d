/*
 * Fills one scoreboard row: Setup writes a player's name and their kills, deaths and points as
 * text into the four linked labels.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;

public class PlayerScoreBoardItem : MonoBehaviour
{
    [SerializeField]
    Text usernameText;
    [SerializeField]
    Text killsText;
    [SerializeField]
    Text deathsText;
    [SerializeField]
    Text pointsText;

    public void Setup (string username, int kills, int deaths, int points)
    {
        usernameText.text = username;
        killsText.text = kills.ToString();
        deathsText.text = deaths.ToString();
        pointsText.text = points.ToString();
    }
}
