/*
 * Drives one player's body in the scene. Awake builds the movement, event and state managers and
 * caches the kit colors. Each frame it clears rigidbody velocity, ticks the state manager and,
 * while the match is in Start or Playing, ticks the AI brain. It also handles stamina knockouts
 * and regeneration. It attaches the ball to the stick, and swaps kit materials across mesh slots
 * 0, 1 and 3 and the stick. Photon RPCs on this object mirror another client's roster, team kit,
 * screens, pokes, tackles and ball drops. SetPlayer must run before the per-frame logic needs
 * _Player, and AddStick must run before anything touches the stick or _Stick_Mesh.
 */
using UnityEngine;
using UnityEngine.AI;

public class mPlayerControl : MonoBehaviour {

	private mPlayer _Player;


	public enum BALANCE_LEVEL {GREEN, ORANGE, RED}

	public Rigidbody rBody;
	public NavMeshAgent NM_Agent;
	public Transform stick_Point;

	private mStick stick_Ref;

	public MovementStateManager movement_Manager;
	public mStickPointManager stick_Point_References;
	public mPlayerEventManager event_Manager;

	public GameObject Model_Obj;
	public Animator _Animator;
	public mPlayerStateManager stateManager;

	public Transform Left_Hand_IK_Target;
	public bool UseLeftHandIK = true;
	private float _Time_Got_Ball;

	public string _NAME;
	public string _POSITION = string.Empty;

	public SkinnedMeshRenderer _Skinned_Mesh;
	private MeshRenderer _Stick_Mesh;
	private static float _DEFAULT_NAME_TIME = 3.5f;
	public Transform _Tackle_Center;

	private mFormationTether _Tether;

	private Color _Base_Color;
	private Color _Primary_Color;
	private Color _Secondary_Color;

	public string _Shortened_Name = string.Empty;

	public SkinnedMeshRenderer _Front_Number;
	public SkinnedMeshRenderer _Front_Number_Left;
	public SkinnedMeshRenderer _Front_Number_Right;

	public SkinnedMeshRenderer _Back_Number;
	public SkinnedMeshRenderer _Back_Number_Left;
	public SkinnedMeshRenderer _Back_Number_Right;

	public PlayerControl _Control;
	public CapsuleCollider _Collider;

	public bool isGoalie = false;
	public BoxCollider _Ball_Collider;

	/// <summary>
	/// Despite its name, this holds a match-time stamp. Update regenerates stamina only once more
	/// than one second of match time has passed since it.
	/// </summary>
	public float _TIME_SINCE_LAST_STAM_HIT = 0.00f;

	public bool isBlocking = false;
	public bool iFrames = false;


	public PhotonView _Photon_View;
	public mNetworkCharacter _Network_Character;
	public bool isNetworkCharacter = false;

	public GameObject _Shadow_Object;
	private bool isMovementPaused;

	private float _TIME_NAME_ACTIVE = 0.00f;
	private float _NAME_ACTIVE_TIME_STAMP = 0.00f;

	private float _Time_Since_Balance_Changed = 0.00f;

	void Awake(){
		// The PlayerControl sibling is required: it gets a back-reference to this control.
		// Material 0 must expose the three color properties read below.
		_Collider = this.gameObject.GetComponent<CapsuleCollider> ();

		movement_Manager = new MovementStateManager (this);
	
		event_Manager = new mPlayerEventManager (this);
		stateManager = new mPlayerStateManager (this);
		_Control = this.gameObject.GetComponent<PlayerControl> ();
		_Control._Player = this;

		// The cached colors are what the Set*Material methods stamp onto incoming materials, so
		// they are valid even before any Set*Color call.
		_Base_Color = _Skinned_Mesh.materials [0].GetColor ("_BaseColor");
		_Primary_Color = _Skinned_Mesh.materials [0].GetColor ("_RED_Mask_Color");
		_Secondary_Color = _Skinned_Mesh.materials [0].GetColor ("_GREEN_Mask_Color");

		_Front_Number.gameObject.SetActive (false);
		_Front_Number_Left.gameObject.SetActive (false);
		_Front_Number_Right.gameObject.SetActive (false);
	}

	public void TurnOffAllNumbers(){
		_Front_Number.gameObject.SetActive (false);
		_Front_Number_Left.gameObject.SetActive (false);
		_Front_Number_Right.gameObject.SetActive (false);

		_Back_Number.gameObject.SetActive (false);
		_Back_Number_Left.gameObject.SetActive (false);
		_Back_Number_Right.gameObject.SetActive (false);
	}
	void Start () {
		// The agent still plans and moves, but it never turns the transform itself.
		NM_Agent.updateRotation = false;
		if (GetPlayer () != null) {
			if (GetPlayer ()._Team.GetID () == 0) {
				// Area mask bits: team 0 gets 1+2+4 = 7, and any other team gets 1+2+8 = 11. Both
				// share areas 0 and 1, and each team has one area of its own.
				NM_Agent.areaMask = (1 << 0) | (1 << 1) | (1 << 2);
			} else {
				NM_Agent.areaMask = (1 << 0) | (1 << 1) | (1 << 3);
			}
		}
			if (mMatchUI.instance != null) {
				mMatchUI.instance.AddShadow (this);
			}
		// Online, a player whose team ID differs from the local player ID has its agent stopped,
		// so local navigation never moves it. This line reads _Player directly, so it must already
		// be set.
		if (GameController.instance.active_Interface.isOnlineGame () && _Player._Team.GetID () != GameController.instance.GetPlayerID ()) {
			NM_Agent.isStopped = true;
		}
		_TIME_SINCE_LAST_STAM_HIT = 0f;
	}

	public void PauseControl(){
		// Players of the other team in an online game are never paused here. For all others, three
		// flags are set together so that Move, the agent and LateUpdate all stop.
		if (GameController.instance.active_Interface.isOnlineGame () && _Player._Team.GetID () != GameController.instance.GetPlayerID ()) {
			return;
		}
		NM_Agent.isStopped = true;
		isMovementPaused = true;
		movement_Manager.PauseUpdate = true;
	
	}

	public void ResumeControl(){
		if (GameController.instance.active_Interface.isOnlineGame () && _Player._Team.GetID () != GameController.instance.GetPlayerID ()) {
			return;
		}
		NM_Agent.isStopped = false;
		isMovementPaused = false;
		movement_Manager.PauseUpdate = false;
		// Resetting the destination to the current spot keeps the agent from walking back toward a
		// target set before the pause. The velocity average is cleared for the same reason.
		NM_Agent.destination = this.transform.position;
		movement_Manager.ResetVelocityAverage ();

	}

	public void SetTether(mFormationTether n_Tether){_Tether = n_Tether; }
	public mFormationTether GetTether() {return _Tether;}

	/// <summary>
	/// Slots 0, 1 and 3 are the upper, lower and head materials, as the setters below show. Slot 2
	/// is never recolored. The stick mesh is included, so AddStick must have run.
	/// </summary>
	public void SetBaseColor(UnityEngine.Color color){
		_Base_Color = color;
		_Skinned_Mesh.materials [0].SetColor ("_BaseColor", color);
		_Skinned_Mesh.materials [1].SetColor ("_BaseColor", color);
		_Skinned_Mesh.materials [3].SetColor ("_BaseColor", color);
		_Stick_Mesh.material.SetColor ("_BaseColor", color);
	}

	public void SetPrimaryColor(UnityEngine.Color color){
		_Primary_Color = color;
		_Skinned_Mesh.materials [0].SetColor ("_RED_Mask_Color", _Primary_Color);
		_Skinned_Mesh.materials [1].SetColor ("_RED_Mask_Color", _Primary_Color);
		_Skinned_Mesh.materials [3].SetColor ("_RED_Mask_Color", _Primary_Color);
		_Stick_Mesh.materials [0].SetColor ("_RED_Mask_Color", _Primary_Color);
	}

	public void SetSecondaryColor(UnityEngine.Color color){
		_Secondary_Color = color;
		_Skinned_Mesh.materials [0].SetColor ("_GREEN_Mask_Color", _Secondary_Color);
		_Skinned_Mesh.materials [1].SetColor ("_GREEN_Mask_Color", _Secondary_Color);
		_Skinned_Mesh.materials [3].SetColor ("_GREEN_Mask_Color", _Secondary_Color);
		_Stick_Mesh.materials [0].SetColor ("_GREEN_Mask_Color", _Secondary_Color);
	}

	public void SetUpperMaterial(Material _Mat){
		// This mutates the passed Material itself, so every other renderer that shares that asset
		// changes color too.
		_Mat.SetColor ("_BaseColor", _Base_Color);
		_Mat.SetColor ("_GREEN_Mask_Color", _Secondary_Color);
		_Mat.SetColor ("_RED_Mask_Color", _Primary_Color);
		// Unity's materials getter returns a copy of the array, so the slot is replaced in the
		// copy and the whole array is assigned back.
		Material[] n_New_Mat = _Skinned_Mesh.materials;
		n_New_Mat [0] = _Mat;
		_Skinned_Mesh.materials = n_New_Mat;
	}
	/// <summary>
	/// The WithoutColor variants keep whatever colors the given material already has.
	/// </summary>
	public void SetUpperMaterialWithoutColor(Material _Mat){
		Material[] n_New_Mat = _Skinned_Mesh.materials;
		n_New_Mat [0] = _Mat;
		_Skinned_Mesh.materials = n_New_Mat;
	}
	public void SetLowerMaterial(Material _Mat){
		_Mat.SetColor ("_BaseColor", _Base_Color);
		_Mat.SetColor ("_GREEN_Mask_Color", _Secondary_Color);
		_Mat.SetColor ("_RED_Mask_Color", _Primary_Color);
		Material[] n_New_Mat = _Skinned_Mesh.materials;
		n_New_Mat [1] = _Mat;
		_Skinned_Mesh.materials = n_New_Mat;
	}
	public void SetLowerMaterialWithoutColor(Material _Mat){
		Material[] n_New_Mat = _Skinned_Mesh.materials;
		n_New_Mat [1] = _Mat;
		_Skinned_Mesh.materials = n_New_Mat;
	}
	public void SetHeadMaterial(Material _Mat){
		_Mat.SetColor ("_BaseColor", _Base_Color);
		_Mat.SetColor ("_GREEN_Mask_Color", _Secondary_Color);
		_Mat.SetColor ("_RED_Mask_Color", _Primary_Color);
		Material[] n_New_Mat = _Skinned_Mesh.materials;
		n_New_Mat [3] = _Mat;
		_Skinned_Mesh.materials = n_New_Mat;
	}
	public void SetHeadMaterialWithoutColor(Material _Mat){
		Material[] n_New_Mat = _Skinned_Mesh.materials;
		n_New_Mat[3] = _Mat;
		_Skinned_Mesh.materials = n_New_Mat;
	}
	public void SetStickMaterial(Material _Mat){
		_Mat.SetColor ("_BaseColor", _Base_Color);
		_Mat.SetColor ("_GREEN_Mask_Color", _Secondary_Color);
		_Mat.SetColor ("_RED_Mask_Color", _Primary_Color);
		_Stick_Mesh.material = _Mat;
	}

	public void SetStickMaterialWithoutColor(Material _Mat){
		_Stick_Mesh.material = _Mat;
	}

	public void SetPlayer(mPlayer n_Player){
		_Player = n_Player;
		// _Data must be set on the player before this call, because its display name and stats are
		// read at once.
		SetShortenedName (_Player._Data._Display_Name);
		movement_Manager.UpdateSpeedWithStats ();
	}
	public void SetShortenedName(string _N){
		// A name of exactly two words keeps the second, so "First Last" gives "Last". Any other
		// count keeps the first word, so "A B C" gives "A". An empty string gives an empty result.
		string[] spNames = _N.Split (' ');
		if (spNames.Length == 2) {
			_Shortened_Name = spNames [1];
		} else {
			_Shortened_Name = spNames [0];
		}

	}
	public mPlayer GetPlayer(){ return _Player; }

	public void MoveToPosition(Vector3 position){
		this.gameObject.transform.position = position;
	}


	public void AddBallToPlayer(){
		// Parenting to the stick's ball point with a zero local offset makes the ball follow the
		// stick each frame.
		mBall.instance.transform.parent = stick_Ref.Ball_Point;
		mBall.instance.transform.localPosition = Vector3.zero;

		// Goalies keep their current movement mode. Everyone else switches to general movement on
		// gaining the ball.
		if (_Player.GetFormationPosition () != mFormationManager.Position_Names.Goalie) {
			movement_Manager.SetToGeneral ();
		}
		// GetBallHeldTime measures from this stamp.
		_Time_Got_Ball = Time.time;
	}

	public void ReleaseballFromPlayer(){
		// The ball is detached at its current world position. No velocity or new position is given
		// here.
		mBall.instance.transform.parent = null;
		this.stateManager.isAwaitingShotReponse = false;
	}

	public void AddStick(string stick_ID){
		// The stick prefab is loaded by resource name. The IK hand target and the stick renderer
		// used by the color setters both come from it.
		GameObject n_Object = GameObject.Instantiate (Resources.Load (stick_ID)) as GameObject;
		stick_Ref = n_Object.GetComponent<mStick> ();
		stick_Ref.LinkToPlayer (this);
		Left_Hand_IK_Target = stick_Ref.r_Hand;
		_Stick_Mesh = stick_Ref.Model_Obj.GetComponent<MeshRenderer> ();
	}

	public void Move(Vector3 _Target, float _Magnitude){
		if (isMovementPaused) {
			return;
		}
		movement_Manager.Move (_Target, _Magnitude);
	}

	public float GetBallHeldTime(){
		return Time.time - _Time_Got_Ball;
	}

	public mStick GetStick(){ return stick_Ref; }

	private void Update () {
		// Velocity is cleared every frame so that collisions never leave the body drifting.
		if (this.rBody.velocity != Vector3.zero) {
			this.rBody.velocity = Vector3.zero;
		}
		this.stateManager.Update ();
		if (mBall.instance != null && _Player!= null && _Player._Data != null) {
			// The brain ticks only in the Start or Playing match states.
			if (MatchStateManager.instance != null & MatchStateManager.instance.GetState () == MatchStateManager.Match_State.Start || MatchStateManager.instance.GetState () == MatchStateManager.Match_State.Playing) {
				_Player.GetBrain ().Update ();
			}
			// The trigger is stamina of exactly zero while this player owns the ball. The ball is
			// dropped, the player stumbles, and stamina restarts at 50.
			if (mBall.instance.owner == _Player.GetObject () && mBall.instance.owner.GetPlayer()._Data._Current_Stamina == 0) {
				// Offline this always runs. Online, only the owning client decides, and
				// NetworkKnockoutBall replays the result on the others with the sender's match
				// time.
				if (!GameController.instance.active_Interface.isOnlineGame () || _Photon_View.isMine) {
					mBallStateManager.instance.DropBall ();
					this.stateManager.Stumble ();
					_Player._Data._Current_Stamina = 50f;
					if (GameController.instance.active_Interface.isOnlineGame ()) {
						_Photon_View.RPC ("NetworkKnockoutBall", PhotonTargets.Others,MatchStateManager.instance.GetMatchTime ());
					}
				}
			}

			if (MatchStateManager.instance.GetMatchTime () - _TIME_SINCE_LAST_STAM_HIT > 1f && _Player._Data._Current_Stamina < _Player._Data._Max_Stamina) {
				// Regeneration per second is HANDLES/99*5 + 2.5. HANDLES 99 gives 7.5, 0 gives
				// 2.5, and 50 gives about 5.03. The result is then clamped to max stamina.
				_Player._Data._Current_Stamina += Time.deltaTime * ((_Player._Data.HANDLES / 99f) * 5f + 2.5f);
				if (_Player._Data._Current_Stamina > _Player._Data._Max_Stamina) {
					_Player._Data._Current_Stamina = _Player._Data._Max_Stamina;
				}
			}
		}
	}

	private void LateUpdate(){
		// While paused, the movement manager's late step is skipped along with Move.
		if (!isMovementPaused) {
			movement_Manager.LateUpdate ();
		}
	}

	public void Event_Release_Ball(){
		// The ball is released as a shot or a pass according to the current state. In any other
		// state nothing happens.
		if (stateManager.getState() == mPlayerStateManager.mPlayerState.SHOOTING) {
			stateManager.Shoot_Ball ();
		}else if(stateManager.getState() == mPlayerStateManager.mPlayerState.PASSING){
			stateManager.Pass_Ball ();
		}
	}

	public void TriggerCatchBall(){
		// Only the SHOOTING state leads to a catch. Every other state, PASSING included, does
		// nothing.
		if (stateManager.getState () == mPlayerStateManager.mPlayerState.SHOOTING) {
			mBallStateManager.instance.CatchTheShot ();
		} else if (stateManager.getState () == mPlayerStateManager.mPlayerState.PASSING) {
		}
	}
	public void PokeEvent(){
		stateManager.ReleasePoke ();
	}

	public void OnEnable(){
		// The first enable can come before SetPlayer, so a missing player skips the setup.
		if (GetPlayer () == null) {
			return;
		}
		// Only the goalie of team 1 reapplies its stored movement mode when re-enabled. A state
		// that matches none of the four cases leaves the mode unchanged.
		if (this.GetPlayer ()._Team.GetID () == 1 && this.GetPlayer ().GetFormationPosition () == mFormationManager.Position_Names.Goalie) {
			if (_Player.GetMovementState () == MovementStateManager.MOVE_STATE.STANDARD) {
				movement_Manager.SetToGeneral ();
			} else if (_Player.GetMovementState () == MovementStateManager.MOVE_STATE.SPLIT_ENDFILED) {
				movement_Manager.SetToEndFieldStrafe ();
			} else if (_Player.GetMovementState () == MovementStateManager.MOVE_STATE.FOCUSED_ENDFILED) {
				movement_Manager.SetToEndFieldNormal ();
			} else if (_Player.GetMovementState () == MovementStateManager.MOVE_STATE.GOALIE) {
				movement_Manager.SetToGoalie ();
			}
		}
	}

	[PunRPC]
	void SetData(string _Name, int[] _Stats, int _Position){
		
		isNetworkCharacter = true;
		mFormationManager.Position_Names n_Position = (mFormationManager.Position_Names)_Position;

		mTeam n_Team = null;
		if (GameController.instance.GetPlayerID () == 0) {
			n_Team = GameController.instance.active_Interface.GetVisitorTeam ();
			n_Team.SetPlayerData (this, _Name, _Stats, n_Position);
		} else {
			n_Team = GameController.instance.active_Interface.GetLocalTeam ();
			n_Team.SetPlayerData (this, _Name, _Stats, n_Position);
		}

		SetShortenedName (_Name);
		// After the data is stored, the object the team holds for that slot is deactivated. The
		// three midfielder slots are left active.
		switch (n_Position) {
		case mFormationManager.Position_Names.Attacker_1:
			n_Team.Attacker_1.GetObject ().gameObject.SetActive (false);
			break;
		case mFormationManager.Position_Names.Attacker_2:
			n_Team.Attacker_2.GetObject ().gameObject.SetActive (false);
			break;
		case mFormationManager.Position_Names.Attacker_3:
			n_Team.Attacker_3.GetObject ().gameObject.SetActive (false);
			break;

		case mFormationManager.Position_Names.Midfielder_1:
			break;
		case mFormationManager.Position_Names.Midfielder_2:
			break;
		case mFormationManager.Position_Names.Midfielder_3:
			break;
		case mFormationManager.Position_Names.Defender_1:
			n_Team.Defender_1.GetObject ().gameObject.SetActive (false);
			break;
		case mFormationManager.Position_Names.Defender_2:
			n_Team.Defender_2.GetObject ().gameObject.SetActive (false);
			break;
		case mFormationManager.Position_Names.Defender_3:
			n_Team.Defender_3.GetObject ().gameObject.SetActive (false);
			break;
		case mFormationManager.Position_Names.Goalie:
			n_Team.Goalie.GetObject().gameObject.SetActive (false);
			break;
		}
	}

	[PunRPC]
	void SetTeamData(string _Name, string _Abbrevation, string _Team_Flag_ID,
		int _Head_Pattern , int _Upper_Pattern , int _Lower_Pattern , int _Stick_Pattern , 
		float[] primaryColor , float[] secondaryColor , float[] baseColor ){
		
		// The same ID-to-team mapping applies here. The visitor side updates the T2 abbreviation
		// label, and the local side updates T1.
		if (GameController.instance.GetPlayerID () == 0) {
			GameController.instance.active_Interface.GetVisitorTeam ().SetData( _Name,   _Abbrevation,   _Team_Flag_ID,
				 _Head_Pattern ,   _Upper_Pattern ,   _Lower_Pattern ,   _Stick_Pattern ,
				 primaryColor ,   secondaryColor ,  baseColor );
			mMatchUI.instance._Pre_Game_T2_Abb.text = _Abbrevation;
		} else {
			GameController.instance.active_Interface.GetLocalTeam ().SetData( _Name,   _Abbrevation,   _Team_Flag_ID,
				_Head_Pattern ,   _Upper_Pattern ,   _Lower_Pattern ,   _Stick_Pattern ,
				primaryColor ,   secondaryColor ,  baseColor );
			mMatchUI.instance._Pre_Game_T1_Abb.text = _Abbrevation;
		}
	}

	[PunRPC]
	void SetScreen(int val){
		// A value of 1 begins a screen, and any other value ends it.
		if (val == 1) {
			_Player.GetObject ().event_Manager.BeginScreen ();
		}else{
			_Player.GetObject ().event_Manager.EndScreen ();
		} 
	}

	[PunRPC]
	void CancleScreen(){
		_Player.GetObject ().event_Manager.CancleScreen ();
	}
	[PunRPC]
	void TriggerCatchAnimation(){
		_Control.TriggerCatch ("CatchA");
	}


	[PunRPC]
	void TriggerGoalie(){
		_Control.TriggerGoalie ();
	}

	[PunRPC]
	void NetworkKnockoutBall(float _Time_Stamp){
		// This mirrors Update's stamina knockout on the receiving side and uses the sender's match
		// time as the drop stamp.
		mBallStateManager.instance.DropBall ();
		this.stateManager.Stumble ();
		mBallStateManager.instance._Drop_Time_Stamp = _Time_Stamp;
	}

	[PunRPC]
	void NetworkPoke(int n_Tackle_Target, float _Last_Poke_Meter, float _Time_Stamp){
		// The target is found by formation slot number within the team chosen below. If no slot
		// matches, target stays null and is passed on as null.
		mPlayerControl target = null;
		mTeam nTeam = GameController.instance.active_Interface.GetVisitorTeam ();
		if (GameController.instance.GetPlayerID () == 0) {
			nTeam = GameController.instance.active_Interface.GetLocalTeam ();
		}
		for (int i = 0; i < nTeam.player_List.Count; i++) {
			if (n_Tackle_Target == (int)nTeam.player_List [i].GetFormationPosition ()) {
				target = nTeam.player_List [i].GetObject ();
				break;
			}
		}
		this.stateManager._Tackle_Target = target;
		this.stateManager._Tackle_Time_Stamp = _Time_Stamp;
		// The tackle target, time stamp and poke meter are stored before ActivatePoke runs, so it
		// sees the sender's values.
		this.stateManager._Last_Poke_Meter = _Last_Poke_Meter;
		this.stateManager.ActivatePoke (target);
	}
	[PunRPC]
	void NetworkTackle(int n_Tackle_Target, float _Time_Stamp){
		// This uses the same slot lookup as NetworkPoke, but without a poke meter.
		mPlayerControl target = null;
		mTeam nTeam = GameController.instance.active_Interface.GetVisitorTeam ();
		if (GameController.instance.GetPlayerID () == 0) {
			nTeam = GameController.instance.active_Interface.GetLocalTeam ();
		}
		for (int i = 0; i < nTeam.player_List.Count; i++) {
			if (n_Tackle_Target == (int)nTeam.player_List [i].GetFormationPosition ()) {
				target = nTeam.player_List [i].GetObject ();
				break;
			}
		}
		this.stateManager._Tackle_Target = target;
		this.stateManager._Tackle_Time_Stamp = _Time_Stamp;
		this.stateManager.ActivateTackle ();
	}
	[PunRPC]
	void NetworkPokeRelease(Vector3 _Drop_Vector, float _Time_Stamp){
		// The ball is dropped along the sender's vector.
		mBallStateManager.instance.DropBall (_Drop_Vector);
	}
}
