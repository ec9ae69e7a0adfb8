using UnityEngine;

public class CalculduFondMod : MonoBehaviour {


	void Awake () 
	{
		// Stretches the object to the screen's pixel size, once at Awake.
		transform.localScale = new Vector3 (Screen.width, Screen.height, 1);
	}
}
