// Stand-in for the Unity engine: AndroidJNI, whose AttachCurrentThread has no Java VM to attach to here.
namespace UnityEngine
{
	public static class AndroidJNI
	{
		public static int AttachCurrentThread() { return 0; }
	}
}
