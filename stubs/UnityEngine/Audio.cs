// Stand-in for the engine's audio types (AudioSource, AudioClip). No sound is made: a source only
// holds its clip, volume and mute, and counts as playing from Play until Stop.
namespace UnityEngine
{
	public class AudioClip : Object
	{
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public bool mute;
		public bool isPlaying { get; private set; }

		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}
}
