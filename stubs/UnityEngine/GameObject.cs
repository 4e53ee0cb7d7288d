// Stand-in for UnityEngine.GameObject (Unity can't run here): a named, tagged, layered holder of components
// with a Transform, switched on and off by SetActive; created live and active in the active scene
// (or held as a prefab through Host.Prefab).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		Transform transformComponent;
		internal bool activeSelfFlag = true;
		internal bool prefabRoot;
		internal bool dontDestroyOnLoad;
		internal bool registered;    // known to the host (live or prefab)
		internal bool activeState;   // true while its behaviours have been told they are active

		/// <summary>
		/// A plain field that accepts any string, where Unity's tag setter throws for a tag that is
		/// not defined.
		/// </summary>
		public string tag = "Untagged";
		/// <summary>
		/// A plain field that keeps any int, where Unity's layer setter rejects values outside
		/// 0..31 with an error.
		/// </summary>
		public int layer;

		public GameObject() : this("New Game Object") { }

		public GameObject(string name) : this(name, false)
		{
			Host.Register(this);
			Host.RefreshActivation(this);
		}

		internal GameObject(string name, bool prefab)
		{
			this.name = name;
			prefabRoot = prefab;
			transformComponent = new Transform();
			Attach(transformComponent);
		}

		public Transform transform { get { return transformComponent; } }

		public bool activeSelf { get { return activeSelfFlag; } }

		public bool activeInHierarchy
		{
			get
			{
				for (Transform t = transformComponent; (object)t != null; t = t.parent)
					if (!t.gameObject.activeSelfFlag) return false;
				return true;
			}
		}

		// Not a prefab and not destroyed: it gets messages, is found and takes part in physics.
		internal bool IsLive { get { return registered && !destroyed && !transformComponent.root.gameObject.prefabRoot; } }

		public void SetActive(bool value)
		{
			if (activeSelfFlag == value) return;
			activeSelfFlag = value;
			Host.RefreshActivation(this);
		}

		/// <summary>
		/// An undefined tag simply gives false here, where Unity reports an error.
		/// </summary>
		public bool CompareTag(string tag) { return this.tag == tag; }

		internal void Attach(Component c)
		{
			c.owner = this;
			components.Add(c);
		}

		internal void ReplaceTransform(Type type)
		{
			Transform old = transformComponent;
			Transform t = (Transform)Activator.CreateInstance(type, true);
			t.owner = this;
			components[components.IndexOf(old)] = t;
			transformComponent = t;
			t.TakeOver(old);
			old.destroyed = true;
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type type)
		{
			if (typeof(Transform).IsAssignableFrom(type))
			{
				if (transformComponent.GetType() == typeof(Transform) && type != typeof(Transform)) { ReplaceTransform(type); return transformComponent; }
				return null;
			}
			foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (GetComponent(req.m_Type0) == null) AddComponent(req.m_Type0);
			Component c = (Component)Activator.CreateInstance(type, true);
			Attach(c);
			if (c is Behaviour b && activeState) Host.Wake(b);
			return c;
		}

		public T GetComponent<T>()
		{
			foreach (Component c in components) if (c is T found) return found;
			return default(T);
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in components) if (type.IsInstanceOfType(c)) return c;
			return null;
		}

		public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }

		public T GetComponentInChildren<T>(bool includeInactive)
		{
			List<T> list = new List<T>();
			Collect(list, includeInactive, true);
			return list.Count > 0 ? list[0] : default(T);
		}

		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }

		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			List<T> list = new List<T>();
			Collect(list, includeInactive, false);
			return list.ToArray();
		}

		bool Collect<T>(List<T> list, bool includeInactive, bool firstOnly)
		{
			if (!includeInactive && !activeInHierarchy) return false;
			foreach (Component c in components)
				if (c is T found) { list.Add(found); if (firstOnly) return true; }
			foreach (Transform child in transformComponent.children)
				if (child.gameObject.Collect(list, includeInactive, firstOnly) && firstOnly) return true;
			return list.Count > 0 && firstOnly;
		}

		public T GetComponentInParent<T>()
		{
			for (Transform t = transformComponent; (object)t != null; t = t.parent)
			{
				if (!t.gameObject.activeInHierarchy) continue;
				T found = t.gameObject.GetComponent<T>();
				if (found != null) return found;
			}
			return default(T);
		}
	}
}
