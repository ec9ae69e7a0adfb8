// Stand-in for 2D Toolkit's tk2dSprite (own code, written from the game's calls): a sprite keeps its
// sprite id and colour; there is no mesh to build.
using UnityEngine;

public class tk2dSprite : MonoBehaviour
{
	public int spriteId;
	public Color color = Color.white;

	public void SetSprite(int newSpriteId) { spriteId = newSpriteId; }

	/// Rebuilds the sprite's mesh in 2D Toolkit; the stand-in has none.
	public void ForceBuild() { }
}
