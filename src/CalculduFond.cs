/*
 * Tiles the material texture once per 64 screen pixels, rounding up to whole tiles; a 1366-px
 * width gives 22 repeats.
 */
using UnityEngine;

public class CalculduFond : MonoBehaviour {
	public static float modif = 64;
	void Awake () 
	{
		float height = Mathf.Ceil((float)Screen.height/modif)*modif;
		float width = Mathf.Ceil((float)Screen.width/modif)*modif;
		this.GetComponent<Renderer>().material.mainTextureScale = new Vector2((float)width/modif,(float)height/modif);
	}
}
