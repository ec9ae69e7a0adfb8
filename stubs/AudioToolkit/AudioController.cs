// Stand-in for Audio Toolkit's AudioController (own code, written from the game's calls). There is no
// sound device: it records what would play (names in order, the music, the category volumes) and
// returns no AudioObject, as the toolkit does when nothing can play.
using System.Collections.Generic;

public static class AudioController
{
	public static readonly List<string> Played = new List<string>();
	public static string Music;
	public static readonly Dictionary<string, float> CategoryVolumes = new Dictionary<string, float>();

	public static AudioObject Play(string audioID)
	{
		Played.Add(audioID);
		return null;
	}

	public static AudioObject PlayMusic(string audioID)
	{
		Music = audioID;
		return Play(audioID);
	}

	public static bool MusicPaused;

	public static void PauseMusic(float fadeOut) { MusicPaused = true; }

	public static void SetCategoryVolume(string name, float volume) { CategoryVolumes[name] = volume; }
}
