// Stand-in for the game's classic 2D Toolkit button, tk2dButtonClassic (own code, written from the game's
// calls): it keeps its targetObject. The player presses a button with `send <Method>` to the scene's scripts.
using UnityEngine;

public class tk2dButtonClassic : MonoBehaviour
{
	public GameObject targetObject;
}
