/*
 * Singleton component that moves its own transform by handing every camera action to a swappable
 * camera interface, starting with mMatchCamera in Awake. Callers replace the interface through
 * SetCameraInterface, which also records a side sign for the local player. Update feeds the
 * interface each frame only in the four match states listed there.
 */
using UnityEngine;

public class MatchCamera : MonoBehaviour {
	public static MatchCamera instance;

	private mCameraInterface camera_Interface;
	public int _Player_Offset = 1;

	void Awake () {
		instance = this;
		camera_Interface = new mMatchCamera ();
	}

	public void SetCameraInterface (mCameraInterface n_Interface) {
		camera_Interface = n_Interface;
		// Player ID 1 gets offset -1 and any other ID gets 1; MatchController.InitScene reads this
		// sign to choose the logo rotation.
		if (GameController.instance.GetPlayerID () == 1) {
			_Player_Offset = -1;
		} else {
			_Player_Offset = 1;
		}
	}

	public void EnterFaceOff () {
		camera_Interface.EnterFaceOff (transform);
	}

	public void ExitFaceOff () {
		camera_Interface.ExitFaceOff (transform);
	}

	public void ForceCamera () {
		camera_Interface.ForceMove (transform);
	}

	void Update () {
		switch (MatchStateManager.instance.GetState ()) {
		case MatchStateManager.Match_State.Playing:
			UpdatingPlaying ();
			break;
		case MatchStateManager.Match_State.Start:
			UpdatingPlaying ();
			break;
		case MatchStateManager.Match_State.Face_Off_Free:
			UpdatingPlaying ();
			break;
		case MatchStateManager.Match_State.Ball_Out_Of_Bounds:
			UpdatingPlaying ();
			break;
		}
	}

	void UpdatingPlaying () {
		camera_Interface.UpdateCameraPlaying (transform);
	}

	public void SetToFive () {
		camera_Interface.TrySetDamp (5f);
	}

	public void SetToTen () {
		camera_Interface.TrySetDamp (10f);
	}

	public void SetToFifteen () {
		camera_Interface.TrySetDamp (15f);
	}

	public void SetToTwenty () {
		camera_Interface.TrySetDamp (20f);
	}

	public void SetToTwentyFive () {
		camera_Interface.TrySetDamp (25f);
	}
}
