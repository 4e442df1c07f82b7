// Stand-in for UnityEngine.ParticleSystem: a plain stand-in written from its callers; it keeps
// whether it plays, nothing is drawn.
namespace UnityEngine
{
	public class ParticleSystem : Component
	{
		bool playing;

		public bool isPlaying { get { return playing; } }

		public void Play()
		{
			playing = true;
		}

		public void Stop()
		{
			playing = false;
		}
	}
}
