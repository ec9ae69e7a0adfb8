// Stand-in for the Reporter log-viewer asset that ReporterGUI forwards to (own code, written from the
// game's calls). Log lines already go to Engine.Output, so the viewer has nothing to draw.
using UnityEngine;

public class Reporter : MonoBehaviour
{
	public void OnGUIDraw() { }
}
