// Stand-in for 2D Toolkit's tk2dTextMesh (own code, written from the game's calls): a text mesh keeps
// its text and colour (the player's `show` prints `text`); there is no mesh to build.
using UnityEngine;

public class tk2dTextMesh : MonoBehaviour
{
	public string text { get; set; } = "";
	public Color color = Color.white;

	/// Rebuilds the text's mesh in 2D Toolkit; the stand-in has none.
	public void Commit() { }
}
