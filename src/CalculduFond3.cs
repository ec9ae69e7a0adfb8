using UnityEngine;

/// <summary>
/// Repeats the texture once per 64 screen pixels on each axis.
/// </summary>
public class CalculduFond3 : MonoBehaviour {
	void Awake()
	{
		float scaleX = Screen.width/64f;
		float scaleY = Screen.height/64f;
		this.GetComponent<Renderer>().material.mainTextureScale=new Vector2(scaleX,scaleY);
	}
}
