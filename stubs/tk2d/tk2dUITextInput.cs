// Stand-in for 2D Toolkit's tk2dUITextInput (own code, written from the game's calls): an input field
// keeps its text (the player's `type` fills `Text`, `show` prints it).
using UnityEngine;

public class tk2dUITextInput : MonoBehaviour
{
	public string Text { get; set; } = "";
}
