// Stand-in for Audio Toolkit's AudioController (own code, written from the game's calls). There is no
// sound device: it records the names of what would play, in order (music too), and returns no
// AudioObject, as the toolkit does when nothing can play.
using System.Collections.Generic;

public static class AudioController
{
	public static readonly List<string> Played = new List<string>();

	public static AudioObject Play(string audioID)
	{
		Played.Add(audioID);
		return null;
	}

	public static AudioObject PlayMusic(string audioID) { return Play(audioID); }

	// Nothing sounds, so pausing and volumes change nothing.
	public static void PauseMusic(float fadeOut) { }

	public static void SetCategoryVolume(string name, float volume) { }
}
