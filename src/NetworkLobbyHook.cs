/*
 * Copies each lobby player's chosen settings onto the matching game player's NetworkShooter, so
 * both objects handed over for one player end up paired.
 */
using UnityEngine;
using UnityEngine.Networking;
using Prototype.NetworkLobby;

// Listens to when the game scene loads and sends the appropriate values to the scripts on the players
public class NetworkLobbyHook : LobbyHook {
    /// <summary>
    /// Both objects belong to the same player: lobbyPlayer supplies the values and gamePlayer
    /// receives them, so swapping the two arguments would look for each component on the wrong
    /// object.
    /// </summary>
    public override void OnLobbyServerSceneLoadedForPlayer(NetworkManager manager, GameObject lobbyPlayer, GameObject gamePlayer)
    {
        // Cache useful references
        var lobby = lobbyPlayer.GetComponent<LobbyPlayer>();
        var networkShooter = gamePlayer.GetComponent<NetworkShooter>();

        // Send data from LobbyPlayer to NetworkShooter
        networkShooter.playerName = lobby.playerName;
        networkShooter.color = lobby.playerColor;
        networkShooter.roboSelectedIndex = lobby.roboIndex;
        networkShooter.firerate = lobby.firerate;
        networkShooter.damage = lobby.damage;
        networkShooter.health = lobby.health;
    }
}
