/*
 * Runs match input and per-frame match bookkeeping as a scene singleton, with the active match
 * interface from GameController supplying teams, AI updates and scene setup. Update forwards each
 * frame to that interface, refreshes the pass target and shows the match state name. The A and B
 * handlers come in down/up pairs that share the isPassDown, isShotDown and isBlockDown flags, so
 * each up call acts on what the matching down call started and then clears the flags.
 * SetInputPlayer and ResetButtonStates keep the controlled player, its screen and the button
 * labels in step.
 */
using UnityEngine;
using System.Collections.Generic;

public class MatchController : MonoBehaviour {
	public static MatchController instance;

	public Transform Ball_Start;
	public Transform Ball_Visitor_Forward;
	public Transform Ball_Visitor_Back;
	public Transform Ball_Local_Forward;
	public Transform Ball_Local_Back;
	public GameObject Running_Module_Objects;

	[HideInInspector]
	private mPlayerControl active_player;
	[HideInInspector]
	private mPlayerControl _Last_Active_Player;

	public mBall match_Ball;
	public mNet Visitor_Net;
	public mNet Local_Net;
	public BoxCollider _Local_Zone;
	public BoxCollider _Visitor_Zone;
	public BoxCollider _Mid_Field;

	private bool isPassDown;
	/// <summary>
	/// Set by BTriggerDown when the controlled player holds the ball, it routes BTriggerUp to the
	/// shot branch; BTriggerUp and ResetButtonStates clear it.
	/// </summary>
	private bool isShotDown;
	/// <summary>
	/// Set when a check begins against an opponent's possession or pass, it routes BTriggerUp to
	/// the branch that finishes the check.
	/// </summary>
	private bool isBlockDown;

	public int _Local_Score;
	public int _Visitor_Score;
	public bool CameraIsAerial;
	/// <summary>
	/// Plain flag exposed through IsBallTurnedOver and SetBallTurnOver; this class writes it only
	/// through SetBallTurnOver.
	/// </summary>
	private bool isFreshlyTurnedOver;

	public LineRenderer _Pass_Line;
	/// <summary>
	/// UpdatePassLine rewrites this every frame while the local team holds the ball in Playing or
	/// Start, and leaves its last value otherwise.
	/// </summary>
	public mPlayerControl _Current_Pass_Target;
	private float Time_Since_Last_Pass_Scan;

	public Material _Logo_Home;
	public Material _Logo_Visitor;
	public GameObject _Logo_Home_Obj;
	public GameObject _Logo_Visitor_Obj;
	public GameObject _Shooting_Mini_UI;
	public GameObject _Scrim_UI;

	private bool isFastBreak;

	public List<mPlayerControl> Local_Team = new List<mPlayerControl> ();
	public List<mPlayerControl> Visitor_Team = new List<mPlayerControl> ();
	public Vector3 shooting_Input = Vector3.zero;

	public bool GetIsFastBreak () {
		return isFastBreak;
	}

	public void SetIsFastBreak (bool b) {
		isFastBreak = b;
	}

	/// <summary>
	/// Registers the singleton and starts with the score zeroed and the pass line, shooting
	/// mini-game panel and scrim panel hidden; the shooting mini-game's InitScene shows its panel
	/// later.
	/// </summary>
	void Awake () {
		instance = this;
		ResetScore ();
		_Pass_Line.gameObject.SetActive (false);
		instance._Shooting_Mini_UI.SetActive (false);
		instance._Scrim_UI.SetActive (false);
	}

	void Start () {
		// Hands off to the active interface; the mini-games here create both teams there and set
		// the match state to Init.
		GameController.instance.active_Interface.Start ();
	}

	public void ResetScore () {
		_Local_Score = 0;
		_Visitor_Score = 0;
	}

	void Update () {
		// Q triggers a dodge only while a player is under control; ClickDodgeButton repeats the
		// null check for direct callers.
		if (Input.GetKeyDown (KeyCode.Q) && instance.GetInputPlayer () != null) {
			ClickDodgeButton ();
		}

		GameController.instance.active_Interface.UpdateMatchInterface ();
		UpdatePassLine ();
		mMatchUI.instance._Match_State_Text.text = MatchStateManager.instance.GetState ().ToString ();
	}

	public void ClickDodgeButton () {
		if (GetInputPlayer () != null) {
			instance.GetInputPlayer ().event_Manager.TriggerDodge ();
		}
	}

	public void GenerateNetworkBall (Transform Ball_Transform) {
		// Photon creates the ball at the origin in group 0, and it is then moved and turned to
		// match the given spawn marker. Both ball builders overwrite match_Ball, so only the
		// newest ball is tracked here.
		GameObject newBall = PhotonNetwork.Instantiate ("NetworkBall", new Vector3 (0f, 0f, 0f), Quaternion.identity, 0);
		match_Ball = newBall.GetComponent<mBall> ();
		match_Ball.transform.position = Ball_Transform.position;
		match_Ball.transform.eulerAngles = Ball_Transform.eulerAngles;
	}

	public void GenerateBall (Transform Ball_Transform) {
		// Local-only counterpart of GenerateNetworkBall, loading the prefab named Ball from
		// Resources.
		GameObject newBall = Instantiate (Resources.Load ("Ball")) as GameObject;
		match_Ball = newBall.GetComponent<mBall> ();
		match_Ball.transform.position = Ball_Transform.position;
		match_Ball.transform.eulerAngles = Ball_Transform.eulerAngles;
	}

	public void ToggleCamera () {
		// A fresh interface is built on each toggle, SetCameraInterface recomputes the player
		// offset, and ForceCamera calls the new interface's ForceMove right away instead of
		// waiting for the next Update.
		CameraIsAerial = !CameraIsAerial;
		if (CameraIsAerial) {
			MatchCamera.instance.SetCameraInterface (new mAerialCamera ());
			MatchCamera.instance.ForceCamera ();
		} else {
			MatchCamera.instance.SetCameraInterface (new mMatchCamera ());
			MatchCamera.instance.ForceCamera ();
		}
	}

	public void SetInputPlayer (mPlayerControl player) {
		// Only players on the local user's team, matched by team ID, can be given control; null is
		// accepted and clears control.
		if (player != null && player.GetPlayer ()._Team.GetID () != GameController.instance.GetPlayerID ()) {
			return;
		}

		// The old player is reset (his screen cancelled) and remembered before the switch.
		if (active_player != null) {
			active_player.movement_Manager.ResetToDefaultState ();
			_Last_Active_Player = active_player;
			// ResetButtonStates must run before active_player changes, because it cancels the
			// screen of whoever GetInputPlayer returns; after the switch it would hit the new
			// player and leave the old one screening.
			instance.ResetButtonStates ();
		}

		active_player = player;

		if (active_player != null) {
			// The new player is put into the general movement state and, if already screening, has
			// that screen cancelled so it starts without one.
			active_player.movement_Manager.SetToGeneral ();
			if (active_player.isBlocking) {
				active_player.event_Manager.CancleScreen ();
			}
		}
	}

	public mPlayerControl GetInputPlayer () {
		return active_player;
	}

	public mPlayerControl GetLastInputPlayer () {
		return _Last_Active_Player;
	}

	public void InitScene () {
		// An empty flag ID falls back to a fixed default icon, and the visitor logo also falls
		// back when there is no enemy team data.
		if (GameController.instance._Team_Data._Team_Flag_ID != string.Empty) {
			_Logo_Home.mainTexture = mIconManager.instance.GetIcon (GameController.instance._Team_Data._Team_Flag_ID).texture;
		} else {
			_Logo_Home.mainTexture = mIconManager.instance.GetIcon ("LEOPARD_1").texture;
		}

		// Offset 1 (any player ID other than 1) gives both logos a Z rotation of 180; offset -1
		// gives them 0.
		if (MatchCamera.instance._Player_Offset == 1) {
			_Logo_Home_Obj.transform.localEulerAngles = new Vector3 (180f, 0f, 180f);
			_Logo_Visitor_Obj.transform.localEulerAngles = new Vector3 (180f, 0f, 180f);
		} else {
			_Logo_Home_Obj.transform.localEulerAngles = new Vector3 (180f, 0f, 0f);
			_Logo_Visitor_Obj.transform.localEulerAngles = new Vector3 (180f, 0f, 0f);
			Debug.Log (_Logo_Visitor_Obj.transform.eulerAngles);
		}

		if (GameController.instance.enemy_Team_Data != null) {
			if (GameController.instance.enemy_Team_Data._Team_Flag_ID != string.Empty) {
				_Logo_Visitor.mainTexture = mIconManager.instance.GetIcon (GameController.instance.enemy_Team_Data._Team_Flag_ID).texture;
			} else {
				_Logo_Visitor.mainTexture = mIconManager.instance.GetIcon ("GRIFFON_1").texture;
			}
		} else {
			_Logo_Visitor.mainTexture = mIconManager.instance.GetIcon ("GRIFFON_1").texture;
		}

		mMatchUI.instance.InitializeUICanvas ();
		mMatchUI.instance.DisableShadows ();
	}

	public void BackToMainMenu () {
		GameController.instance.LoadMenuScene ();
	}

	public void StealBallCheat () {
		// Sends the ball to the other side. With no owner or an owner from team ID 1 it goes to
		// the local team's Midfielder_1, otherwise to the visitor's Midfielder_1, and the ball is
		// released before the forced change in both cases.
		if (mBall.instance.owner == null || mBall.instance.owner.GetPlayer ()._Team.GetID () == 1) {
			mBall.instance.ReleaseBall ();
			mBall.instance.ForceBallChange (GameController.instance.active_Interface.GetLocalTeam ().Midfielder_1.GetObject ());
		} else {
			mBall.instance.ReleaseBall ();
			mBall.instance.ForceBallChange (GameController.instance.active_Interface.GetVisitorTeam ().Midfielder_1.GetObject ());
		}
	}

	public int GetLocalScore () {
		return _Local_Score;
	}

	public int GetVisitorScore () {
		return _Visitor_Score;
	}

	public void BTriggerDown () {
		// B is ignored during face-off phases and while the local team's own shot or pass is in
		// flight; && binds tighter than ||, so each of the last two clauses pairs a ball state
		// with the team that started it.
		if (MatchStateManager.instance.GetState () == MatchStateManager.Match_State.Face_Off
			|| MatchStateManager.instance.GetState () == MatchStateManager.Match_State.Face_Off_Struggle
			|| (mBallStateManager.instance.GetState () == mBallStateManager.Ball_State.Shooting && mBallStateManager.instance._Last_Shooting_Data._Shooter.GetPlayer ()._Team.GetID () == GameController.instance.GetPlayerID ()
				|| mBallStateManager.instance.GetState () == mBallStateManager.Ball_State.Passing && mBallStateManager.instance.GetPassData ()._Origin.GetPlayer ()._Team.GetID () == GameController.instance.GetPlayerID ())) {
			return;
		}

		// Shot path: when the local team holds the ball, the press is used up here even if the
		// controlled player is not the carrier, so it never falls through to a check.
		if (!isShotDown && mBall.instance.owner != null && mBall.instance.owner.GetPlayer ()._Team.GetID () == GameController.instance.GetPlayerID ()) {
			if (mBallStateManager.instance.GetState () == mBallStateManager.Ball_State.Owned && instance.GetInputPlayer () == mBall.instance.owner) {
				// Only a carrier in CONTROLLING starts the shot meter; isShotDown is set either
				// way so BTriggerUp can still turn a dodging carrier's release into a quick shot.
				if (mBall.instance.owner.stateManager.getState () == mPlayerStateManager.mPlayerState.CONTROLLING) {
					mBall.instance.owner.stateManager.isAwaitingShotReponse = true;
					mVisualMeter.instance.SetShotBarStart ();
				}
				isShotDown = true;
			}
			return;
		}

		if (!isBlockDown && GetInputPlayer () != null) {
			// Check path: an opponent holds the ball or an opponent's pass is in flight, so the
			// check meter starts and the controlled player begins screening.
			if (mBall.instance.owner != null && mBall.instance.owner.GetPlayer ()._Team.GetID () != GameController.instance.GetPlayerID ()
				|| mBallStateManager.instance.GetState () == mBallStateManager.Ball_State.Passing && mBallStateManager.instance.GetPassData ()._Origin.GetPlayer ()._Team.GetID () != GameController.instance.GetPlayerID ()) {
				mVisualMeter.instance.SetCheckBar ();
				GetInputPlayer ().event_Manager.BeginScreen ();
				isBlockDown = true;
			}
		}
	}

	public void BTriggerUp () {
		// Shot release: a dodging carrier fires a quick shot, and any other carrier still awaiting
		// a shot completes the meter.
		if (mBall.instance.owner != null && isShotDown) {
			if (mBall.instance.owner.stateManager.getState () == mPlayerStateManager.mPlayerState.DODGING) {
				// The on-screen stick sets the direction unless the Horizontal/Vertical axes are
				// non-zero, which replace it; the 2D value (x, y) becomes the ground vector (x, 0,
				// y). Example: axes (1, 1) give about (0.71, 0, 0.71) after normalising, and with
				// no input at all the result stays zero.
				Vector3 shotDirection = UltimateJoystick.GetPosition ("L_Joystick");
				float horizontal = Input.GetAxis ("Horizontal");
				float vertical = Input.GetAxis ("Vertical");
				if (horizontal != 0f || vertical != 0f) {
					shotDirection = new Vector2 (horizontal, vertical);
				}
				shotDirection = new Vector3 (shotDirection.x, 0f, shotDirection.y).normalized;
				mBall.instance.owner.stateManager.SetQuickShot (shotDirection);
			} else if (mBall.instance.owner.stateManager.isAwaitingShotReponse) {
				mVisualMeter.instance.SetShotbarComplete ();
			}
		} else if (isBlockDown) {
			mVisualMeter.instance.SetCheckBarComplete ();
			if (GetInputPlayer () != null) {
				GetInputPlayer ().event_Manager.EndScreen ();
				GetInputPlayer ().event_Manager.CastPoke ();
			} else {
				GetLastInputPlayer ().event_Manager.EndScreen ();
			}
		}

		// Both flags clear on every release, so nothing happens on the next up call unless a new
		// press comes first.
		isShotDown = isBlockDown = false;
	}

	public void ATriggerDown () {
		isPassDown = true;
	}

	public void ATriggerUp () {
		// On release of A, any face-off phase turns it into the face-off stick click. When the
		// local team has the ball it opens the pass UI unless a shot is being awaited, and
		// otherwise it switches control to the closest player.
		if (MatchStateManager.instance.GetState () == MatchStateManager.Match_State.Face_Off_Struggle
			|| MatchStateManager.instance.GetState () == MatchStateManager.Match_State.Face_Off
			|| MatchStateManager.instance.GetState () == MatchStateManager.Match_State.Face_Off_Free) {
			mFaceOffUI.instance.ClickRJoystick ();
		} else if (mBall.instance.owner != null && mBall.instance.owner.GetPlayer ()._Team.GetID () == GameController.instance.GetPlayerID ()) {
			if (!mBall.instance.owner.stateManager.isAwaitingShotReponse) {
				MatchInputManager.instance.ActivatePassButtonUI ();
			}
		} else {
			MatchInputManager.instance.ChangeToClosestPlayer ();
		}

		isPassDown = false;
	}

	public bool IsBallTurnedOver () {
		return isFreshlyTurnedOver;
	}

	public void SetBallTurnOver (bool b) {
		isFreshlyTurnedOver = b;
	}

	public void ReturnToMainMenu () {
		GameController.instance.LoadMenuScene ();
	}

	public void UpdatePassLine () {
		// Pass aiming runs only in Playing or Start with the local team holding the ball; every
		// other case drops to the bottom and hides the line.
		if (MatchStateManager.instance.GetState () == MatchStateManager.Match_State.Playing || MatchStateManager.instance.GetState () == MatchStateManager.Match_State.Start) {
			if (mBall.instance && mBall.instance.owner != null && mBall.instance.owner.GetPlayer ()._Team.GetID () == GameController.instance.GetPlayerID ()) {
				if (!_Pass_Line.gameObject.activeSelf) {
					mPassLineManager.instance.EnableLine ();
				}

				Vector3 joystick = UltimateJoystick.GetPosition ("L_Joystick");
				// Stick (x, y) maps to world (-y, 0, x), so pushing up points along -X and right
				// along +Z; W/S and A/D add unit steps on those same axes. Example: stick (0, 1)
				// plus D gives (-1, 0, 1).
				joystick = new Vector3 (-joystick.y, 0f, joystick.x);
				Vector3 passDirection = joystick;

				if (Input.GetKey (KeyCode.W)) {
					passDirection += new Vector3 (-1f, 0f, 0f);
				}
				if (Input.GetKey (KeyCode.S)) {
					passDirection += new Vector3 (1f, 0f, 0f);
				}
				if (Input.GetKey (KeyCode.A)) {
					passDirection += new Vector3 (0f, 0f, -1f);
				}
				if (Input.GetKey (KeyCode.D)) {
					passDirection += new Vector3 (0f, 0f, 1f);
				}

				float horizontal = Input.GetAxis ("Horizontal");
				float vertical = Input.GetAxis ("Vertical");
				// Non-zero axis input replaces both the stick and the keys, using the same
				// mapping.
				if (horizontal != 0f || vertical != 0f) {
					passDirection = new Vector3 (-vertical, 0f, horizontal);
				}

				// With no input, or with keys that cancel such as W with S, the carrier's facing
				// is used, so the target query always gets a non-zero direction.
				if (passDirection == Vector3.zero) {
					passDirection = mBall.instance.owner.transform.forward;
				}

				_Current_Pass_Target = mBall.instance.owner.event_Manager.GetPassTarget (passDirection.normalized);
				// Returning here skips the hide step below, so the line stays on while aiming.
				return;
			}
		}

		if (_Pass_Line.gameObject.activeSelf) {
			mPassLineManager.instance.DisableLine ();
		}
	}

	/// <summary>
	/// The controlled player's screen is cancelled even while B is held, as the flags below clear
	/// and BTriggerUp then has no check to finish.
	/// </summary>
	public void ResetButtonStates () {
		if (instance.GetInputPlayer () != null) {
			instance.GetInputPlayer ().event_Manager.CancleScreen ();
		}

		isBlockDown = isShotDown = isPassDown = false;
		mVisualMeter.instance.DisableShotBar ();

		// The labels follow the same split the A and B handlers use: TAP during face-off,
		// SWITCH/CHECK when the local team lacks the ball, PASS/SHOT when it has it.
		if (MatchStateManager.instance.GetState () == MatchStateManager.Match_State.Face_Off) {
			mMatchUI.instance.A_Button.text = "TAP";
			mMatchUI.instance.B_Button.text = string.Empty;
		} else if (mBall.instance.owner == null || mBall.instance.owner.GetPlayer ()._Team.GetID () != GameController.instance.GetPlayerID ()) {
			mMatchUI.instance.A_Button.text = "SWITCH";
			mMatchUI.instance.B_Button.text = "CHECK";
		} else {
			mMatchUI.instance.A_Button.text = "PASS";
			mMatchUI.instance.B_Button.text = "SHOT";
		}
	}

	public void SetStatsEven () {
		// The three presets change only the local Midfielder_1's SHOOTING and the visitor goalie's
		// REACTION, and each pair sums to 100: 50/50, 75/25 and 25/75.
		GameController.instance.active_Interface.GetLocalTeam ().Midfielder_1._Data.SHOOTING = 50;
		GameController.instance.active_Interface.GetVisitorTeam ().Goalie._Data.REACTION = 50;
	}

	public void SetStatsShooter () {
		GameController.instance.active_Interface.GetLocalTeam ().Midfielder_1._Data.SHOOTING = 75;
		GameController.instance.active_Interface.GetVisitorTeam ().Goalie._Data.REACTION = 25;
	}

	public void SetStatsGoalie () {
		GameController.instance.active_Interface.GetLocalTeam ().Midfielder_1._Data.SHOOTING = 25;
		GameController.instance.active_Interface.GetVisitorTeam ().Goalie._Data.REACTION = 75;
	}

	public void ClickPlayScrim () {
		// Restarts the match flow from Init unless the match is paused.
		if (MatchStateManager.instance.GetState () != MatchStateManager.Match_State.Paused) {
			MatchStateManager.instance.SetState (MatchStateManager.Match_State.Init);
		}
	}
}
