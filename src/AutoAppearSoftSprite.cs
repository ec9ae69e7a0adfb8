/*
 * Fades a tk2d sprite in. Each frame, Update schedules a ChangeTransp call 0.1 s later, and each
 * call adds 0.025 to the alpha, which is white-tinted.
 */
using UnityEngine;

public class AutoAppearSoftSprite : MonoBehaviour {
	
	tk2dSprite  script;
	float alpha = 0;
	float transpAdd = 0;
	GameObject toColor;
	private float destroyTime = 1.5f;
	private float colorTime = 0.1f;
	public Color lerpedColor = new Color(1, 1, 1, 0);
	public Color transparentColor = Color.white;
	
	// Use this for initialization
	void Start () {
	}
	// Update is called once per frame
	void Update () {
		Invoke("ChangeTransp", colorTime);
	}
	
	void Destro()
	{
		DestroyImmediate( gameObject);	
	}
	
	void ChangeTransp()
	{	
		transpAdd = transpAdd + 0.025f;
		if (transpAdd == 1.025f)
		{
			transpAdd = 1;	
		}
		// Alpha equals transpAdd, so 40 calls bring it to 1.
		lerpedColor = new Color(1, 1, 1, 0 + transpAdd);
	    GetComponent<tk2dSprite>().color = lerpedColor;
		script = GetComponent<tk2dSprite>();
        script.color = lerpedColor;		
	}
}
