using System.Security.Cryptography;
using UnityEngine;


/// <summary>
/// Start and Update have empty bodies; this component adds no behaviour.
/// </summary>
public class ServerLevel : MonoBehaviour {

    
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
