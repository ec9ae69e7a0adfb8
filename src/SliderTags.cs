using UnityEngine;

public class SliderTags : MonoBehaviour {
    public float moveTo = -90;
    int smoothMove = 5;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        // Each frame closes smoothMove*deltaTime of the gap: about 8% at 60 fps.
        this.transform.localPosition = Vector3.Lerp(this.transform.localPosition, new Vector3(495, moveTo, 2), smoothMove * Time.deltaTime);
	}
}
