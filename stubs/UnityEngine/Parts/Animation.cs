// Stand-in for the Unity engine: Animation and AnimationClip (records which clip plays; nothing moves).
namespace UnityEngine
{
	public class AnimationClip : Object
	{
	}

	public class Animation : Behaviour
	{
		public AnimationClip clip;
		string playing;

		public bool Play()
		{
			return clip != null && Play(clip.name);
		}

		public bool Play(string animation)
		{
			playing = animation;
			return true;
		}

		public void Stop()
		{
			playing = null;
		}
	}
}
