/*
 * Removes the title, the description and this object 3 seconds after Start, or at once when the
 * left mouse button is held down.
 */
using UnityEngine;
using System.Collections;

public class AutoDestroySoftFond1 : MonoBehaviour {
	bool cantClick;
	public GameObject title;  
	public GameObject description;    
	private float destroyTime = 3;
	
	// Use this for initialization
	void Start () {
		cantClick = false;
		Invoke("Destro", destroyTime);
	}
	
	// Update is called once per frame
	void Update () {
		// The guard relies on cantClick, which WaitForButtonUp keeps true until the button is
		// released.
		if (Input.GetMouseButton(0) && !cantClick)
		{
			Destro();
			StartCoroutine(WaitForButtonUp());
		}
	}
	
	void Destro()
	{
		DestroyImmediate(title);
		DestroyImmediate(description);
		Destroy( gameObject);	
	}
	
	IEnumerator WaitForButtonUp()
	{
		cantClick = true;
		do
		{	
			yield return null;
		} while (!Input.GetMouseButtonUp(0));			
		cantClick = false;
	}
}
