using UnityEngine;

public class ButtonCreatures : MonoBehaviour {
    public GameObject Button;
	
	// Use this for initialization
	void Start () {
        Vector3 scale = new Vector3(0f, 0f, 0f);
        Quaternion position = Quaternion.identity;
        // Spawns one Button at the world origin with no rotation.
        Instantiate(Button, scale, position);

	}
	
	// Update is called once per frame
	void Update () {
	
	}


}
