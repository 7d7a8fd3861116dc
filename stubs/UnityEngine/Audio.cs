// Stand-in for UnityEngine's audio (AudioSource, AudioClip, AudioListener): they hold their
// values and play nothing, so a source is never playing.
namespace UnityEngine
{
	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public bool loop;
		public bool isPlaying { get { return false; } }
		public void Play() { }
		public void Stop() { }
	}

	public class AudioListener : Behaviour { }
}
