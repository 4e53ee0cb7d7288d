/*
 * Prepares each player object as it spawns. Remote copies have their listed components turned off
 * and are moved onto the layer that shots can hit, while the local copy starts PlayerNet's setup and
 * sends the saved player name to the server. Every client registers the player under its network
 * id when it starts, and unregisters the player when the object is disabled.
 */
using UnityEngine;
using UnityEngine.Networking;

// Here the NetworkBehaviour component mest be written LAST (alphabetical order)
[RequireComponent(typeof(PlayerNet))] // Same, PlayerNet must be written FIRST
public class PlayerSetupNet : NetworkBehaviour
{
    [SerializeField]
    Behaviour[] componentsToDisable;
    [SerializeField]
    string remoteLayerName = "Shootable";

    private void Start()
    {
        if (!isLocalPlayer)
        {
            DisableComponents();
            AssignRemotePlayerLayer();
        }
        else
        {
            GetComponent<PlayerNet>().Setup();
            CmdSetPlayerName(transform.name, SaveManager.Instance.state.playerName);
        }
    }

    [Command]
    void CmdSetPlayerName (string playerId, string username)
    {
        PlayerNet player = GetComponent<PlayerNet>();
        // playerName is a SyncVar, so setting it here on the server passes the name to all
        // clients.
        player.playerName = username;
    }

    public override void OnStartClient()
    {
        base.OnStartClient();

        string _netId = GetComponent<NetworkIdentity>().netId.ToString();
        PlayerNet _player = GetComponent<PlayerNet>();

        GameManagerNet.instance.RegisterPlayer(_netId, _player);
    }

    void AssignRemotePlayerLayer()
    {
        gameObject.layer = LayerMask.NameToLayer(remoteLayerName); // If it's a remote player, it belongs to the "Shootable" layer
    }

    // When any player is created, call this function to disable components that shouldn't be applied (weapons, ui, controls...)
    void DisableComponents()
    {
        for (int i = 0; i < componentsToDisable.Length; i++)
        {
            componentsToDisable[i].enabled = false;
        }
    }

    // Disabled when disconnected
    private void OnDisable()
    {
        // Hands the view back to the scene camera when the local player's object goes away.
        if(isLocalPlayer)
            GameManagerNet.instance.SetSceneCameraActive(true);

        GameManagerNet.instance.UnRegisterPlayer(transform.name);
    }
}
