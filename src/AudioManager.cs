using UnityEngine;

/// <summary>
/// Plays the game's sound cues and holds the sound and music volumes.
/// </summary>
public class AudioManager : MonoBehaviour
{
	public static AudioManager Instance { get; private set; }

	/// <summary>
	/// Clips indexed by Sound.
	/// </summary>
	public AudioClip[] clips;
	public AudioSource soundSource;
	public AudioSource musicSource;

	/// <summary>
	/// Set while sound is paused with the game.
	/// </summary>
	public bool Pause { get; set; }

	void Awake()
	{
		Instance = this;
	}

	void Start()
	{
		// The saved music state (0 off, else on) is in force from the start, before the options' switch shows it.
		ChangeVolume(PrefNames.Music, PluginAgents.RemotePrefsAgent.GetFloat(PrefNames.Music.ToString(), 1f) == 0 ? 0f : 1f);
	}

	void OnDestroy()
	{
		if (Instance == this)
		{
			Instance = null;
		}
	}

	/// <summary>
	/// Sound sets the cues' volume, Music the music's.
	/// </summary>
	public void ChangeVolume(PrefNames pref, float volume)
	{
		if (pref == PrefNames.Sound && soundSource != null)
		{
			soundSource.volume = volume;
		}
		else if (pref == PrefNames.Music && musicSource != null)
		{
			musicSource.volume = volume;
		}
	}

	/// <summary>
	/// Silences everything at once.
	/// </summary>
	public void PauseImmediate()
	{
		AudioListener.volume = 0f;
	}

	public void Play(Sound sound)
	{
		int index = (int)sound;
		if (clips != null && index < clips.Length && clips[index] != null && soundSource != null)
		{
			soundSource.PlayOneShot(clips[index]);
		}
	}
}
