// Stand-in for the Unity engine: Debug, writing one line per message to standard output.
using System;

namespace UnityEngine
{
	public static class Debug
	{
		static string Text(object message) { return message == null ? "Null" : message.ToString(); }

		public static void Log(object message) { Console.WriteLine(Text(message)); }
		public static void LogWarning(object message) { Console.WriteLine("Warning: " + Text(message)); }
		public static void LogError(object message) { Console.WriteLine("Error: " + Text(message)); }

		// Nothing is rendered, so there is no scene view to draw the ray in.
		public static void DrawRay(Vector3 start, Vector3 dir) { }
	}
}
