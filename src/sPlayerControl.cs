/*
 * Each LateUpdate moves and turns a player, feeds Animator parameters and the UI, poses a stick
 * transform and writes state enums onto the PlayerBehaviour component on the same object. A
 * Human's direction comes from the sInputControl left stick and an NPC's from GameplaySimulation.
 * That direction is read before anything else, because both the geometry and locomotion steps use
 * it. UpdateGeometry must run before UpdateLocomotion, since it sets the turn factor that scales
 * forward movement. PostProcessing runs last, so the velocity it records includes this frame's
 * moves and is used by the next frame's animator smoothing.
 */
using UnityEngine;
public class sPlayerControl : MonoBehaviour {
	public Transform _Stick;
	public Transform _Stick_Idle_Ref;
	public Transform _Stick_Left_Ref;
	public Transform _Stick_Left_Forward_Ref;
	public Transform _Stick_Right_Ref;
	public Transform _Stick_Right_Forward_Ref;
	public Transform _Stick_Back_Ref;
	/// <summary>
	/// This is the world-space wish direction, on the XZ plane, refreshed by GetDirection every
	/// frame.
	/// </summary>
	private Vector3 _Dir;
	/// <summary>
	/// This is the dot of forward and _Dir, floored at 0, and it scales forward travel in
	/// UpdateLocomotion.
	/// </summary>
	private float _TurnFactor;
	[HideInInspector]
	public Animator _Anim;
	public GameObject _Ball;
	public float ball_Angle;
	public Vector3 velocity;
	public Vector3 previousPosition;
	public GameObject _Target;
	private PlayerBehaviour PlayerBehaviourComponent;
	public float dirNum;
	public float _MoveSpeed = 14f;
	public float _RotationSpeed = 10f;
	private float _StrafeMoveSpeed = 10f;
	public bool codeControlledRootMotion = true;
	void Awake(){
		_Anim = this.gameObject.GetComponent < Animator>();
		PlayerBehaviourComponent = this.gameObject.GetComponent (typeof(PlayerBehaviour)) as PlayerBehaviour;
		previousPosition = Vector3.zero;
	}
	void LateUpdate () {
		GetDirection ();
		UpdateGeometry ();
		UpdateLocomotion ();
		UpdateStick ();
		UpdatePlayerBehaviour ();
		PostProcessing ();
	}
	void PostProcessing (){
		// The velocity is scaled by 0.2. For example, moving 0.1 units in a 0.02 s frame gives 5
		// units/s, stored as 1.
		velocity = ( this.transform.position - previousPosition)/Time.deltaTime*0.2f;
		previousPosition = this.transform.position;
	}
	void GetDirection () {
		if (PlayerBehaviourComponent.humanOrNPC == HumanOrNPC.Human) {
			// The stick maps to world axes as (-y, 0, x). Stick right (1,0) gives +Z, and stick up
			// (0,1) gives -X.
			_Dir = new Vector3 (-1 * sInputControl.instance.L_Stick_Dir.y, 0f, sInputControl.instance.L_Stick_Dir.x);
		} else {
			_Dir = GameplaySimulation.instance.DirectionNPC ();
		}
	}
	void UpdateGeometry () {
		float _Player_To_Forward_Vector_Angle = 0f;
		float _Player_To_Right_Vector_Angle = 0f;
		// Vector3.Angle is unsigned (0–180), so turning left and turning right from world +X give
		// the same value.
		_Player_To_Forward_Vector_Angle = Vector3.Angle ( new Vector3(1f, 0f, 0f), this.transform.forward);
		// Both points are flattened to y = 0, so height differences do not change the angle to the
		// ball.
		Vector3 _Player_To_Ball_Vector = new Vector3(_Ball.transform.position.x, 0f, _Ball.transform.position.z) - new Vector3(this.transform.position.x, 0f, this.transform.position.z);
		ball_Angle = Vector3.Angle(this.transform.forward, _Player_To_Ball_Vector);
		// This is a dot product, not an angle. It is positive when _Dir points ahead of the player
		// and negative when it points behind.
		_Player_To_Right_Vector_Angle = Vector3.Dot(this.transform.forward, _Dir);
		_Anim.SetFloat("Ball_Direction", ball_Angle);
		_Anim.SetFloat("Direction", _Player_To_Forward_Vector_Angle);
		_Anim.SetFloat("Velocity", _Dir.magnitude);
		_Anim.SetFloat("ForwardBack", _Player_To_Right_Vector_Angle);
		sUIControl.instance.SetDirection (_Player_To_Forward_Vector_Angle); 
		sUIControl.instance.SetOffVelocity (_Dir.magnitude);
		sUIControl.instance.SetBallDirection (ball_Angle);
		_TurnFactor = _Player_To_Right_Vector_Angle;
		// For example, with forward (0,0,1) and _Dir (0,0,-1) the dot is -1, which becomes 0. The
		// player then only rotates toward the input and does not move backwards through it.
		if (_TurnFactor < 0) {
			_TurnFactor = 0f;
		}
		UpdateGeometryMore ();
	}
	void UpdateGeometryMore () {
		if (PlayerBehaviourComponent.humanOrNPC == HumanOrNPC.Human) {
			_Anim.SetFloat ("NormalisedTravelZ", sInputControl.instance.L_Stick_Dir.y);
			_Anim.SetFloat ("NormalisedTravelX", sInputControl.instance.L_Stick_Dir.x);
		}
		Vector3 _FloatVelocity = new Vector3 (0f, 0f, 0f);
		_FloatVelocity = this.transform.InverseTransformDirection (velocity);
		float _NormalisedTravelX = _Anim.GetFloat ("transformedNormalisedTravelX");
		float _NormalisedTravelZ = _Anim.GetFloat ("transformedNormalisedTravelZ");
		// Mathf.Lerp clamps t to [0,1]. At 50 fps, t is 0.1, so each frame closes 10% of the gap
		// to the local velocity.
		_Anim.SetFloat ("transformedNormalisedTravelX", Mathf.Lerp ( _NormalisedTravelX, _FloatVelocity.x, 5f*Time.deltaTime));
		_Anim.SetFloat ("transformedNormalisedTravelZ", Mathf.Lerp (_NormalisedTravelZ, _FloatVelocity.z, 5f*Time.deltaTime));
		float _VelocityClamped = _Dir.magnitude;
		// The value is floored at 0.1, so the animator never receives zero here, even with no
		// input.
		if (_VelocityClamped < 0.1f) {
			_VelocityClamped = 0.1f;
		}
		_Anim.SetFloat ("VelocityClamped", _VelocityClamped);
	}
	void UpdateLocomotion () {
		float _Move_Speed = 8f;
		float _Shuffle_Speed = 8f;
		// The animator's bool overwrites this public field every frame, so an Inspector value does
		// not last.
		codeControlledRootMotion = _Anim.GetBool("CodeControlledRootMotion");
		bool keyboardControl = (PlayerBehaviourComponent.humanOrNPC == HumanOrNPC.Human);
		bool gameSimulation = (PlayerBehaviourComponent.humanOrNPC == HumanOrNPC.NPC);
		// strafe
		if (KeyboardControl.instance.inputStrafeToggle && keyboardControl || GameplaySimulation.instance.inputStrafeToggle && gameSimulation) {
			OrientPlayerTowardsTarget ();
			Vector3 _Move_To_Dir = this.transform.position + _Dir * Time.deltaTime * _StrafeMoveSpeed;
			// Here t is deltaTime*40, which is 0.8 at 50 fps and 1 (a full step) at 40 fps or
			// below.
			this.transform.position = Vector3.Lerp(this.transform.position, _Move_To_Dir, Time.deltaTime * 40);
			return;
		} else if (KeyboardControl.instance.isShuffling && keyboardControl || GameplaySimulation.instance.isShuffling && gameSimulation) {
			// shuffle
			OrientPlayerTowardsTarget ();
			// A human's shuffle flags come from keyboard input and an NPC's from its simulated
			// direction; if both are set the moves cancel and the blend ends at 1.
			bool shuffleLeft = keyboardControl ? KeyboardControl.instance.inputShuffleLeft : Vector3.Dot (_Dir, this.transform.right) < 0f;
			bool shuffleRight = keyboardControl ? KeyboardControl.instance.inputShuffleRight : Vector3.Dot (_Dir, this.transform.right) > 0f;
			if (shuffleLeft) {
				_Anim.SetFloat("ShuffleDirectionBlend",0f);
				this.transform.position += this.transform.right * Time.deltaTime * _Shuffle_Speed * -1f;
			}
			if (shuffleRight) {
				_Anim.SetFloat("ShuffleDirectionBlend",1f);
				this.transform.position += this.transform.right * Time.deltaTime * _Shuffle_Speed;
			}
		} else if (KeyboardControl.instance.isBackpedalling && keyboardControl || GameplaySimulation.instance.isBackpedalling && gameSimulation) {
			// backpedal
			Vector3 _Look_At_Position = new Vector3 (_Target.transform.position.x, this.transform.position.y, _Target.transform.position.z);
			this.transform.LookAt (_Look_At_Position);
			this.transform.position += this.transform.forward * Time.deltaTime * _Move_Speed * -1f;
		} else {
			// During a face-off the player only turns toward the target and does not translate.
			if (PlayerBehaviourComponent.faceOff == FaceOff.Active) {
				Vector3 _Look_At_Position = new Vector3 (_Target.transform.position.x, this.transform.position.y, _Target.transform.position.z);
				this.transform.LookAt (_Look_At_Position);	
			} else {

				if (PlayerBehaviourComponent.falling == Falling.Inactive) {
					if (codeControlledRootMotion) {
						// The free-move step is multiplied by _TurnFactor, so input pointing
						// sideways or behind gives little or no forward travel while the rotation
						// below catches up.
						Vector3 _Move_To_Dir = this.transform.position + _Dir * Time.deltaTime * _MoveSpeed * _TurnFactor;
						this.transform.position = Vector3.Lerp (this.transform.position, _Move_To_Dir, Time.deltaTime * 40);
						// This guard keeps Quaternion.LookRotation from being given a zero vector
						// when there is no input.
						if (_Dir != Vector3.zero) {
							this.transform.rotation = Quaternion.Lerp (this.transform.rotation, Quaternion.LookRotation (_Dir), Time.deltaTime * _RotationSpeed);
						}
					}
				}
			}
		}
		// position goalie
		PlayerControl _Player_Control_Component = this.gameObject.GetComponent<PlayerControl>();
		// Whether the goalie slides left or right depends on whether animator layer 15 is
		// currently in Goalie.GoalieMoveA.
		AnimatorStateInfo _Anim_State_Component = _Anim.GetCurrentAnimatorStateInfo (15);
		bool _Player_Goalie_Move_Left_And_Back = _Anim_State_Component.IsName ("Goalie.GoalieMoveA");
		if (PlayerBehaviourComponent.goalieMove == GoalieMove.Active) {
			// This local hides the _MoveSpeed field inside the goalie block, so goalie sliding
			// runs at 1 unit/s.
			float _MoveSpeed = 1f;

			// if right-handed
			if (PlayerBehaviourComponent.handed == Handed.Right) {
				if (!_Player_Goalie_Move_Left_And_Back) {
					this.transform.position += _MoveSpeed * Time.deltaTime * this.transform.right;
				} else {
					this.transform.position += _MoveSpeed * Time.deltaTime * this.transform.right * -1;
				}
				// else if left-handed
			} else {
				if (!_Player_Goalie_Move_Left_And_Back) {
					this.transform.position += _MoveSpeed * Time.deltaTime * this.transform.right * -1;
				} else {
					this.transform.position += _MoveSpeed * Time.deltaTime * this.transform.right;
				}
			}
		}
	}
	void OrientPlayerTowardsTarget () {
		Vector3 _Look_At_Position = new Vector3 (_Target.transform.position.x, this.transform.position.y, _Target.transform.position.z);
		this.transform.LookAt (_Look_At_Position);
	}
	void UpdateStick () {
		// The right stick maps straight to (x, 0, y), unlike the left stick's mapping. It is read
		// for NPCs too.
		Vector3 _Stick_Vector = new Vector3(sInputControl.instance.R_Stick_Dir.x, 0f, sInputControl.instance.R_Stick_Dir.y);
		Vector3 _Stick_Target_Position = Vector3.zero;
		Vector3 _Stick_Target_Euler = Vector3.zero;
		// A z below -0.7 always gives the back pose. Otherwise, x ≤ -0.2 gives left, x ≥ 0.2 gives
		// right and anything between gives idle. The forward variants apply when z > 0.5. For
		// example, (0.3, 0.6) selects right-forward.
		if (_Stick_Vector.z >= -0.7f) {
			if (_Stick_Vector.x <= -0.2f) {
				if(_Stick_Vector.z > 0.5f){
					_Stick_Target_Position = _Stick_Left_Forward_Ref.localPosition;
					_Stick_Target_Euler = _Stick_Left_Forward_Ref.localEulerAngles;
				} else {
					_Stick_Target_Position = _Stick_Left_Ref.localPosition;
					_Stick_Target_Euler = _Stick_Left_Ref.localEulerAngles;
				}
			} else if (_Stick_Vector.x >= 0.2f) {
				if(_Stick_Vector.z > 0.5f){
					_Stick_Target_Position = _Stick_Right_Forward_Ref.localPosition;
					_Stick_Target_Euler = _Stick_Right_Forward_Ref.localEulerAngles;
				} else {
					_Stick_Target_Position = _Stick_Right_Ref.localPosition;
					_Stick_Target_Euler = _Stick_Right_Ref.localEulerAngles;
				}
			} else {
				_Stick_Target_Position = _Stick_Idle_Ref.localPosition;
				_Stick_Target_Euler = _Stick_Idle_Ref.localEulerAngles;
			}
		} else {
			_Stick_Target_Position = _Stick_Back_Ref.localPosition;
			_Stick_Target_Euler = _Stick_Back_Ref.localEulerAngles;
		}
		// The stick snaps straight to the chosen reference pose with no interpolation.
		_Stick.localPosition = _Stick_Target_Position;
		_Stick.localEulerAngles = _Stick_Target_Euler;
	}
	void UpdatePlayerBehaviour (){

		if (PlayerBehaviourComponent.humanOrNPC == HumanOrNPC.Human)
		{
			
			// Each later check overwrites the one before it. The final priority is backpedal, then
			// right, then left, then strafe, then forwards or idle.
			if (sInputControl.instance.L_Stick_Distance == 0) {
				PlayerBehaviourComponent.travelTypeState = TravelTypeState.Idle;
			} else {
				PlayerBehaviourComponent.travelTypeState = TravelTypeState.Forwards;
			}

			if (KeyboardControl.instance.inputStrafeToggle) {
				
		
				PlayerBehaviourComponent.travelTypeState = TravelTypeState.Strafe;
			}

			if (KeyboardControl.instance.inputShuffleLeft) {
				
				PlayerBehaviourComponent.travelTypeState = TravelTypeState.Left;
			}

			if (KeyboardControl.instance.inputShuffleRight) {
				
				PlayerBehaviourComponent.travelTypeState = TravelTypeState.Right;
			}

			if (KeyboardControl.instance.inputBackpedal) {
				
		
				PlayerBehaviourComponent.travelTypeState = TravelTypeState.Backwards;
			}

		}
		// turnTypeState mirrors the animator's TurningStateActive bool every frame, for both Human
		// and NPC players.
		if (_Anim.GetBool ("TurningStateActive")) {
			
			PlayerBehaviourComponent.turnTypeState = TurnTypeState.Turning;
		}
		else{
			
			PlayerBehaviourComponent.turnTypeState = TurnTypeState.NotTurning;
		}


		// The offense flags are read from KeyboardControl whether the player is Human or NPC.
		if (KeyboardControl.instance.isOffenseOnBall) {
		
			PlayerBehaviourComponent.offenseOnBall = OffenseOnBall.Active;
		} else {
		
			PlayerBehaviourComponent.offenseOnBall = OffenseOnBall.Inactive;
		}

		if (KeyboardControl.instance.isOffenseOffBall) {
			
			PlayerBehaviourComponent.offenseOffBall = OffenseOffBall.Active;
		} else {
		
			PlayerBehaviourComponent.offenseOffBall = OffenseOffBall.Inactive;
		}

	}
	
	public void StickEvent(int id){
	}
}
