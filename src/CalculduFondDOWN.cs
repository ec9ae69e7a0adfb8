using UnityEngine;

/// <summary>
/// Sizes a strip whose width is the screen width and whose height is 340, each rounded up to a
/// multiple of 64, so 340 becomes 384. It then places the strip at y = screen height / 2 - 600 and
/// tiles the texture once per 64 units.
/// </summary>
public class CalculduFondDOWN : MonoBehaviour {
	public static float modif = 64;
	int large;
	void Awake ()
	{
		large = 340;
		float height = Mathf.Ceil ((float)large / modif) * modif;
		float width = Mathf.Ceil ((float)Screen.width / modif) * modif;
		transform.localScale = new Vector3 (width, height, 1);
		transform.position = new Vector3 (-64, Screen.height / 2f - 600, 0);
		this.GetComponent<Renderer>().material.mainTextureScale = new Vector2 ((float)width / modif, (float)height / modif);
	}
}
