/*
 * Fades a tk2d text mesh out, lowering alpha by 0.025 per scheduled call, and removes the object
 * 1.5 s after Start whatever the fade has reached.
 */
using UnityEngine;

public class AutoDestroySoft : MonoBehaviour {
	
	tk2dTextMesh  script;
	float alpha = 0;
	float transpAdd = 0;
	GameObject toColor;
	private float destroyTime = 1.5f;
	private float colorTime = 0.1f;
	public Color lerpedColor = Color.white;
	public Color transparentColor = new Color(1, 1, 1, 0);
	
	// Use this for initialization
	void Start () {
		// The destroy timer is independent of the fade.
		Invoke("Destro", destroyTime);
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
		// Alpha is 1 - transpAdd, so 40 calls reach 0.
		lerpedColor = new Color(1, 1, 1, 1 - transpAdd);
	    GetComponent<tk2dTextMesh>().color = lerpedColor;
		script = GetComponent<tk2dTextMesh>();
        script.color = lerpedColor;		
	}
}
