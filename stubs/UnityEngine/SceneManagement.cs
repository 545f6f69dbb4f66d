// A plain stand-in for the Unity engine's scene management: scenes are built by the host (EngineHost.RegisterScene).
using System;

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode { Single, Additive }

	public struct Scene
	{
		readonly int index;
		internal Scene(int buildIndex) { index = buildIndex; }
		public int buildIndex => index;
		public bool isLoaded => Engine.loaded.Contains(index);
	}

	public static class SceneManager
	{
		/// After a scene's objects got their Awake.
		public static event Action<Scene, LoadSceneMode> sceneLoaded
		{
			add => Engine.sceneLoaded += value;
			remove => Engine.sceneLoaded -= value;
		}
		/// Takes effect at the start of the next frame.
		public static void LoadScene(int sceneBuildIndex, LoadSceneMode mode = LoadSceneMode.Single) => Engine.QueueLoad(sceneBuildIndex, mode);
		/// Destroys the scene's objects at the start of the next frame; null when the scene is not loaded.
		public static AsyncOperation UnloadSceneAsync(int sceneBuildIndex) => Engine.QueueUnload(sceneBuildIndex);
		public static Scene GetSceneByBuildIndex(int buildIndex) => new Scene(buildIndex);
	}
}
