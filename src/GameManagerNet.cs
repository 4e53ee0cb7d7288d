/*
 * Keeps the players of the online match by the name their transform carries ("Player " + net id),
 * switches the scene camera and tells listeners when a player is killed.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameManagerNet : MonoBehaviour
{
    public static GameManagerNet instance;

    private const string PLAYER_ID_PREFIX = "Player ";

    [SerializeField]
    private GameObject sceneCamera;

    public delegate void OnPlayerKilledCallback(string player, string source);
    // Starts with an empty handler so it can be invoked when nothing listens
    public OnPlayerKilledCallback onPlayerKilledCallback = delegate { };

    private Dictionary<string, PlayerNet> players = new Dictionary<string, PlayerNet>();

    void Awake()
    {
        instance = this;
    }

    public void SetSceneCameraActive(bool isActive)
    {
        sceneCamera.SetActive(isActive);
    }

    public void RegisterPlayer(string netID, PlayerNet player)
    {
        string playerID = PLAYER_ID_PREFIX + netID;
        players[playerID] = player;
        player.transform.name = playerID;
    }

    public void UnRegisterPlayer(string playerID)
    {
        players.Remove(playerID);
    }

    public PlayerNet GetPlayer(string playerID)
    {
        PlayerNet player;
        players.TryGetValue(playerID, out player);
        return player;
    }

    public PlayerNet[] GetAllPlayers()
    {
        return new List<PlayerNet>(players.Values).ToArray();
    }
}
