// Stand-in for the game's classic 2D Toolkit button, tk2dButtonClassic (own code, written from the game's
// calls): a pressed button sends messageName to targetObject. The player presses it with `send <messageName>`.
using UnityEngine;

public class tk2dButtonClassic : MonoBehaviour
{
	public GameObject targetObject;
	public string messageName = "";
}
