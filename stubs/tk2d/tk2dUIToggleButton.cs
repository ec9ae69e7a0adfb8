// Stand-in for 2D Toolkit's tk2dUIToggleButton (own code, written from the game's calls): a toggle
// keeps whether it is on (the player's `show` prints IsOn).
using UnityEngine;

public class tk2dUIToggleButton : MonoBehaviour
{
	public bool IsOn { get; set; }
}
