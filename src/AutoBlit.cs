/*
 * Makes a tk2d sprite blink. Start queues six timed color swaps that alternate between coloOff and
 * coloOn and end on coloOn.
 */
using UnityEngine;

public class AutoBlit : MonoBehaviour {
	public int blitTime = 6;
		public float colorTime = 1;
	public Color coloOn = Color.white;
		public Color coloOff = new Color(1,1,1, 0);

	tk2dSprite  script;
	GameObject toColor;
	
	// Use this for initialization
	void Start () {
		// With colorTime 1, the sprite turns off at 1 s, on at 2 s, and so on until on at 6 s.
		Invoke("GoColoOff", colorTime);
				Invoke("GoColoOn", colorTime * 2);
				Invoke("GoColoOff", colorTime * 3);
				Invoke("GoColoOn", colorTime * 4);
				Invoke("GoColoOff", colorTime * 5);
				Invoke("GoColoOn", colorTime * 6);
	}
	
	void GoColoOff()
	{
		GetComponent<tk2dSprite>().color = coloOff;	
	}
	void GoColoOn()
	{
		GetComponent<tk2dSprite>().color = coloOn;	
	}
}
