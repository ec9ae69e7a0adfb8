/*
 * Moves the main camera's field of view through three fixed levels with the mouse wheel.
 */
using UnityEngine;
using DG.Tweening;

public class CameraZoom : MonoBehaviour {
	public int zoomState = 1;
	public float zoomSpeed = 5.0f;
	public float minFOV = 20.0f;
	public float maxFOV = 100.0f;
	
	private void Update () {
		
		// Scrolling down zooms out and scrolling up zooms in, and the state checks keep zoomState
		// between 0 and 2.
		if(Input.GetAxis("Mouse ScrollWheel") < 0 & zoomState != 2) {
			zoomState++;
			ZoomBoard();
		}else if(Input.GetAxis("Mouse ScrollWheel") > 0 & zoomState != 0) {
			zoomState--;
			ZoomBoard();
		}
		
	}
	
	/// <summary>
	/// A zoomState outside 0 to 2 leaves the field of view unchanged.
	/// </summary>
	public void ZoomBoard() {
		int stateZero = 20;
		int stateOne = 60;
		int stateTwo = 120;
		
		// Field of view by state: 0 gives 20, 1 gives 60, 2 gives 120.
		if(zoomState == 0) {
			Camera.main.fieldOfView = stateZero;
		}
		if(zoomState == 1) {
			Camera.main.fieldOfView = stateOne;
		}
		if(zoomState == 2) {
			Camera.main.fieldOfView = stateTwo;
		}
	}
	
}
