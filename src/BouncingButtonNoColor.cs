/*
 * Bounces an object when the mouse pointer enters its collider and leaves its color untouched. A
 * per-frame raycast from the chosen camera sets mouseOnObject. testBounce fires one punch per
 * entry and re-arms when the pointer leaves.
 */
using UnityEngine;
using DG.Tweening;

public class BouncingButtonNoColor : MonoBehaviour {
	 
	[HideInInspector]
	public bool mouseOnObject = false;
	public Camera viewCamera = null;
	public GameObject withAnim;
	public int SpritIDBefore;
	public int SpritIDAfter;
	
	public bool	bounceItem = true;
	public bool snap = true;
	
	tk2dSprite spriteSelect = null;

	bool isBouncing = false;
	
	// Use this for initialization
	
	void Start () {
		spriteSelect = GetComponent<tk2dSprite>();
		isBouncing = false;
		
		// Falls back through a parent camera, the tk2dCamera instance, then Camera.main.
		if (viewCamera == null) {
			Transform item = transform;
			while ( item && item.GetComponent<Camera>() == null)
				item = item.parent;
			
			if (item && item.GetComponent<Camera>() != null)
				viewCamera = item.GetComponent<Camera>();
			
			if (viewCamera == null && tk2dCamera.Instance)
				viewCamera = tk2dCamera.Instance.GetComponent<Camera>();
			
			if (viewCamera == null)
				viewCamera = Camera.main;
		}
		
	
	}//Start

	void Update () {
		Ray ray = viewCamera.ScreenPointToRay(Input.mousePosition); 
		RaycastHit hit;
		if (GetComponent<Collider>().Raycast(ray, out hit, 1000000f)) {
			mouseOnObject = true;
		} else {
			mouseOnObject = false;
		}
		testBounce ();
	}
	
	void testBounce(){
		if(mouseOnObject && !isBouncing){
			// Finishes all tweens with the "bounce" id at once, on any object, before starting the
			// new one.
			DG.Tweening.DOTween.Complete("bounce");
			transform.DOPunchPosition(new Vector3(0,4,0),0.4f,4,1,snap).SetId("bounce");
			// Blocks further bounces until the pointer leaves.
			isBouncing = true;
		}
		else if(!mouseOnObject && isBouncing){
			isBouncing = false;
		}
	}//testBounce
	
}
