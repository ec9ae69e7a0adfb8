// Stand-in for 2D Toolkit's tk2dSpriteAnimator (own code, written from the game's calls): there are no
// clips to draw, so it keeps the name of the clip last played.
using UnityEngine;

public class tk2dSpriteAnimator : MonoBehaviour
{
	public string CurrentClip { get; private set; } = "";

	public void Play(string name) { CurrentClip = name; }
}
