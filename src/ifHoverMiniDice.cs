/*
 * Sends ToggleMini2 with this die's value to UIManager once each time the mouse moves onto this
 * object. The shown flag is set when the message goes out and cleared on any frame the ray misses,
 * so staying over the object sends nothing more.
 */
using UnityEngine;

public class ifHoverMiniDice : MonoBehaviour {

	public Camera viewCamera;
	public GameObject UIManager;
	public int value;

	private bool shown;

	
	void Start () {
		
		shown = false;
		if(viewCamera==null) {
			Transform t;
			for(t=transform; t && !t.GetComponent<Camera>(); t=t.parent);
			if(t && t.GetComponent<Camera>()) viewCamera=t.GetComponent<Camera>();
			if(viewCamera==null && tk2dCamera.Instance) viewCamera=tk2dCamera.Instance.GetComponent<Camera>();				
			if(viewCamera==null) viewCamera=Camera.main;
		}

		if(GetComponent<Collider>() == null) {
			BoxCollider boxCollider = gameObject.AddComponent<BoxCollider>();
			Vector3 tempV = boxCollider.size;
			tempV.z = 0.2f;
			boxCollider.size = tempV;			
		}
		
	}

	void Update()
	{					
		Ray ray = viewCamera.ScreenPointToRay(Input.mousePosition);
		RaycastHit hitInfo;	
		
		if(GetComponent<Collider>().Raycast(ray, out hitInfo, 1000000)) {	
			if(!shown){
				ShowEffect();
			}
		} else {
			RemoveEffect();
		}
	}

	void RemoveEffect(){
			shown = false;
	}
	
	void ShowEffect(){
		// This is delivered to every ToggleMini2 method on UIManager's components.
		UIManager.SendMessage("ToggleMini2", value);
		shown = true;
	}
}
