/*
 * Drives an overhead camera that follows the ball carrier, or the loose ball, along the field's x
 * axis at a fixed height with z held at zero. EnterFaceOff snaps to a fixed low view. ExitFaceOff
 * records the current rotation and starts a transition. On each later call, UpdateCameraPlaying
 * eases the position and turns the camera back to the default straight-down rotation until it is
 * within 2 units of its target, then returns to plain following.
 */
using UnityEngine;

public class mAerialCamera : mCameraInterface {

	public float dampZ;
	public float dampX = -30.0f;

	public float cameraHeight = 60.0f;
	public float X_OFFSET;

	/// <summary>
	/// Carried between calls by SmoothDamp and shared by the transition and normal follow paths, so
	/// the easing stays continuous when the transition ends.
	/// </summary>
	private Vector3 velocity = Vector3.zero;
	public float smoothTime = 0.3f;
    public float faceOffSmoothTime = 0.5f;

    public float _Face_Off_X = 20.0f;
    public float _Face_Off_Rot_X = 45.0f;
    private Vector3 _Start_Rot = Vector3.zero;
    public float _Default_Rot_X = 90.0f;
    public float _Default_Rot_Y = 270.0f;

    private bool isTransitioning = false;
    private float faceoffTimeStamp = 0.0f;

    public void ForceMove(Transform camera_Transform) {

		Vector3 targetPosition = Vector3.zero;
		if (mBall.instance.owner != null) {
			targetPosition = new Vector3 (mBall.instance.owner.transform.position.x, cameraHeight, 0);
		} else {
			targetPosition = new Vector3 (mBall.instance.transform.position.x, cameraHeight, 0);
		}
		camera_Transform.position = targetPosition;
		camera_Transform.eulerAngles = new Vector3(_Default_Rot_X,_Default_Rot_Y , 0);
		Camera.main.fieldOfView = 30f;
	}

	public void UpdateCameraPlaying(Transform camera_Transform) {
		Vector3 targetPosition = Vector3.zero;
		if (mBall.instance.owner == null) {
			targetPosition = new Vector3 (mBall.instance.transform.position.x, cameraHeight, 0);
		} else {
			targetPosition = new Vector3 (mBall.instance.owner.transform.position.x, cameraHeight, 0);
		}

        if (isTransitioning)
        {
            camera_Transform.position = Vector3.SmoothDamp(camera_Transform.position, targetPosition, ref velocity, faceOffSmoothTime);
            // Elapsed time divided by faceOffSmoothTime. Vector3.Lerp clamps it at 1, so the
            // rotation reaches (90, 270, 0) after 0.5 s by default even while the position is
            // still easing.
            float facter = (Time.time - faceoffTimeStamp) / faceOffSmoothTime;
            camera_Transform.eulerAngles = Vector3.Lerp(_Start_Rot, new Vector3(_Default_Rot_X, _Default_Rot_Y, 0), facter);

            // The transition flag is cleared only here, by distance rather than time, so the
            // slower faceOffSmoothTime stays in use until the camera is close.
            if (Vector3.Distance(camera_Transform.position, targetPosition) < 2f)
            {
                isTransitioning = false;
            }
        }
        else {
            camera_Transform.position = Vector3.SmoothDamp(camera_Transform.position, targetPosition, ref velocity, smoothTime);
        }


	}

	public void TrySetDamp(float val) {
		cameraHeight = val;
		// For example, X_OFFSET 0 and val 60 give height 60 and dampX -60.
		dampX = X_OFFSET - val;
	}

	public void EnterFaceOff(Transform camera_Transform) {
        camera_Transform.position = new Vector3(10.0f, 5f, 0f);
        camera_Transform.eulerAngles = new Vector3(20.0f, 270f, 0f);
    }

	public void ExitFaceOff(Transform camera_Transform) {
        _Start_Rot = camera_Transform.eulerAngles;
        isTransitioning = true;
        faceoffTimeStamp = Time.time;
	}
}
