// Stand-in for the Unity engine: AudioSource, AudioClip and AudioListener; nothing is heard, a source prints what it plays.
namespace UnityEngine
{
	/// <summary>A clip is only its name and length in seconds.</summary>
	public sealed class AudioClip : Object
	{
		public AudioClip() { name = ""; }

		public float length { get; set; }
	}

	/// <summary>
	/// Play starts its clip (nothing happens without one); it plays until Stop, or, unless it
	/// loops, until the clip's length (scaled by pitch) of game time has passed when the clip has a
	/// length. PlayOneShot sounds alongside and does not change isPlaying. Each sound started prints
	/// "sound: CLIP at volume V" (the source's volume under AudioListener.volume).
	/// </summary>
	public sealed class AudioSource : Behaviour
	{
		bool started;
		float startTime;

		public AudioSource() { }

		public AudioClip clip { get; set; }
		public bool loop { get; set; }
		public float pitch { get; set; } = 1f;
		public float volume { get; set; } = 1f;

		public bool isPlaying
		{
			get
			{
				if (!started || clip == null) return false;
				if (!loop && clip.length > 0f && pitch > 0f && (Time.time - startTime) * pitch >= clip.length) started = false;
				return started;
			}
		}

		public void Play()
		{
			if (clip == null) return;
			started = true;
			startTime = Time.time;
			Report(clip);
		}

		public void Stop() { started = false; }

		public void PlayOneShot(AudioClip clip) { if (clip != null) Report(clip); }

		void Report(AudioClip sound) { Debug.Log("sound: " + sound.name + " at volume " + (volume * AudioListener.volume).ToString("0.0#", System.Globalization.CultureInfo.InvariantCulture)); }
	}

	public static class AudioListener
	{
		/// <summary>Master volume, 0 to 1.</summary>
		public static float volume { get; set; } = 1f;
	}
}
