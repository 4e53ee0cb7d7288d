// Stand-in for the Unity player loop (Unity can't run here): not a Unity API but the host's driver that
// tests and the example call. It holds the live objects and prefabs, runs frames (time, pending Starts,
// fixed steps with triggers, pending Starts again, Update, coroutines, LateUpdate, end-of-frame destroys
// and scene loads), and sets the devices (keys, axes) the game reads. As in Unity, an exception thrown by
// a message or coroutine is logged (to stderr) and the frame goes on. Reset sends OnDisable/OnDestroy to
// what is live, destroys everything and drops the activeSceneChanged listeners.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public static class Host
	{
		public static string[] SceneNames;
		public static Action<int> SceneBuilder;
		public static bool QuitCalled;

		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<KeyValuePair<Object, double>> destroyQueue = new List<KeyValuePair<Object, double>>();
		static readonly List<Coroutine> routines = new List<Coroutine>();
		static readonly Dictionary<string, MethodInfo[]> messageCache = new Dictionary<string, MethodInfo[]>();
		static bool inFrame;
		static int pendingScene = -1;

		public static string PrefsFolder
		{
			get { return PlayerPrefs.folder; }
			set { PlayerPrefs.Load(value); }
		}

		public static void Reset()
		{
			List<GameObject> all = new List<GameObject>(objects);
			foreach (GameObject go in all)
				if (go.activeState)
					foreach (Behaviour b in Behaviours(go))
						if (b.enableSent) { b.enableSent = false; Send(b, "OnDisable"); }
			foreach (GameObject go in all)
				if (go.IsLive)
					foreach (Behaviour b in Behaviours(go))
						if (b.awoken) Send(b, "OnDestroy");
			all.AddRange(objects);
			foreach (GameObject go in all)
			{
				go.destroyed = true;
				foreach (Component c in go.components) c.destroyed = true;
			}
			objects.Clear();
			destroyQueue.Clear();
			routines.Clear();
			pendingScene = -1;
			inFrame = false;
			Time.Reset();
			Input.Reset();
			Physics.Reset();
			SceneManager.Reset();
			SceneNames = null;
			SceneBuilder = null;
			QuitCalled = false;
			// Fixed defaults of this host, not read from any device: a real player reports its own
			// screen size and gyroscope support.
			Screen.width = 1920;
			Screen.height = 1080;
			Screen.sleepTimeout = SleepTimeout.SystemSetting;
			SystemInfo.supportsGyroscope = true;
		}

		public static void Frame(float deltaTime = 1f / 60f)
		{
			inFrame = true;
			try
			{
				Time.frames++;
				Input.BeginFrame();
				// There is no cap like Unity's Time.maximumDeltaTime, so a long frame is taken
				// whole and the loop below runs every fixed step it covers.
				Time.delta = deltaTime * Time.timeScale;
				Time.now += Time.delta;
				RunStarts();
				while (Time.fixedNow + Time.fixedDeltaTime <= Time.now + 1e-7 && Time.fixedDeltaTime > 0f)
				{
					Time.fixedNow += Time.fixedDeltaTime;
					Time.inFixed = true;
					try
					{
						foreach (Behaviour b in Running()) Send(b, "FixedUpdate");
						Physics.Step();
					}
					finally { Time.inFixed = false; }
					RunStarts();
				}
				foreach (Behaviour b in Running())
				{
					if (!b.enableSent) continue;
					try { b.HostUpdate(); } catch (Exception e) { Debug.LogException(e); }
					Send(b, "Update");
				}
				foreach (Coroutine c in new List<Coroutine>(routines))
					if (c.Ready) c.Step();
				routines.RemoveAll(c => c.done);
				foreach (Behaviour b in Running()) Send(b, "LateUpdate");
				for (int i = 0; i < destroyQueue.Count; i++)
				{
					if (destroyQueue[i].Value > Time.now) continue;
					Object o = destroyQueue[i].Key;
					destroyQueue.RemoveAt(i--);
					DestroyNow(o);
				}
			}
			finally
			{
				inFrame = false;
				Input.EndFrame();
			}
			if (pendingScene >= 0)
			{
				int index = pendingScene;
				pendingScene = -1;
				LoadScene(index);
			}
		}

		public static void Run(float seconds, float deltaTime = 1f / 60f)
		{
			for (double elapsed = 0; elapsed < seconds - 1e-6; elapsed += deltaTime) Frame(deltaTime);
		}

		public static GameObject Prefab(string name)
		{
			GameObject go = new GameObject(name, true);
			Register(go);
			return go;
		}

		public static void SetScene(int buildIndex, string name = null)
		{
			SceneManager.active = new Scene(buildIndex, name ?? SceneName(buildIndex));
		}

		public static void PressKey(KeyCode key) { Input.Press(key); }

		public static void SetAxis(string axis, float value) { Input.SetAxisValue(axis, value); }

		internal static string SceneName(int index)
		{
			return SceneNames != null && index >= 0 && index < SceneNames.Length && SceneNames[index] != null ? SceneNames[index] : "Scene" + index;
		}

		// ---- objects and their lifecycle ----

		internal static void Register(GameObject go)
		{
			if (!go.registered) { go.registered = true; objects.Add(go); }
			foreach (Transform child in go.transform.children) Register(child.gameObject);
		}

		static List<Behaviour> Behaviours(GameObject go)
		{
			List<Behaviour> list = new List<Behaviour>();
			foreach (Component c in go.components) if (c is Behaviour b) list.Add(b);
			return list;
		}

		// Behaviours on active live objects that are enabled and started, in creation order.
		static List<Behaviour> Running()
		{
			List<Behaviour> list = new List<Behaviour>();
			foreach (GameObject go in objects)
				if (go.activeState)
					foreach (Component c in go.components)
						if (c is Behaviour b && b.enableSent && b.started) list.Add(b);
			return list;
		}

		static void RunStarts()
		{
			for (bool any = true; any;)
			{
				any = false;
				foreach (GameObject go in new List<GameObject>(objects))
				{
					if (!go.activeState) continue;
					foreach (Behaviour b in Behaviours(go))
					{
						if (!b.enableSent || b.started || b.destroyed) continue;
						b.started = true;
						any = true;
						try { b.HostBeforeStart(); } catch (Exception e) { Debug.LogException(e); }
						Send(b, "Start");
					}
				}
			}
		}

		// Brings the messages of go and its children in line with whether each is live and active.
		internal static void RefreshActivation(GameObject go)
		{
			if (!go.registered || go.destroyed) return;
			bool active = go.IsLive && go.activeInHierarchy;
			if (active && !go.activeState)
			{
				go.activeState = true;
				foreach (Behaviour b in Behaviours(go))
				{
					if (!go.activeState) break;
					Wake(b);
				}
			}
			else if (!active && go.activeState)
			{
				go.activeState = false;
				foreach (Behaviour b in Behaviours(go))
				{
					if (b is MonoBehaviour m) StopRoutines(m);
					if (b.enableSent) { b.enableSent = false; Send(b, "OnDisable"); }
				}
			}
			foreach (Transform child in new List<Transform>(go.transform.children)) RefreshActivation(child.gameObject);
		}

		internal static void Wake(Behaviour b)
		{
			if (b.destroyed) return;
			if (!b.awoken) { b.awoken = true; Send(b, "Awake"); }
			if (b.enabled && !b.enableSent && !b.destroyed && b.gameObject.activeState) { b.enableSent = true; Send(b, "OnEnable"); }
		}

		internal static void EnabledChanged(Behaviour b)
		{
			if ((object)b.gameObject == null || !b.gameObject.activeState || !b.awoken || b.destroyed) return;
			if (b.enabled && !b.enableSent) { b.enableSent = true; Send(b, "OnEnable"); }
			else if (!b.enabled && b.enableSent) { b.enableSent = false; Send(b, "OnDisable"); }
		}

		internal static IEnumerable<Object> FindLive(Type type)
		{
			foreach (GameObject go in new List<GameObject>(objects))
			{
				if (!go.activeState) continue;
				if (type.IsInstanceOfType(go)) yield return go;
				foreach (Component c in go.components.ToArray()) if (type.IsInstanceOfType(c)) yield return c;
			}
		}

		internal static void QueueDestroy(Object obj, float t)
		{
			destroyQueue.Add(new KeyValuePair<Object, double>(obj, Time.now + t));
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj.destroyed) return;
			if (obj is GameObject go)
			{
				DestroyTree(go);
				go.transform.SetParentRaw(null);
			}
			else if (obj is Component c)
			{
				if (c is Transform) { Debug.LogError("Destroying the Transform of a GameObject is not allowed."); return; }
				if (c is Behaviour b) EndBehaviour(b);
				c.destroyed = true;
				c.gameObject.components.Remove(c);
			}
			else obj.destroyed = true;
		}

		static void DestroyTree(GameObject go)
		{
			foreach (Behaviour b in Behaviours(go)) EndBehaviour(b);
			foreach (Transform child in new List<Transform>(go.transform.children)) DestroyTree(child.gameObject);
			go.activeState = false;
			go.destroyed = true;
			foreach (Component c in go.components) c.destroyed = true;
			objects.Remove(go);
		}

		static void EndBehaviour(Behaviour b)
		{
			if (b is MonoBehaviour m) StopRoutines(m);
			if (b.enableSent) { b.enableSent = false; Send(b, "OnDisable"); }
			if (b.awoken && !b.destroyed) Send(b, "OnDestroy");
		}

		// ---- coroutines ----

		internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine c = new Coroutine(owner, routine);
			routines.Add(c);
			c.Step();
			return c;
		}

		internal static void ResumeWaiters(Coroutine finished)
		{
			foreach (Coroutine c in routines.ToArray()) if (c.waitFor == finished && c.Ready) c.Step();
		}

		internal static void StopRoutines(MonoBehaviour owner)
		{
			foreach (Coroutine c in routines) if (c.owner == (object)owner) c.Stop();
		}

		// ---- scenes ----

		internal static void LoadScene(int index)
		{
			// Called outside Frame, the scene is swapped at once, whereas Unity never completes
			// LoadScene within the call and finishes it in the next frame.
			if (inFrame) { pendingScene = index; return; }
			List<GameObject> doomed = new List<GameObject>();
			foreach (GameObject go in objects)
				if ((object)go.transform.parent == null && !go.prefabRoot && !go.dontDestroyOnLoad) doomed.Add(go);
			foreach (GameObject go in doomed) DestroyNow(go);
			Scene old = SceneManager.active;
			SceneManager.active = new Scene(index, SceneName(index));
			SceneManager.RaiseChanged(old, SceneManager.active);
			if (SceneBuilder != null) SceneBuilder(index);
		}

		// ---- messages, found by name (private too, base types too), cached per type ----

		internal static void Send(object target, string message, object arg = null)
		{
			MethodInfo[] methods = Find(target.GetType(), message);
			if (methods.Length == 0) return;
			MethodInfo method = null;
			foreach (MethodInfo m in methods)
			{
				ParameterInfo[] ps = m.GetParameters();
				if (ps.Length == 1 && arg != null && ps[0].ParameterType.IsInstanceOfType(arg)) { method = m; break; }
				if (ps.Length == 0 && method == null) method = m;
			}
			if (method == null) return;
			object result;
			try { result = method.Invoke(target, method.GetParameters().Length == 1 ? new[] { arg } : null); }
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); return; }
			if (result is IEnumerator routine && target is MonoBehaviour mb) mb.StartCoroutine(routine);
		}

		static MethodInfo[] Find(Type type, string message)
		{
			string key = type.AssemblyQualifiedName + ":" + message;
			MethodInfo[] found;
			if (messageCache.TryGetValue(key, out found)) return found;
			List<MethodInfo> list = new List<MethodInfo>();
			for (Type t = type; t != null && list.Count == 0; t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == message && m.GetParameters().Length <= 1 && !m.IsGenericMethodDefinition && !m.IsAbstract) list.Add(m);
			found = list.ToArray();
			messageCache[key] = found;
			return found;
		}
	}
}
