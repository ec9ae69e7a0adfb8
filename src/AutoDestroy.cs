using UnityEngine;

public class AutoDestroy : MonoBehaviour {
    public int destroyTime = 1;
	
	// Use this for initialization
	void Start () {
		// Takes whole seconds only, since destroyTime is an int.
		Destroy(gameObject, destroyTime);
	}
}
