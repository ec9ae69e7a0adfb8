// Stand-in for 2D Toolkit's tk2dSpriteAnimator (own code, written from the game's calls): there are no
// clips to draw, so playing one changes nothing.
using UnityEngine;

public class tk2dSpriteAnimator : MonoBehaviour
{
	public void Play(string name) { }
}
