/*
 * Shows a panel holding a copy of the current power's effect prefab while the mouse is over this
 * object. Start loads the 21 prefabs, settles on a camera and makes sure a collider exists. Update
 * then tests the mouse ray against this collider each frame, calling ShowEffect on a hit and
 * RemoveEffect otherwise. The prefab index comes from GlobalData.activePower.
 */
using UnityEngine;
using System.Collections;

public class ifHoverEffect : MonoBehaviour {

	public Camera viewCamera;
	public GameObject fondOver;

	private GameObject activeShow;

	/// <summary>
	/// Slot i holds Effect{i}, so activePower must lie between 0 and 20. A path that fails to load
	/// leaves its slot null.
	/// </summary>
	private GameObject[] powerPrefabs = new GameObject[21];
	
	void Start () {

		powerPrefabs[0] = Resources.Load("Prefabs/GameUI/Effect0") as GameObject;
		powerPrefabs[1] = Resources.Load("Prefabs/GameUI/Effect1") as GameObject;
		powerPrefabs[2] = Resources.Load("Prefabs/GameUI/Effect2") as GameObject;
		powerPrefabs[3] = Resources.Load("Prefabs/GameUI/Effect3") as GameObject;
		powerPrefabs[4] = Resources.Load("Prefabs/GameUI/Effect4") as GameObject;
		powerPrefabs[5] = Resources.Load("Prefabs/GameUI/Effect5") as GameObject;
		powerPrefabs[6] = Resources.Load("Prefabs/GameUI/Effect6") as GameObject;
		powerPrefabs[7] = Resources.Load("Prefabs/GameUI/Effect7") as GameObject;
		powerPrefabs[8] = Resources.Load("Prefabs/GameUI/Effect8") as GameObject;
		powerPrefabs[9] = Resources.Load("Prefabs/GameUI/Effect9") as GameObject;
		powerPrefabs[10] = Resources.Load("Prefabs/GameUI/Effect10") as GameObject;
		powerPrefabs[11] = Resources.Load("Prefabs/GameUI/Effect11") as GameObject;
		powerPrefabs[12] = Resources.Load("Prefabs/GameUI/Effect12") as GameObject;
		powerPrefabs[13] = Resources.Load("Prefabs/GameUI/Effect13") as GameObject;
		powerPrefabs[14] = Resources.Load("Prefabs/GameUI/Effect14") as GameObject;
		powerPrefabs[15] = Resources.Load("Prefabs/GameUI/Effect15") as GameObject;
		powerPrefabs[16] = Resources.Load("Prefabs/GameUI/Effect16") as GameObject;
		powerPrefabs[17] = Resources.Load("Prefabs/GameUI/Effect17") as GameObject;
		powerPrefabs[18] = Resources.Load("Prefabs/GameUI/Effect18") as GameObject;
		powerPrefabs[19] = Resources.Load("Prefabs/GameUI/Effect19") as GameObject;
		powerPrefabs[20] = Resources.Load("Prefabs/GameUI/Effect20") as GameObject;


		if(viewCamera==null) {
			Transform t;
			for(t=transform; t && !t.GetComponent<Camera>(); t=t.parent);
			if(t && t.GetComponent<Camera>()) viewCamera=t.GetComponent<Camera>();
			if(viewCamera==null && tk2dCamera.Instance) viewCamera=tk2dCamera.Instance.GetComponent<Camera>();				
			if(viewCamera==null) viewCamera=Camera.main;
		}
		
		// Without a collider there is nothing for the mouse ray to hit, so a BoxCollider 0.2 deep
		// is added.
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
		
		// Collider.Raycast tests only this collider, so other objects in front do not block the
		// hover.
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
		// This runs on every hovered frame, so the old copy is destroyed and a new one is made
		// each frame, which keeps a single copy under the panel.
		Object.DestroyImmediate(activeShow);
		activeShow = Instantiate(powerPrefabs[GlobalData.activePower],fondOver.transform.position,fondOver.transform.rotation) as GameObject;
		activeShow.transform.parent = fondOver.transform;
		// This is set after parenting, so the offset (-50, -5, -2) is relative to the panel.
		activeShow.transform.localPosition = new Vector3(-50f,-5f,-2f);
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
