using UnityEngine;

/// <summary>
/// One repeat per 64 px across; vertically, 1.5625 repeats at 768 px high.
/// </summary>
public class CalculduFond4 : MonoBehaviour {
	void Awake()
	{
		float scaleX = Screen.width/64f;
		float scaleY = Screen.height/768f*100f/64;
		this.GetComponent<Renderer>().material.mainTextureScale=new Vector2(scaleX,scaleY);
	}
}
