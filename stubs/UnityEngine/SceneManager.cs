// Stand-in for the Unity engine's scenes: a load happens at the end of the frame and raises sceneLoaded.
using System.Linq;

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode
	{
		Single,
		Additive
	}

	public struct Scene
	{
		public string name { get; internal set; }
		public int buildIndex { get; internal set; }
	}

	public class AsyncOperation : YieldInstruction
	{
	}

	public static class SceneManager
	{
		static Scene active;

		/// <summary>Raised once the new scene is active: the host builds its objects here.</summary>
		public static event System.Action<Scene, LoadSceneMode> sceneLoaded;

		internal static void Reset()
		{
			active = new Scene { name = "", buildIndex = -1 };
			sceneLoaded = null;
		}

		public static Scene GetActiveScene()
		{
			return active;
		}

		public static void LoadScene(string sceneName)
		{
			UnityHost.pendingScene = sceneName;
		}

		public static void LoadScene(int sceneBuildIndex)
		{
			UnityHost.pendingScene = UnityHost.buildList[sceneBuildIndex];
		}

		public static AsyncOperation LoadSceneAsync(string sceneName)
		{
			LoadScene(sceneName);
			return new AsyncOperation();
		}

		public static AsyncOperation LoadSceneAsync(int sceneBuildIndex)
		{
			LoadScene(sceneBuildIndex);
			return new AsyncOperation();
		}

		internal static void Activate(string sceneName)
		{
			active = new Scene { name = sceneName, buildIndex = UnityHost.buildList.IndexOf(sceneName) };
			sceneLoaded?.Invoke(active, LoadSceneMode.Single);
		}
	}
}
