/*
 * On Awake, sets the material's texture tiling from a fixed 900 by 1440 area split into
 * modif-sized cells.
 */
using UnityEngine;

public class CalculduFondPlane : MonoBehaviour {
    public static float modif = 32f;
	// Use this for initialization
	void Awake () {
        float height = Mathf.Ceil(1440 / modif) * modif;
        // 900 / 32 is 28.125, which rounds up to 29 tiles.
        float width = Mathf.Ceil(900 / modif) * modif;
        this.GetComponent<Renderer>().material.mainTextureScale = new Vector2(width / modif, height / modif);
	}
}
