// Stand-in for 2D Toolkit's tk2dSprite (own code, written from the game's calls): a sprite keeps its
// sprite id and colour; there is no mesh to build.
using UnityEngine;

public class tk2dSprite : MonoBehaviour
{
	public int spriteId;
	public Color color = Color.white;
	public Vector3 scale = Vector3.one;
	public tk2dSpriteCollectionData Collection = tk2dSpriteCollectionData.Shared;

	public void SetSprite(int newSpriteId) { spriteId = newSpriteId; }

	public void SetSprite(tk2dSpriteCollectionData newCollection, string spriteName)
	{
		Collection = newCollection;
		spriteId = newCollection.GetSpriteIdByName(spriteName);
	}

	public int GetSpriteIdByName(string name) { return Collection.GetSpriteIdByName(name); }

	/// Rebuilds the sprite's mesh in 2D Toolkit; the stand-in has none.
	public void ForceBuild() { }
}
