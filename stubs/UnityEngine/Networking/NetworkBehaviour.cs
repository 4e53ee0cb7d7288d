// Stand-in for the engine's networking components (UnityEngine.Networking NetworkBehaviour,
// NetworkIdentity, NetworkInstanceId, NetworkTransformChild). No server is rebuilt: one process
// plays host, a Command or ClientRpc is a plain call, and the host (or a test) marks the local
// player through isLocalPlayer.
namespace UnityEngine.Networking
{
	public struct NetworkInstanceId
	{
		readonly uint m_Value;

		public NetworkInstanceId(uint value)
		{
			m_Value = value;
		}

		public uint Value { get { return m_Value; } }

		public override string ToString()
		{
			return m_Value.ToString();
		}
	}

	public class NetworkIdentity : MonoBehaviour
	{
		static uint s_LastId;

		public NetworkInstanceId netId { get; private set; }
		public bool isLocalPlayer { get; set; }

		// Each networked object gets its own id as it comes alive, counting from 1.
		void Awake()
		{
			netId = new NetworkInstanceId(++s_LastId);
		}
	}

	public class NetworkBehaviour : MonoBehaviour
	{
		bool m_IsLocalPlayer;

		// Kept on the object's NetworkIdentity, so every networked script on one object agrees.
		public bool isLocalPlayer
		{
			get
			{
				NetworkIdentity identity = GetComponent<NetworkIdentity>();
				return identity != null ? identity.isLocalPlayer : m_IsLocalPlayer;
			}
			set
			{
				NetworkIdentity identity = GetComponent<NetworkIdentity>();
				if (identity != null)
					identity.isLocalPlayer = value;
				else
					m_IsLocalPlayer = value;
			}
		}

		public virtual void OnStartClient()
		{
		}

		public virtual bool OnSerialize(NetworkWriter writer, bool initialState)
		{
			return false;
		}

		public virtual void OnDeserialize(NetworkReader reader, bool initialState)
		{
		}

		// The object is spawned on this (host) client just before its first Start.
		internal override void HostBeforeStart()
		{
			base.HostBeforeStart();
			OnStartClient();
		}
	}

	public class NetworkTransformChild : NetworkBehaviour
	{
		public Transform target;
	}
}
