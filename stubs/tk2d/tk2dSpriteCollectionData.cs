// Stand-in for 2D Toolkit's tk2dSpriteCollectionData (own code, written from the game's calls): a sprite
// collection maps sprite names to ids. The art is missing, so a name gets the next id the first time
// it is asked for and keeps it.
using System.Collections.Generic;
using UnityEngine;

public class tk2dSpriteCollectionData : MonoBehaviour
{
	internal static readonly tk2dSpriteCollectionData Shared = new tk2dSpriteCollectionData();

	readonly List<string> names = new List<string>();

	public int GetSpriteIdByName(string name)
	{
		int id = names.IndexOf(name);
		if (id < 0) { names.Add(name); id = names.Count - 1; }
		return id;
	}
}
