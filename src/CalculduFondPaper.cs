using UnityEngine;

/// <summary>
/// Scales the object to the screen size rounded up to multiples of 48; 1366 becomes 1392.
/// </summary>
public class CalculduFondPaper : MonoBehaviour {
	public static float modif = 48f;
	void Awake () 
	{
		float height = Mathf.Ceil((float)Screen.height/modif)*modif;
		float width = Mathf.Ceil((float)Screen.width/modif)*modif;
		transform.localScale=new Vector3(width,height,1);
	}
}
