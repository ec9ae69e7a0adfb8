/*
 * Shows a poison status panel while the mouse is over this object and hides it otherwise. Start
 * settles on a camera and makes sure a collider exists. Update tests the mouse ray against that
 * collider each frame. ShowEffect fills three text meshes from the poison stack count, the rounds
 * left, the power and the ResistPoison flag.
 */
using UnityEngine;
using System.Collections;

public class ifHoverPoison : MonoBehaviour {
	
	public Camera viewCamera;
	public GameObject fondOver;
	private GameObject powerPrefabs;


	public tk2dTextMesh stack;
	public tk2dTextMesh duration;
	public tk2dTextMesh effect;
	
	void Start () {
		
		powerPrefabs  = Resources.Load("Prefabs/GameUI/ItemSelectedPoison") as GameObject;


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
		// With one stack, the stack line shows rounds left, the duration line shows damage and the
		// effect line is blanked. With more stacks, each line shows one item.
		if(GlobalData.POISON_FORCE == 1){
			effect.text = "";
			effect.Commit();
			stack.color = Color.white;
			// More than 1 round reads "Rounds"; 1 or fewer reads "Round".
			if(GlobalData.POISON_ROUND>1){
				stack.text = "" + GlobalData.POISON_ROUND + " Rounds left";
				stack.Commit();
			}else{
				stack.text = "" + GlobalData.POISON_ROUND + " Round left";
				stack.Commit();
			}



			int tempRange =0;
			// Damage is stacks times power, halved and rounded when ResistPoison is set: 3 stacks
			// at power 5 give 15, or 7.5 rounded to 8 with resistance.
			if(!GlobalData.ResistPoison){
				tempRange = GlobalData.POISON_FORCE * GlobalData.POISON_POWER;
			}else{
				tempRange =Mathf.RoundToInt(GlobalData.POISON_FORCE * GlobalData.POISON_POWER/2f);
			}

			duration.color = new Color(0.09f,0.74f,0.05f,1f);
			duration.text = "Damage " + tempRange + "/Round";
			duration.Commit();
		}
		else{
			stack.color = Color.white;
			duration.color = Color.white;
			stack.text = "" + GlobalData.POISON_FORCE + " STACKS";
			stack.Commit();
			if(GlobalData.POISON_ROUND>1){
				duration.text = "" + GlobalData.POISON_ROUND + " Rounds left.";
				duration.Commit();
			}else{
				duration.text = "" + GlobalData.POISON_ROUND + " Round left.";
				duration.Commit();
			}
			
			
			
			int tempRange =0;
			if(!GlobalData.ResistPoison){
				tempRange = GlobalData.POISON_FORCE * GlobalData.POISON_POWER;
			}else{
				tempRange =Mathf.RoundToInt(GlobalData.POISON_FORCE * GlobalData.POISON_POWER/2f);
			}
			
			effect.color = new Color(0.09f,0.74f,0.05f,1f);
			effect.text = "Damage " + tempRange + "/Round";
			effect.Commit();
		}
	}
	


	/// <summary>
	/// Sets GameManager.cantClick, yields one frame at a time until the left button comes up, then
	/// clears it.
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
