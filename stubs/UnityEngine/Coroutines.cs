// Stand-in for the Unity engine: Coroutine and the things a coroutine can yield.
using System.Collections;

namespace UnityEngine
{
	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }

	public sealed class WaitForFixedUpdate : YieldInstruction { }

	// A running coroutine; yielding it waits until it ends.
	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal string methodName;
		internal Coroutine parent;  // set when started by yielding a bare IEnumerator
		internal object wait;
		internal double resumeAt;
		internal int stepFrame;
		internal bool done;
	}

	// Returned by Application.LoadLevelAsync; done once the scene has loaded.
	public class AsyncOperation : YieldInstruction
	{
		public bool isDone { get; internal set; }
	}
}
