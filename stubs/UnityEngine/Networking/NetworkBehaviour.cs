// Stand-in for the engine's networking components (UnityEngine.Networking NetworkBehaviour,
// NetworkIdentity, NetworkInstanceId, NetworkTransformChild). No server is rebuilt: one process
// plays host, a Command or ClientRpc is a plain call, and the host (or a test) marks the local
// player through isLocalPlayer. A SyncVar's hook runs when the host sees its value change.
using System;
using System.Collections.Generic;
using System.Reflection;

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

		Dictionary<FieldInfo, object> m_SyncedValues;

		// The object is spawned on this (host) client just before its first Start.
		internal override void HostBeforeStart()
		{
			base.HostBeforeStart();
			m_SyncedValues = new Dictionary<FieldInfo, object>();
			foreach (FieldInfo field in HookedSyncVars())
				m_SyncedValues[field] = field.GetValue(this);
			OnStartClient();
		}

		// Each frame the host's client receives the SyncVars that changed: a SyncVar with a hook runs
		// its hook with the new value, as a client does when the value reaches it.
		internal override void HostUpdate()
		{
			base.HostUpdate();
			if (m_SyncedValues == null)
				return;
			foreach (FieldInfo field in HookedSyncVars())
			{
				object value = field.GetValue(this);
				if (Equals(m_SyncedValues[field], value))
					continue;
				m_SyncedValues[field] = value;
				string hook = ((SyncVarAttribute)field.GetCustomAttribute(typeof(SyncVarAttribute))).hook;
				field.DeclaringType.GetMethod(hook, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Invoke(this, new[] { value });
			}
		}

		IEnumerable<FieldInfo> HookedSyncVars()
		{
			for (Type type = GetType(); type != typeof(NetworkBehaviour); type = type.BaseType)
				foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					SyncVarAttribute sync = (SyncVarAttribute)field.GetCustomAttribute(typeof(SyncVarAttribute));
					if (sync != null && !string.IsNullOrEmpty(sync.hook))
						yield return field;
				}
		}
	}

	public class NetworkTransformChild : NetworkBehaviour
	{
		public Transform target;
	}
}
