using System.Collections.Generic;
using UnityEngine;

// Sounds that the caller stops itself: each name plays on its own AudioSource.
public static class SoundSetting
{
	static Dictionary<string, AudioSource> sources = new Dictionary<string, AudioSource> ();

	public static AudioSource PlaySoundWithReturn (string soundName)
	{
		AudioSource source;
		// A source destroyed with its scene is made again.
		if (!sources.TryGetValue (soundName, out source) || source == null) {
			GameObject go = new GameObject ("Sound_" + soundName);
			source = go.AddComponent<AudioSource> ();
			sources [soundName] = source;
		}
		source.Play ();
		return source;
	}
}
