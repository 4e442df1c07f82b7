// Stand-in for UnityEngine.AudioSource: a plain stand-in written from its callers; it keeps its
// volume and whether it plays, nothing is heard.
namespace UnityEngine
{
	public class AudioSource : Behaviour
	{
		bool playing;

		public float volume { get; set; } = 1f;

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
