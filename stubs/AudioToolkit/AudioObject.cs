// Stand-in for Audio Toolkit's AudioObject (own code, written from the game's calls): the component of
// a playing sound. The stand-in's AudioController plays nothing, so none is ever made.
using UnityEngine;

public class AudioObject : MonoBehaviour
{
	/// The pitch factor that shifts a sound by the given number of semitones.
	public static float TransformPitch(float semitones) { return Mathf.Pow(2f, semitones / 12f); }
}
