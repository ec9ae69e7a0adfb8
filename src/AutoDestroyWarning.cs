/*
 * Destroys its object destroyTime seconds after Start; Over removes it with no delay.
 */
using UnityEngine;

public class AutoDestroyWarning : MonoBehaviour {
    public int destroyTime = 8;
	
	// Use this for initialization
	void Start () {
		Destroy(gameObject, destroyTime);
	}
	
	void Over()
	{
		Destroy(gameObject, 0);
	}
}
