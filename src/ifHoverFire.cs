/*
 * Shows a burning-status panel with rounds left and damage per round while the mouse is over this
 * object, and hides it when the mouse leaves. Start settles on a camera and makes sure a collider
 * exists. Update tests the mouse ray against that collider each frame.
 */
using UnityEngine;
using System.Collections;

public class ifHoverFire : MonoBehaviour {
	
	public Camera viewCamera;
	public GameObject fondOver;

	public tk2dTextMesh eff1;
	public tk2dTextMesh eff2;
	
	void Start () {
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

		int tempDamage = 0;
		// The two branches differ only in wording: a value of 1 reads "1 Round remaining", while 3
		// reads "3 Rounds remaining".
		if((GlobalData.isOnFire == 1)){
			eff1.GetComponent<tk2dTextMesh>().text = "" + GlobalData.isOnFire + " Round remaining";
			eff1.GetComponent<tk2dTextMesh>().Commit();


			// Zones count from 1, so zone 2 reads row 1, column 1 of DamageFire. Dungeon mode 3
			// picks the row by mini zone instead.
			if(GlobalData.DUNGEON_MODE != 3){
				tempDamage = LevelData.DamageFire[GlobalData.DUNGEON_ZONE-1,1];
			}else{
				tempDamage = LevelData.DamageFire[GlobalData.DUNGEON_MINIZONE-1,1];
			}

			eff2.GetComponent<tk2dTextMesh>().text = "Damage " + tempDamage + "/Round";
			eff2.GetComponent<tk2dTextMesh>().Commit();
		}
		else{
			eff1.GetComponent<tk2dTextMesh>().text = "" + GlobalData.isOnFire + " Rounds remaining";
			eff1.GetComponent<tk2dTextMesh>().Commit();

			if(GlobalData.DUNGEON_MODE != 3){
				tempDamage = LevelData.DamageFire[GlobalData.DUNGEON_ZONE-1,1];
			}else{
				tempDamage = LevelData.DamageFire[GlobalData.DUNGEON_MINIZONE-1,1];
			}


			eff2.GetComponent<tk2dTextMesh>().text = "Damage " + tempDamage + "/Round";
			eff2.GetComponent<tk2dTextMesh>().Commit();
		}

	}
	/// <summary>
	/// Sets GameManager.cantClick and checks once per frame until the left mouse button is
	/// released, then clears it.
	/// </summary>
	private IEnumerator WaitForButtonUp(){
		GameManager.cantClick = true;
		do
		{
			yield return null;
		} while(!Input.GetMouseButtonUp(0));
		GameManager.cantClick = false;
	}
}
