// Stand-in for the Unity engine's UnityEngine.SceneManagement (no engine here): a load takes effect at the end of
// the frame; every object not kept by DontDestroyOnLoad is destroyed and sceneLoaded lets the host build the scene.
using UnityEngine.Events;

namespace UnityEngine
{
	public class AsyncOperation : YieldInstruction
	{
		public bool isDone { get; internal set; }
	}
}

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode { Single }

	public struct Scene
	{
		public string name { get; internal set; }
	}

	public static class SceneManager
	{
		static string active = "", pending;
		static AsyncOperation operation;
		public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

		public static Scene GetActiveScene() => new Scene { name = active };
		public static void LoadScene(string sceneName) => pending = sceneName;
		public static AsyncOperation LoadSceneAsync(string sceneName)
		{
			LoadScene(sceneName);
			return operation = new AsyncOperation();
		}

		internal static void Reset()
		{
			active = "";
			pending = null;
			operation = null;
			sceneLoaded = null;
		}

		internal static void EndOfFrame()
		{
			if (pending == null) return;
			Engine.Unload();
			active = pending;
			pending = null;
			if (operation != null) operation.isDone = true;
			operation = null;
			sceneLoaded?.Invoke(GetActiveScene(), LoadSceneMode.Single);
		}
	}
}
