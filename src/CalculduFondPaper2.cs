/*
 * On Awake, scales the object to the screen size, each side rounded up to a multiple of modif.
 */
using UnityEngine;

public class CalculduFondPaper2 : MonoBehaviour {
    public static float modif = 48f;
	// Use this for initialization
	void Awake () {
        float height = Mathf.Ceil(Screen.height /modif) * modif;
        float width = Mathf.Ceil(Screen.width / modif) * modif;
        this.transform.localScale = new Vector3(width, height, 1f);
	}
}
