using UnityEngine;

/// <summary>
/// Forwards OnGUI to the Reporter on the same object, which is looked up once in Awake.
/// </summary>
public class ReporterGUI : MonoBehaviour {
	//pointer
	private Reporter reporter;

	#region Monobehaviour
	// Use this for initialization
	void Awake () 
	{		
		reporter = gameObject.GetComponent <Reporter>();
	}

	void OnGUI()
	{
		reporter.OnGUIDraw();
	}
	#endregion
}
