/*
 * Each frame keeps this object 12 left and 12 above Diceref at depth 500, copying only rotation's
 * z and w.
 */
using UnityEngine;

public class TurnWith : MonoBehaviour 
{
	public GameObject Diceref;
	
	void Start () 
	{

	}
	
	void Update () 
	{
		transform.localPosition = new Vector3 (Diceref.transform.localPosition.x - 12, Diceref.transform.localPosition.y + 12, 500);
		transform.localRotation = new Quaternion (0, 0, Diceref.transform.localRotation.z, Diceref.transform.localRotation.w);
	}

}
