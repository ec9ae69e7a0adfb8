// Stand-in for 2D Toolkit's tk2dCamera and its resolution overrides (own code, written from the
// game's calls). Instance is the camera that woke last and is still alive.
using UnityEngine;

[RequireComponent(typeof(Camera))]
public class tk2dCamera : MonoBehaviour
{
	static tk2dCamera instance;

	public static tk2dCamera Instance { get { return instance; } }

	public tk2dCameraResolutionOverride[] resolutionOverride = { new tk2dCameraResolutionOverride() };

	// The width the camera was laid out for: the player's one fixed screen.
	public int nativeResolutionWidth = Screen.width;
	public int nativeResolutionHeight = Screen.height;

	// The zoom the game sets (1 = native size).
	public float ZoomFactor = 1f;

	void Awake() { instance = this; }
}

public class tk2dCameraResolutionOverride
{
	public enum AutoScaleMode { None }

	public AutoScaleMode autoScaleMode = AutoScaleMode.None;
}
