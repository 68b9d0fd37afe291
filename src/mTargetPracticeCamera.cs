/*
 * Holds the camera at a fixed point, (xPos, cameraHeight, zPos), and snaps back to it on every
 * update without smoothing. Face-off entry and exit do nothing.
 */
using UnityEngine;

public class mTargetPracticeCamera : mCameraInterface {

	public float zPos;
	public float xPos = -13.0f;

	public float cameraHeight = 5.0f;
	public float X_OFFSET = -5.0f;

	private Vector3 velocity = Vector3.zero;
	public float smoothTime = 0.3f;

	public void ForceMove(Transform camera_Transform) {
		Vector3 targetPosition = new Vector3 (xPos, cameraHeight, zPos);
		camera_Transform.position = targetPosition;
		camera_Transform.eulerAngles = new Vector3(15f, 270f , 0);
		Camera.main.fieldOfView = 45f;
	}

	public void UpdateCameraPlaying(Transform camera_Transform) {
		Vector3 targetPosition = new Vector3 (xPos, cameraHeight, zPos);
		camera_Transform.position = targetPosition;
	}

	public void TrySetDamp(float val) {
		cameraHeight = val;
		// For example, X_OFFSET -5 and val 5 put the camera at height 5 and x -10.
		xPos = X_OFFSET - val;
	}

	public void EnterFaceOff(Transform camera_Transform) {

	}

	public void ExitFaceOff(Transform camera_Transform) {
	}

}
