/*
 * BackMain plays the "SubClick" sound, then loads the "Credit" scene.
 */
using UnityEngine;

public class BackToCredit : MonoBehaviour {
	
	void BackMain() {
		AudioController.Play("SubClick");
		Application.LoadLevel("Credit");
	}
}
