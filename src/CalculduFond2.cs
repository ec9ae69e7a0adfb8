using UnityEngine;

/// <summary>
/// Horizontal: one repeat per 64 px; vertical: 3.125 repeats at 768 px high.
/// </summary>
public class CalculduFond2 : MonoBehaviour {
	void Awake()
	{
		float scaleX = Screen.width/64f;
		float scaleY = Screen.height/768f*200/64;
		this.GetComponent<Renderer>().material.mainTextureScale=new Vector2(scaleX,scaleY);
	}
}
