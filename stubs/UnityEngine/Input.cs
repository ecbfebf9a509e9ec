// Stand-in for the Unity engine: Input, whose keys, mouse, axes and touches are set by the caller (Down/Up show in the first frame after the change).
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Only a few of Unity's key codes, with the same numbers as Unity's.
	/// </summary>
	public enum KeyCode
	{
		Escape = 27, Space = 32, A = 97, D = 100, P = 112,
		UpArrow = 273, DownArrow, RightArrow, LeftArrow
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public Vector2 deltaPosition { get; set; }
		public TouchPhase phase { get; set; }
		public int tapCount { get; set; }
	}

	public static class Input
	{
		// Held buttons, and the frame in which each press or release shows.
		class Buttons
		{
			readonly HashSet<int> held = new HashSet<int>();
			readonly Dictionary<int, int> downFrame = new Dictionary<int, int>(), upFrame = new Dictionary<int, int>();

			public void Set(int b, bool down)
			{
				if (down == held.Contains(b)) return;
				if (down) held.Add(b); else held.Remove(b);
				(down ? downFrame : upFrame)[b] = Time.frameCount + 1;
			}

			public bool Held(int b) { return held.Contains(b); }
			public bool Down(int b) { int f; return downFrame.TryGetValue(b, out f) && f == Time.frameCount; }
			public bool Up(int b) { int f; return upFrame.TryGetValue(b, out f) && f == Time.frameCount; }

			public void Clear()
			{
				held.Clear();
				downFrame.Clear();
				upFrame.Clear();
			}
		}

		static readonly Buttons keys = new Buttons(), mouse = new Buttons();
		static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		static Touch[] current = new Touch[0];

		public static bool multiTouchEnabled { get; set; } = true;
		public static Vector3 mousePosition { get; set; }

		public static void SetKey(KeyCode key, bool down) { keys.Set((int)key, down); }
		public static bool GetKey(KeyCode key) { return keys.Held((int)key); }
		public static bool GetKeyDown(KeyCode key) { return keys.Down((int)key); }
		public static bool GetKeyUp(KeyCode key) { return keys.Up((int)key); }

		public static void SetMouseButton(int button, bool down) { mouse.Set(button, down); }
		public static bool GetMouseButton(int button) { return mouse.Held(button); }
		public static bool GetMouseButtonDown(int button) { return mouse.Down(button); }
		public static bool GetMouseButtonUp(int button) { return mouse.Up(button); }

		public static void SetAxis(string axisName, float value) { axes[axisName] = value; }
		/// <summary>
		/// An axis that was never set gives 0 here, while Unity throws an ArgumentException for an
		/// axis that is not set up.
		/// </summary>
		public static float GetAxis(string axisName) { float v; return axes.TryGetValue(axisName, out v) ? v : 0f; }
		/// <summary>
		/// The same value as GetAxis; in Unity, GetAxisRaw skips GetAxis's smoothing.
		/// </summary>
		public static float GetAxisRaw(string axisName) { return GetAxis(axisName); }

		// The touches stay as given until the next SetTouches.
		public static void SetTouches(params Touch[] touches) { current = (Touch[])touches.Clone(); }
		public static int touchCount { get { return current.Length; } }
		public static Touch GetTouch(int index) { return current[index]; }

		internal static void Clear()
		{
			keys.Clear();
			mouse.Clear();
			axes.Clear();
			current = new Touch[0];
			mousePosition = Vector3.zero;
		}
	}
}
