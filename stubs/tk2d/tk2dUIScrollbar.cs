// Stand-in for 2D Toolkit's tk2dUIScrollbar (own code, written from the game's calls): a scroll bar
// keeps its position Value, 0 to 1 (the player's `show` prints it).
using UnityEngine;

public class tk2dUIScrollbar : MonoBehaviour
{
	float value;

	public float Value
	{
		get { return value; }
		set { this.value = Mathf.Clamp01(value); }
	}
}
