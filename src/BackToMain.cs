/*
 * BackMain plays the "SubClick" sound, then loads the "Intro" scene.
 */
using UnityEngine;

public class BackToMain : MonoBehaviour {
	
	void BackMain() {
		AudioController.Play("SubClick");
		Application.LoadLevel("Intro");
	}
}
