/*
 * Replaces the camera's projection each frame with a hand-built orthographic matrix that maps
 * screen pixels, divided by scale, to clip space, with the origin at the bottom-left corner. It
 * also publishes orthoSize and resolution for other scripts. On Windows platforms the result is
 * shifted by half a pixel.
 */
using UnityEngine;

public class AlignedCamera : MonoBehaviour {
	/*---------- PUBLIC ----------*/
	public Camera mainCamera;
	
	/// <summary>
	/// Reassigned in Awake and on every UpdateCameraMatrix call, so it refers to the instance that
	/// ran most recently.
	/// </summary>
	public static AlignedCamera inst;

	
	[System.NonSerialized] public Vector2 resolution	= new Vector2(1f,1f);
	public float scale = 1f;
	public float orthoSize = 1f;
	

	/*-------- Monobehaviour --------*/
	void Awake () {
		mainCamera = GetComponent<Camera>();
		if (mainCamera != null)
		{
			UpdateCameraMatrix();
		}
		inst = this;
	}
	
	void Update() {
		UpdateCameraMatrix();
	}//Update
	
	
	public void UpdateCameraMatrix()
	{
		inst = this;
		float width1 = mainCamera.pixelWidth;
		float height1 = mainCamera.pixelHeight;
		float originX1 = 0f;
		float originY1 = 0f;
		float width = width1;
		float height = height1;
		float nearClipPlane = mainCamera.farClipPlane;
		float farClipPlane = mainCamera.nearClipPlane;
		
		// Half the pixel height; for example, 600 px gives 300.
		orthoSize = (height - originY1) / 2f;
		// For example, 800x600 px at scale 2 gives (400, 300).
		resolution = new Vector2(width / scale, height / scale);
		
		bool flip = false;
		
		flip = (Application.platform == RuntimePlatform.WindowsPlayer ||
						Application.platform == RuntimePlatform.WindowsWebPlayer ||
						Application.platform == RuntimePlatform.WindowsEditor);
		
		// With flip, d becomes -(width+1)/width and e becomes -(height-1)/height, shifting by
		// 1/width and 1/height in clip space, which is half a pixel each way.
		float symmetricProjection = flip ? 1.0f : 0.0f;
		
		// For example, width 800 at scale 1 gives a = 0.0025, so pixel 800 lands at +1 after
		// adding d = -1.
		float a = 2.0f / (width - originX1) * scale;
		float b = 2.0f / (height - originY1) * scale;
		float c = -2.0f / (nearClipPlane - farClipPlane);
		float d = -(width + originX1 + symmetricProjection) / (width - originX1);
		float e = -(originY1 + height - symmetricProjection) / (height - originY1);
		float f = -(2.0f * nearClipPlane * farClipPlane) / (nearClipPlane - farClipPlane);
		
		Matrix4x4 matrix4x = new Matrix4x4();
		matrix4x[0, 0] = a;		matrix4x[0, 1] = 0.0f;	matrix4x[0, 2] = 0.0f;	matrix4x[0, 3] = d;
		matrix4x[1, 0] = 0.0f;	matrix4x[1, 1] = b;		matrix4x[1, 2] = 0.0f;	matrix4x[1, 3] = e;
		matrix4x[2, 0] = 0.0f;	matrix4x[2, 1] = 0.0f;	matrix4x[2, 2] = c;		matrix4x[2, 3] = f;
		matrix4x[3, 0] = 0.0f;	matrix4x[3, 1] = 0.0f;	matrix4x[3, 2] = 0.0f;	matrix4x[3, 3] = 1.0f;
		
		mainCamera.projectionMatrix = matrix4x;
	}//UpdateCameraMatrix
}
