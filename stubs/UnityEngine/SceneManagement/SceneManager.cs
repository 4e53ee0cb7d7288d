// Stand-in for UnityEngine.SceneManagement (Unity can't run here): the active scene and LoadScene by build
// index. Loading destroys what is not DontDestroyOnLoad, makes the scene active, raises
// activeSceneChanged and then lets Host.SceneBuilder create the scene's objects. Called during a frame it
// happens at the end of that frame; called between frames it happens at once.
using System;

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		readonly int index;
		readonly string sceneName;

		internal Scene(int index, string name) { this.index = index; sceneName = name; }

		public int buildIndex { get { return index; } }
		public string name { get { return sceneName; } }
	}

	public static class SceneManager
	{
		internal static Scene active = new Scene(0, "Scene0");

		public static event Action<Scene, Scene> activeSceneChanged;

		public static Scene GetActiveScene() { return active; }

		public static void LoadScene(int sceneBuildIndex) { Host.LoadScene(sceneBuildIndex); }

		internal static void RaiseChanged(Scene old, Scene now)
		{
			try { if (activeSceneChanged != null) activeSceneChanged(old, now); }
			catch (Exception e) { Debug.LogException(e); }
		}

		internal static void Reset()
		{
			active = new Scene(0, "Scene0");
			activeSceneChanged = null;
		}
	}
}
