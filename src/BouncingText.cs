/*
 * Hover effect for tk2d text. A per-frame raycast against the object's collider drives testBounce.
 * On entry it punches the text up once and recolors it to a fixed RGB value. On exit it restores
 * the color saved in Start.
 */
using UnityEngine;
using DG.Tweening;

public class BouncingText : MonoBehaviour {
	 
	[HideInInspector]
	public bool mouseOnObject = false;
	public Camera viewCamera = null;
	public GameObject withAnim;
	public int SpritIDBefore;
	public int SpritIDAfter;
	
	public bool	bounceItem = true;
	public bool snap = true;
	
	tk2dTextMesh textSelect = null;
	Color textSelectColor;

	bool isBouncing = false;
	
	// Use this for initialization
	
	void Start () {
		textSelect = GetComponent<tk2dTextMesh>();
		// Start requires a tk2dTextMesh on this object, because its color is read without a check.
		textSelectColor = textSelect.color;
		isBouncing = false;
		
		// Camera lookup order is parent chain, then tk2dCamera, then Camera.main.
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
			DG.Tweening.DOTween.Complete("bounce");
			// Every tween with id "bounce" is completed first, so at most one bounce with this id
			// runs.
			transform.DOPunchPosition(new Vector3(0,4,0),0.4f,4,1,snap).SetId("bounce");
			isBouncing = true;
			if(textSelect != null){
				textSelect.color = new Color(0.02f,0.43f,0.72f,1);
			}
		}
		else if(!mouseOnObject && isBouncing){
			isBouncing = false;
			if(textSelect != null){
				textSelect.color = textSelectColor;
			}
		}
	}//testBounce
	
}
