// A plain stand-in for the Unity engine's scene management: scenes are built by the host (EngineHost.RegisterScene).
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode { Single, Additive }

	public struct Scene
	{
		readonly int index;
		internal Scene(int buildIndex) { index = buildIndex; }
		public int buildIndex => index;
		public string name => Engine.sceneDefs.TryGetValue(index, out var d) ? d.name : "";
		public bool isLoaded => Engine.loaded.Contains(index);
		public bool IsValid() => isLoaded;
		public GameObject[] GetRootGameObjects() => Engine.Roots(index).ToArray();
		public override string ToString() => name;
	}

	public static class SceneManager
	{
		/// After a scene's objects got their Awake.
		public static event Action<Scene, LoadSceneMode> sceneLoaded
		{
			add => Engine.AddSceneLoaded(value);
			remove => Engine.RemoveSceneLoaded(value);
		}
		/// Takes effect at the start of the next frame.
		public static void LoadScene(int sceneBuildIndex, LoadSceneMode mode = LoadSceneMode.Single) => Engine.QueueLoad(sceneBuildIndex, mode);
		public static void LoadScene(string sceneName, LoadSceneMode mode = LoadSceneMode.Single)
		{
			foreach (var kv in Engine.sceneDefs) if (kv.Value.name == sceneName) { Engine.QueueLoad(kv.Key, mode); return; }
			EngineHost.Print("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings.");
		}
		/// Destroys the scene's objects at the start of the next frame; null when the scene is not loaded.
		public static AsyncOperation UnloadSceneAsync(int sceneBuildIndex) => Engine.QueueUnload(sceneBuildIndex);
		public static AsyncOperation UnloadSceneAsync(Scene scene) => Engine.QueueUnload(scene.buildIndex);
		public static Scene GetSceneByBuildIndex(int buildIndex) => new Scene(buildIndex);
		public static Scene GetActiveScene() => new Scene(Engine.activeScene);
		public static int sceneCount => Engine.loaded.Count;
	}
}
