// Stand-in for UnityEngine.Behaviour, MonoBehaviour and ScriptableObject (Unity can't run here): components
// that can be switched on and off and receive the engine's messages (Awake, OnEnable, Start, Update, ...),
// MonoBehaviour's coroutines, and ScriptableObject.CreateInstance.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Behaviour : Component
	{
		internal bool enabledFlag = true;
		internal bool awoken, started, enableSent;

		public bool enabled
		{
			get { return enabledFlag; }
			set
			{
				if (enabledFlag == value) return;
				enabledFlag = value;
				Host.EnabledChanged(this);
			}
		}

		public bool isActiveAndEnabled { get { return enableSent; } }

		// Host hooks for stand-in components: once just before Start, and each frame before Update.
		internal virtual void HostBeforeStart() { }
		internal virtual void HostUpdate() { }
	}

	public class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (routine == null) throw new NullReferenceException("routine is null");
			if (!gameObject.activeInHierarchy || !gameObject.IsLive)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
				return null;
			}
			return Host.StartRoutine(this, routine);
		}

		public void StopCoroutine(Coroutine routine)
		{
			if (routine != null && routine.owner == this) routine.Stop();
		}

		public void StopAllCoroutines() { Host.StopRoutines(this); }
	}

	public class ScriptableObject : Object
	{
		public static T CreateInstance<T>() where T : ScriptableObject { return (T)CreateInstance(typeof(T)); }

		public static ScriptableObject CreateInstance(Type type)
		{
			ScriptableObject so = (ScriptableObject)Activator.CreateInstance(type, true);
			Host.Send(so, "Awake");
			Host.Send(so, "OnEnable");
			return so;
		}
	}
}
