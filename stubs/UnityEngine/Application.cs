// Stand-in for the Unity engine: Application (scene loads through Engine, platform, OpenURL).
namespace UnityEngine
{
	public enum RuntimePlatform { WindowsPlayer = 2, WindowsEditor = 7, Android = 11, LinuxPlayer = 13 }

	public static class Application
	{
		public static RuntimePlatform platform { get; set; } = RuntimePlatform.LinuxPlayer;
		public static bool isEditor { get; set; }
		public static string loadedLevelName { get; internal set; } = "";

		// The load happens at the end of the current frame (see Engine).
		public static void LoadLevel(string name) { Engine.RequestLoad(name, -1); }
		public static void LoadLevel(int index) { Engine.RequestLoad(null, index); }
		public static AsyncOperation LoadLevelAsync(string levelName) { return Engine.RequestLoad(levelName, -1); }

		public static void OpenURL(string url) { Debug.Log("Application.OpenURL: " + url); }
	}
}
