using UnityEngine;

/// <summary>
/// Sound and music settings, kept in PlayerPrefs ("Sounds" and "Music", 1 or 0, on until turned
/// off), and the one music source playing now.
/// </summary>
public static class AudioController
{
	private static AudioSource music;

	public static bool IsSoundsEnabled()
	{
		return PlayerPrefs.GetInt("Sounds", 1) == 1;
	}

	public static bool IsMusicEnabled()
	{
		return PlayerPrefs.GetInt("Music", 1) == 1;
	}

	public static void EnableSounds(bool enable)
	{
		PlayerPrefs.SetInt("Sounds", enable ? 1 : 0);
	}

	/// <summary>
	/// Turning music off stops the music playing now; turning it on plays it again.
	/// </summary>
	public static void EnableMusic(bool enable)
	{
		PlayerPrefs.SetInt("Music", enable ? 1 : 0);
		if (music != null)
		{
			if (enable)
				music.Play();
			else
				music.Stop();
		}
	}

	public static void PlaySound(AudioClip clip)
	{
		PlaySound(clip, Vector3.zero);
	}

	public static void PlaySound(AudioClip clip, Vector3 position)
	{
		if (IsSoundsEnabled())
			AudioSource.PlayClipAtPoint(clip, position);
	}

	/// <summary>
	/// Stops the music that played before; the new one plays only while music is on.
	/// </summary>
	public static void PlayMusic(AudioSource source, AudioClip clip, bool loop)
	{
		if (music != null)
			music.Stop();
		music = source;
		music.clip = clip;
		music.loop = loop;
		if (IsMusicEnabled())
			music.Play();
	}

	public static void StopMusic(AudioSource source)
	{
		source.Stop();
		if (source == music)
			music = null;
	}
}
