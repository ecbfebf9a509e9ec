// Stand-in for the Unity engine: GUI immediate-mode controls (each call is recorded with the object that made it; nothing is drawn), ScaleMode.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum ScaleMode
	{
		StretchToFill,
		ScaleAndCrop
	}

	public static class GUI
	{
		// Our own: one GUI call as it was given.
		public class Call
		{
			public string control;
			public Rect position;
			public string text;
			public Texture image;
			public ScaleMode scaleMode;
			// The object whose script made the call.
			public GameObject gameObject;
		}

		// Our own: the calls made in the current (or, between frames, the last) frame.
		public static List<Call> Calls
		{
			get
			{
				Fresh();
				return calls;
			}
		}

		static readonly List<Call> calls = new List<Call>();
		static int frame = -1;
		// Set by the frame loop while an object's per-frame calls (OnGUI among them) run.
		internal static GameObject drawer;

		public static void Box(Rect position, string text)
		{
			Record(new Call { control = "Box", position = position, text = text });
		}

		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode = ScaleMode.StretchToFill, bool alphaBlend = true, float imageAspect = 0f)
		{
			Record(new Call { control = "DrawTexture", position = position, image = image, scaleMode = scaleMode });
		}

		// Nothing is typed into it, so the text comes back as given.
		public static string TextArea(Rect position, string text)
		{
			Record(new Call { control = "TextArea", position = position, text = text });
			return text;
		}

		static void Record(Call call)
		{
			call.gameObject = drawer;
			Fresh();
			calls.Add(call);
		}

		static void Fresh()
		{
			if (frame != Time.frameCount)
			{
				calls.Clear();
				frame = Time.frameCount;
			}
		}

		// For Engine.Reset, which starts the frame count again.
		internal static void Reset()
		{
			calls.Clear();
			frame = -1;
		}
	}
}
