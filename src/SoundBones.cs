using UnityEngine;

public class SoundBones : MonoBehaviour {

	// Use this for initialization
	void Start () {
        // Plays "DeadBones" once, when the object first starts.
        AudioController.Play("DeadBones");
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
