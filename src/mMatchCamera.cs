/*
 * Positions the match camera on each call. UpdateCameraPlaying picks a focus point from the match
 * and ball states, then hands off to UpdateOutOfBoundsCamera or UpdatePlayingCamera. Both of these
 * get a height from CalculateHeight and offset the camera toward the end given by
 * MatchCamera.instance._Player_Offset, which is tested as 1 or -1. They clamp that position and
 * ease the main camera there with SmoothDamp. EnterFaceOff snaps to a fixed wide view using
 * FO_FOV. ExitFaceOff goes through EnterMidfield, which starts a transition that
 * UpdatePlayingCamera finishes by easing the field of view back to DEFAULT_FOV.
 */
using UnityEngine;

public class mMatchCamera : mCameraInterface {

    public enum CameraState {
        FACEOFF,
        ENDFIELD,
        MIDFIELD
    }

	/// <summary>
	/// Set to FACEOFF or MIDFIELD by the entry methods.
	/// </summary>
	private CameraState _State = CameraState.MIDFIELD;
	public float dampZ;
	public float dampX = -15.0f;
	public float cameraHeight = 14.0f;
	public float X_OFFSET;

	private Vector3 velocity = Vector3.zero;
	public float smoothTime = 0.3f;
    public float faceOffSmoothTime = 0.5f;

	/// <summary>
	/// Focus point chosen by UpdateCameraPlaying and read by CalculateHeight and both update
	/// methods, so it must be set before they run.
	/// </summary>
	private Vector3 _Current_Camera_Target = Vector3.zero;
	public float _Face_Off_X = 20.0f;
	public float _Face_Off_Rot_X = 45.0f;
	private Vector3 _Start_Rot = Vector3.zero;
	public float _Default_Rot_X = 45.0f;
	public float _Default_Rot_Y = 270.0f;
	private float FO_FOV = 30f;
	private float DEFAULT_FOV = 20f;

	private bool isTransitioning = false;
	private float faceoffTimeStamp = 0.0f;

	// camera movement static vars
	const float ENDFIELD_MAX_WIDTH = 15f;
	const float ENDFIELD_MAX_DEPTH = 5f;
	const float ENDFIELD_UPFIELD_X = 10f;
	const float ENDFIELD_DOWNFIELD_X = -40;

	/// <summary>
	/// Normalized height factor in 0..1, written by CalculateHeight and read right afterwards by
	/// the update methods, so each of them must call CalculateHeight before computing x_pos.
	/// </summary>
	float CAM_y_Result = 0f;

	private Vector3 targetPosition;
	private Vector3 targetRotation;

	public void ForceMove(Transform camera_Transform) {
		targetPosition = Vector3.zero;
		if (mBall.instance.owner != null) {
			// With dampX -15 and offset 1, the camera lands 15 units further along +x than the
			// focus, and dampZ units lower in z.
			targetPosition = new Vector3 (mBall.instance.owner.transform.position.x - dampX * MatchCamera.instance._Player_Offset, cameraHeight, mBall.instance.owner.transform.position.z - dampZ);
		} else {
			targetPosition = new Vector3 (mBall.instance.transform.position.x - dampX * MatchCamera.instance._Player_Offset, cameraHeight, mBall.instance.transform.position.z - dampZ);
		}
		camera_Transform.position = targetPosition;
		// Yaw is 270 times the offset, so an offset of -1 turns the camera to face the opposite
		// way.
		camera_Transform.eulerAngles = new Vector3(_Default_Rot_X,_Default_Rot_Y * MatchCamera.instance._Player_Offset , 0);
	}
		
	public void UpdateCameraPlaying(Transform camera_Transform) {
		// Out-of-bounds states take priority over every ball state and use their own camera path,
		// so the method returns early.
		if (MatchStateManager.instance.GetState() == MatchStateManager.Match_State.Ball_Out_Of_Bounds || MatchStateManager.instance.GetState() == MatchStateManager.Match_State.Ball_Out_Of_Bounds_Waiting) {
			_Current_Camera_Target = MatchStateManager.instance.GetOutOfBoundsPosition ();
			UpdateOutOfBoundsCamera ();
			return;
		}
		// Later branches run only when earlier ones fail: the owner first, then the pass receiver,
		// then the ball in flight, then the input player while the ball object is inactive,
		// otherwise the ball.
		if (mBallStateManager.instance.GetState () == mBallStateManager.Ball_State.Owned) {
			_Current_Camera_Target = mBall.instance.owner.transform.position;
		} else if (mBallStateManager.instance.GetState () == mBallStateManager.Ball_State.Passing) {
			_Current_Camera_Target = mBallStateManager.instance.GetPassTarget ().transform.position;
		} else if (mBallStateManager.instance.GetState () == mBallStateManager.Ball_State.Shooting) { 
			_Current_Camera_Target = mBall.instance.transform.position;
		} else if (mBall.instance.gameObject.activeSelf == false && MatchController.instance.GetInputPlayer() != null) { // focus the camera on the input player during kickoffs
			_Current_Camera_Target = MatchController.instance.GetInputPlayer ().transform.position;
		} else {
			_Current_Camera_Target = mBall.instance.transform.position;
		}
		UpdatePlayingCamera ();
	}

	public void TrySetDamp(float val) {
		cameraHeight = val;
		dampX = X_OFFSET - val;
	}

	public void EnterFaceOff(Transform camera_Transform) {
		// Any offset other than 1 places the camera at the negative end.
		if (MatchCamera.instance._Player_Offset == 1) {
			camera_Transform.position = new Vector3 (45.0f, 25.0f, 0.0f);
		} else {
			camera_Transform.position = new Vector3 (-45.0f, 25.0f, 0.0f);
		}
		camera_Transform.eulerAngles = new Vector3(30f, 270f * MatchCamera.instance._Player_Offset, 0f);
		_State = CameraState.FACEOFF;
		Camera.main.fieldOfView = FO_FOV;
	}

    public void ExitFaceOff(Transform camera_Transform) {
        EnterMidfield();
	}

    public void EnterMidfield() {
		_State = CameraState.MIDFIELD;
		_Start_Rot = Camera.main.transform.eulerAngles;
		isTransitioning = true;
		faceoffTimeStamp = Time.time;
		// Rotation is snapped here, while position and field of view are eased by
		// UpdatePlayingCamera until the camera is within 2 units of its target.
		Camera.main.transform.eulerAngles = new Vector3 (30f, 270f * MatchCamera.instance._Player_Offset, 0f);
    }

	/// <summary>
	/// Same steps as UpdatePlayingCamera but with wider limits: x up to ±90 and z within ±20,
	/// instead of ±85 and ±15, and the field of view is left unchanged.
	/// </summary>
	public void UpdateOutOfBoundsCamera() {
		Vector3 p = _Current_Camera_Target;
		p = new Vector3(p.x, 0, p.z);
		float x_pos = _Current_Camera_Target.x;
		float cam_y = 0f;
		// The sign of the focus x picks the net used for height: Local_Net for positive x,
		// Visitor_Net otherwise.
		if (_Current_Camera_Target.x > 0f) {
			cam_y = CalculateHeight (MatchController.instance.Local_Net.transform.position);
		} else {
			cam_y = CalculateHeight (MatchController.instance.Visitor_Net.transform.position);
		}
		// Set the front of the camera box to some max value to allow our player to run freely on the field (depending on a few variables like height)
		x_pos = 30f + ENDFIELD_UPFIELD_X * Mathf.Abs(CAM_y_Result);

		// close the camera off so that the offensive team can't see into the backbox of the defensive team
		x_pos *= MatchCamera.instance._Player_Offset;
		// The inner x limit grows with the height factor, from 10 at factor 0 to 15 at factor 1.
		float x_pos_max = ENDFIELD_UPFIELD_X + ENDFIELD_MAX_DEPTH * Mathf.Abs(CAM_y_Result);
		if (MatchCamera.instance._Player_Offset == 1) {
			// For offset 1 the x range is [x_pos_max, 90]. For example, factor 0.5 gives x_pos 35
			// and x_pos_max 12.5, so a focus at x 20 puts the camera at 55.
			p = new Vector3 (Mathf.Clamp(_Current_Camera_Target.x + x_pos, x_pos_max, 90), cam_y, Mathf.Clamp(p.z, -20.0f, 20.0f));
		} else {
			p = new Vector3 (Mathf.Clamp(_Current_Camera_Target.x + x_pos, -90.0f, x_pos_max), cam_y, Mathf.Clamp(p.z, -20.0f, 20.0f));
		}

		// Extend the camera away from kickers, into the endzone
		if (mBall.instance.owner != null && mBall.instance.owner.GetPlayer().GetFormationPosition() != mFormationManager.Position_Names.Goalie) {
			if (MatchCamera.instance._Player_Offset == 1 && mBall.instance.owner.GetPlayer()._Team.GetID() == 1) {
				p = p + new Vector3 (ENDFIELD_UPFIELD_X, 0, 0);
			} else if (MatchCamera.instance._Player_Offset == -1 && mBall.instance.owner.GetPlayer()._Team.GetID() == 0) {
				p = p - new Vector3 (ENDFIELD_UPFIELD_X, 0, 0);
			}
		}

		// Both branches ease with faceOffSmoothTime, and the transition flag is cleared only once
		// the camera is within 2 units.
		if (isTransitioning) {
			Camera.main.transform.position = Vector3.SmoothDamp(Camera.main.transform.position, p, ref velocity, faceOffSmoothTime);
			float facter = (Time.time - faceoffTimeStamp) / faceOffSmoothTime;
			if (Vector3.Distance(Camera.main.transform.position, p) < 2f) {
				isTransitioning = false;
			}
		} else {
			Camera.main.transform.position = Vector3.SmoothDamp(Camera.main.transform.position, p, ref velocity, faceOffSmoothTime);
		}
	}

	// update the position of the camera in game
	public void UpdatePlayingCamera() {
		Vector3 p = _Current_Camera_Target;
		p = new Vector3 (p.x, 0, p.z);
		float x_pos = _Current_Camera_Target.x;
		float cam_y = 0f;
		if (_Current_Camera_Target.x > 0f) {
			cam_y = CalculateHeight (MatchController.instance.Local_Net.transform.position);
		} else {
			cam_y = CalculateHeight (MatchController.instance.Visitor_Net.transform.position);
		}
		// Set the front of the camera box to some max value to allow our player to run freely on the field (depending on a few variables like height)
		x_pos = 30f + ENDFIELD_UPFIELD_X * Mathf.Abs(CAM_y_Result);

		// close the camera off so that the offensive team can't see into the backbox of the defensive team
		x_pos *= MatchCamera.instance._Player_Offset;
		// With CAM_y_Result 0.7, x_pos is 30 + 7 = 37 (times the offset) and x_pos_max is 10 + 3.5
		// = 13.5.
		float x_pos_max = ENDFIELD_UPFIELD_X + ENDFIELD_MAX_DEPTH * Mathf.Abs(CAM_y_Result);
		if (MatchCamera.instance._Player_Offset == 1) {
			// For offset 1, a focus at x 20 gives clamp(57, 13.5, 85) = 57, and z is kept within
			// ±15. For offset -1 the x range is [-85, x_pos_max].
			p = new Vector3 (Mathf.Clamp(_Current_Camera_Target.x + x_pos, x_pos_max, 85), cam_y, Mathf.Clamp(p.z, -ENDFIELD_MAX_WIDTH, ENDFIELD_MAX_WIDTH));
		} else {
			p = new Vector3 (Mathf.Clamp(_Current_Camera_Target.x + x_pos, -85f, x_pos_max), cam_y, Mathf.Clamp(p.z, -ENDFIELD_MAX_WIDTH, ENDFIELD_MAX_WIDTH));
		}

		// Extend the camera away from kickers, into the endzone
		if (mBall.instance.owner != null && mBall.instance.owner.GetPlayer().GetFormationPosition() != mFormationManager.Position_Names.Goalie) {
			// The 10-unit push applies only when the carrier is not a goalie and the team ID
			// matches the offset: team 1 with offset 1 pushes toward +x, and team 0 with offset -1
			// pushes toward -x.
			if (MatchCamera.instance._Player_Offset == 1 && mBall.instance.owner.GetPlayer()._Team.GetID() == 1) {
				p = p + new Vector3 (ENDFIELD_UPFIELD_X, 0, 0);
			} else if (MatchCamera.instance._Player_Offset == -1 && mBall.instance.owner.GetPlayer()._Team.GetID() == 0) {
				p = p - new Vector3 (ENDFIELD_UPFIELD_X, 0, 0);
			}
		}

		if (isTransitioning) {
			Camera.main.transform.position = Vector3.SmoothDamp(Camera.main.transform.position, p, ref velocity, faceOffSmoothTime);
			float facter = (Time.time - faceoffTimeStamp) / faceOffSmoothTime;
			// Mathf.Lerp clamps the factor, so the field of view moves from 30 to 20 over
			// faceOffSmoothTime, 0.5 s by default, and then holds at 20.
			Camera.main.fieldOfView = Mathf.Lerp(FO_FOV, DEFAULT_FOV, facter);
			if (Vector3.Distance(Camera.main.transform.position, p) < 2f) {
				isTransitioning = false;
				// Snaps to the final value in case the camera arrives before the factor reaches 1.
				Camera.main.fieldOfView = DEFAULT_FOV;
			}
		} else {
			Camera.main.transform.position = Vector3.SmoothDamp(Camera.main.transform.position, p, ref velocity, faceOffSmoothTime);
		}
	}

	// calculate the height of the camera based on the distance of the camera target to the net
	private float CalculateHeight(Vector3 _Net_Pos) {
		// Height starts at 20 and rises by at most ENDFIELD_MAX_DEPTH, so the result always lies
		// in 20..25.
		float y = 20.0f;
		// Measures the distance beyond 5 units and clamps it to 0..10, so a focus 12 units from
		// the net gives 7.
		float net_Dist = Vector3.Distance (_Current_Camera_Target, _Net_Pos) - ENDFIELD_MAX_DEPTH;
		if (net_Dist >= ENDFIELD_UPFIELD_X) {
			net_Dist = ENDFIELD_UPFIELD_X;
		} else if (net_Dist < 0f)  {
			net_Dist = 0f;
		}
		// A focus past the net, further out than the net on the same side of zero, counts as the
		// full 10.
		if (_Current_Camera_Target.x > 0f && _Current_Camera_Target.x > _Net_Pos.x) {
			net_Dist = ENDFIELD_UPFIELD_X;
		} else if (_Current_Camera_Target.x < 0f && _Current_Camera_Target.x < _Net_Pos.x) {
			net_Dist = ENDFIELD_UPFIELD_X;
		}
		// Example: a distance of 7 gives CAM_y_Result 0.7 and height 23.5.
		CAM_y_Result = (net_Dist / ENDFIELD_UPFIELD_X);
		y += ENDFIELD_MAX_DEPTH * (CAM_y_Result);
		return y;
	}
}
