// Stand-in for the engine's UnityEngine.Networking attributes (SyncVar, Command, ClientRpc,
// Client). They only mark members: with one process playing host, a marked method is a plain call
// and a SyncVar a plain field
// whose hook NetworkBehaviour runs when the value changes.
using System;

namespace UnityEngine.Networking
{
	[AttributeUsage(AttributeTargets.Field)]
	public class SyncVarAttribute : Attribute
	{
		public string hook;
	}

	[AttributeUsage(AttributeTargets.Method)]
	public class CommandAttribute : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Method)]
	public class ClientRpcAttribute : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Method)]
	public class ClientAttribute : Attribute
	{
	}
}
