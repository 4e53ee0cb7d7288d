// Stand-in for the network lobby asset (Prototype.NetworkLobby LobbyHook, LobbyPlayer,
// LobbyTopPanel): the lobby's player record, the hook it calls as the game scene loads for each
// player, and its top panel.
using UnityEngine;
using UnityEngine.Networking;

namespace Prototype.NetworkLobby
{
	public class LobbyHook : MonoBehaviour
	{
		public virtual void OnLobbyServerSceneLoadedForPlayer(NetworkManager manager, GameObject lobbyPlayer, GameObject gamePlayer)
		{
		}
	}

	public class LobbyPlayer : NetworkBehaviour
	{
		public string playerName = "";
		public Color playerColor = Color.white;
		public int roboIndex;
		public float firerate;
		public float damage;
		public float health;
	}

	public class LobbyTopPanel : MonoBehaviour
	{
		public static LobbyTopPanel instance;

		void Awake()
		{
			instance = this;
		}

		// Shows the panel (back to the lobby's top bar).
		public void ToggleVisibilityOn()
		{
			gameObject.SetActive(true);
		}
	}
}
