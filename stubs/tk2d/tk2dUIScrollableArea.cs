// Stand-in for 2D Toolkit's tk2dUIScrollableArea (own code, written from the game's calls): a scroll
// area keeps its content length and its scroll position Value, 0 (start) to 1 (end).
using UnityEngine;

public class tk2dUIScrollableArea : MonoBehaviour
{
	float value;

	public float ContentLength { get; set; }

	public float Value
	{
		get { return value; }
		set { this.value = Mathf.Clamp01(value); }
	}
}
