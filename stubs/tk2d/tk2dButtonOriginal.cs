// Stand-in for the game's modified 2D Toolkit button, tk2dButtonOriginal (own code, written from the
// game's calls): it keeps its targetObject and messageOption. The player presses a button with
// `send <Method> <messageOption>` to the scene's scripts.
using UnityEngine;

public class tk2dButtonOriginal : MonoBehaviour
{
	public GameObject targetObject;
	public int messageOption;
}
