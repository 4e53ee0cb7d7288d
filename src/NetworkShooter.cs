/*
 * Holds the choices a player made in the lobby (name, colour, robot, fire rate, damage, health) on
 * the game player, synced to every client; NetworkLobbyHook fills it and the player's scripts read it.
 */
using UnityEngine;
using UnityEngine.Networking;

public class NetworkShooter : NetworkBehaviour
{
    [SyncVar]
    public string playerName;
    [SyncVar]
    public Color color;
    [SyncVar]
    public int roboSelectedIndex;
    [SyncVar]
    public float firerate;
    [SyncVar]
    public float damage;
    [SyncVar]
    public float health;
}
