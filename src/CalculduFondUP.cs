/*
 * On Awake, sizes a screen-wide strip to multiples of modif, places it above screen center and
 * tiles its texture once per modif units.
 */
using UnityEngine;

public class CalculduFondUP : MonoBehaviour {
    public static float modif = 64f;
    int large;
    
    // Use this for initialization
	void Awake () {
        large = 340;
        // 340 / 64 is 5.3125, which rounds up to 6, giving a height of 384.
        float height = Mathf.Ceil(large/ modif) * modif;
        float width = Mathf.Ceil(Screen.width / modif) * modif;
        this.transform.localScale = new Vector3(width, height, 1f);
        this.transform.position = new Vector3(-64f, Screen.height / 2f + 50f, 0f);
        this.GetComponent<Renderer>().material.mainTextureScale = new Vector2(width / modif, height / modif);
	}
}
