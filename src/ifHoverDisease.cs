/*
 * Shows a tooltip panel for a stacking attack debuff while the mouse is over this object. Start
 * settles on a camera and makes sure a collider exists. Every Update then casts the mouse ray
 * through that camera against this collider, filling and showing the panel on a hit and hiding it
 * otherwise.
 */
using UnityEngine;
using System.Collections;

public class ifHoverDisease : MonoBehaviour {
	
	public Camera viewCamera;
	public GameObject fondOver;

	public tk2dTextMesh stack;
	public tk2dTextMesh effect;
	
	void Start () {
		if(viewCamera==null) {
			Transform t;
			// Uses the nearest Camera on this transform or its parents, then tk2dCamera's camera,
			// then Camera.main.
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
				ShowEffect();
			} else {
				RemoveEffect();
			}
	}

	void RemoveEffect(){

			fondOver.SetActive(false);
	}
	
	void ShowEffect(){

		fondOver.SetActive(true);

		// A single stack puts the penalty on the stack line and blanks the effect line.
		if(GlobalData.WEAKNESS_FORCE == 1){
			effect.text = "";
			effect.Commit();
			stack.color = new Color(1f,0.03f,0.03f);
			stack.text = "Attack -20%";
			stack.Commit();
		}
		else{
			stack.color = Color.white;
			stack.text = "" + GlobalData.WEAKNESS_FORCE + " STACKS";
			stack.Commit();

			// Each stack costs 20 percent, so 3 stacks show Attack -60%.
			int tempRange = GlobalData.WEAKNESS_FORCE * 20;
			effect.color = new Color(1f,0.03f,0.03f);
			effect.text = "Attack -" + tempRange + "%";
			effect.Commit();
		}
	}

	private IEnumerator WaitForButtonUp(){
		GameManager.cantClick = true;
		do
		{
			yield return null;
		} while(!Input.GetMouseButtonUp(0));
		GameManager.cantClick = false;
	}
}
