// Stand-in for the game's modified 2D Toolkit button, tk2dButtonOriginal (own code, written from the
// game's calls): a pressed button sends messageName with messageOption to targetObject. The player
// presses it with `send <messageName> <messageOption>` to the scene's scripts.
using UnityEngine;

public class tk2dButtonOriginal : MonoBehaviour
{
	public GameObject targetObject;
	public string messageName = "";
	public int messageOption;
}
