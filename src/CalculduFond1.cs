using UnityEngine;

/// <summary>
/// At 1366 px wide, the horizontal repeat is 5.625; vertically, one repeat per 64 px.
/// </summary>
public class CalculduFond1 : MonoBehaviour {
	void Awake()
	{
		float scaleX = Screen.width/1366f*360/64;
		float scaleY = Screen.height/64f;
		this.GetComponent<Renderer>().material.mainTextureScale=new Vector2(scaleX,scaleY);
	}
}
