/*
 * Rebuilds the scoreboard each time it is shown: enabling it creates one row per registered player
 * with their current name, kills, deaths and points, and disabling it destroys every row, so the
 * figures stay fixed from the moment it opens.
 */
using UnityEngine;

public class Scoreboard : MonoBehaviour
{
    [SerializeField]
    GameObject playerScoreboardItem;
    [SerializeField]
    Transform playerScoreboardList;

    void OnEnable()
    {
        PlayerNet[] players = GameManagerNet.instance.GetAllPlayers();

        foreach (PlayerNet player in players)
        {
            GameObject itemGO = Instantiate(playerScoreboardItem, playerScoreboardList);
            PlayerScoreBoardItem item = itemGO.GetComponent<PlayerScoreBoardItem>();
            if (item != null)
            {
                item.Setup(player.playerName, player.kills, player.deaths, player.points);
            }
        }
    }

    void OnDisable()
    {
        foreach (Transform child in playerScoreboardList)
        {
            Destroy(child.gameObject);
        }
    }

}
