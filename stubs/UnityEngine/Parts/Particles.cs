// Stand-in for the Unity engine: ParticleEmitter and ParticleSystem (they hold whether they emit or play; nothing is drawn).
namespace UnityEngine
{
	public class ParticleEmitter : Component
	{
		public bool emit = true;
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }

		// Like the engine, these act on the child systems too.
		public void Play()
		{
			foreach (ParticleSystem p in GetComponentsInChildren<ParticleSystem>())
				p.isPlaying = true;
		}

		public void Stop()
		{
			foreach (ParticleSystem p in GetComponentsInChildren<ParticleSystem>())
				p.isPlaying = false;
		}
	}
}
