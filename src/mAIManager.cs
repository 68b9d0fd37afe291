/*
 * Drives one team's computer-controlled players each frame, using the shared match, ball-state and
 * ball singletons to pick a team behaviour. During play, Update checks whether the ball is free,
 * held, passed or shot by this team, or held, passed or shot by the opponent. It then hands
 * control to the free-ball routine, one of three offensive AIs or one of three defensive AIs;
 * face-offs and out-of-bounds have their own per-player routines. The choice rests on a threat
 * level taken from field rectangles around the ball, the shared turnover flag and the shared
 * fast-break flag. _Current_State makes each sub-AI's MakeActive run only when its mode is first
 * entered.
 */
using System;
using UnityEngine;
using System.Linq;

[System.Serializable]
public class mAIManager {

	#region Variables
	
	/// <summary>
	/// Overwritten by every constructor call, so with two managers it refers to whichever was
	/// created last.
	/// </summary>
	public static mAIManager instance;
	public mTeam _Team;
	
	public static float _Defense_Size = 8f;
	
	private mFormation _Defensive_Formation;
	private mFormation _Offensive_Formation;
	/// <summary>
	/// Formation currently driving players; it starts null and is only assigned through
	/// SetCurrentFormation, including from SetOffensiveFormation while in endfield offense.
	/// </summary>
	private mFormation _Current_Formation;
	
	public static float _DEFENSE_SPACING = 5F;					// distance PLayer stay away from other players in defensive motion.
	public static float _FAN_DISTANCE_MAX = 15f;					// on free ball, max distance from ball for half field players
	/// <summary>
	/// Used by UpdateOffense: a turnover flag is cleared once the ball reaches x &gt;= 15 for team
	/// 1 or x &lt;= -15 for team 0.
	/// </summary>
	private float _X_Turnover = 15f;								// how far past the middle of the field to reset turnover flag
	private float _X_Fast_Break = 7f;								// how far past the middle of the bounddaries to look for fast break

	/// <summary>
	/// Threat rectangles are tested with (ball x, ball z), so each Rect's y range is a field z
	/// range; e.g. Rect(-40, -11, 18, 22) covers x -40..-22 and z -11..11.
	/// </summary>
	private Rect _Visitor_Red;
	private Rect _Visitor_Orange;
	private Rect _Visitor_Yellow;
	
	/// <summary>
	/// Local rectangles are the x-positive counterparts: red covers x 22..40, z -11..11; orange
	/// covers x 5..48, z -25..25.
	/// </summary>
	private Rect _Local_Red;
	private Rect _Local_Orange;
	private Rect _Local_Yellow;
	
	/// <summary>
	/// Tracks which sub-AI is running; UpdateBallFree, UpdateDefense and UpdateOffense compare
	/// against it so MakeActive is called only on a change of mode.
	/// </summary>
	public enum AI_STATE {
		ms_Start,
		ms_Free,
		ms_Face_Off,
		ms_Endfield_Defense,
		ms_Endfield_Offense,
		ms_Fast_Break_Defense,
		ms_Fast_Break_Offense,
		ms_Clear_Offense,
		ms_Clear_Defense
	};
	
	public enum AI_TURN_IDLE_FACTING {
		FACE_BALL,
		FACE_NET,
		BETWEEN_DEFENSIVE_TARGETS,
		FACE_TARGET,
		FACE_ENEMY_NET
	};
	
	public static float OFF_BALL_DEFENSE_MOVE_MODIFIER = .8f;
	public static float OFF_BALL_OFFENSE_MOVE_MODIFIER = .8f;
	
	public enum THREAT_LEVEL {
		WHITE,
		ORANGE,
		RED
	}
	
	public bool is_Ball_Owner;
	
	/// <summary>
	/// GetThreatLevel returns this previous value unchanged when nobody owns the ball or the match
	/// is not in Playing, so the level persists through passes and shots.
	/// </summary>
	public THREAT_LEVEL _Threat;
	public THREAT_LEVEL _Last_Threat;
	
	/// <summary>
	/// Held teammate whose formation tether is swapped with _Offsides_Player by
	/// RunOffsidesMovement; it must be non-null whenever _Offsides_Player is set, because that
	/// method dereferences it.
	/// </summary>
	private mPlayerControl _Offsides_Player_Hold;					// track who the hold was on in offsides situation
	private mPlayerControl _Offsides_Player;						// key player who is beyond the offsides
	
	private AI_STATE _Current_State;
	
	public mFormationTriangle _Midfielder_Triangle;
	public mFormationTriangle _Attacker_Triangle;
	public mFormationTriangle _Defender_Triangle;
	public mFormationTriangle _Clearing_Triangle;
	
	public Vector3 enemy_Net;
	public Vector3 friendly_Net;
	
	// AI references
	private mOffensiveEndfieldAI o_Endfield_AI;
	private mOffensiveFastbreakAI o_FastBreak_AI;
	private mOffensiveClearAI o_Clear_AI;
	
	private mDefensiveEndfieldAI d_Endfield_AI;
	private mDefensiveFastbreakAI d_FastBreak_Ai;
	private mDefensiveClearAI d_Clear_AI;
	
	private mBallCarrierAI _Ball_Carrier_AI;
	/// <summary>
	/// Reset to zero on every free-ball frame in UpdateBallFree.
	/// </summary>
	public int _Num_Passes_Made;
	
	// other direct references
	public mGoalieAI _Goalie_AI;
	private mGoalieCalls _Goalie_Calls;
	/// <summary>
	/// When true, UpdateDefense runs the goalie voice calls each defensive frame.
	/// </summary>
	public bool do_Goalie_Calls;
	
	#endregion
	
	
	
	/// <summary>
	/// Every sub-AI except the ball carrier AI receives this manager, so the team, nets and
	/// triangles must be reachable through it; the ball carrier AI only gets the team ID.
	/// </summary>
	public mAIManager (mTeam n_Team) {
		instance = this;												// Set static ref
		_Team = n_Team;													// Set Team
		
		Vector3 n_Net = new Vector3 (MatchController.instance.Visitor_Net.transform.position.x, 0f, MatchController.instance.Visitor_Net.transform.position.z);
		// Rect takes (x, y, width, height); only the red and orange zones of each side are filled
		// in here.
		_Visitor_Red = new Rect (-40f, -11f, 18f, 22f);
		_Visitor_Orange = new Rect (-43f, -25f, 43f, 50f);
		
		_Local_Red = new Rect (22, -11, 18f, 22f);
		_Local_Orange = new Rect (5f, -25f, 43f, 50f);
		
		// assign nets
		if (_Team.GetID () == 0) {
			enemy_Net = new Vector3 (MatchController.instance.Visitor_Net.transform.position.x, 0f, MatchController.instance.Visitor_Net.transform.position.z);
			friendly_Net = new Vector3 (MatchController.instance.Local_Net.transform.position.x, 0f, MatchController.instance.Local_Net.transform.position.z);
		} else {
			enemy_Net = new Vector3 (MatchController.instance.Local_Net.transform.position.x, 0f, MatchController.instance.Local_Net.transform.position.z);
			friendly_Net = new Vector3 (MatchController.instance.Visitor_Net.transform.position.x, 0f, MatchController.instance.Visitor_Net.transform.position.z);
		}
		
		
		o_Endfield_AI = new mOffensiveEndfieldAI (this);
		o_FastBreak_AI = new mOffensiveFastbreakAI (this);
		o_Clear_AI = new mOffensiveClearAI (this);
		
		d_Endfield_AI = new mDefensiveEndfieldAI (this);
		d_FastBreak_Ai = new mDefensiveFastbreakAI (this);
		d_Clear_AI = new mDefensiveClearAI (this);
		
		_Goalie_AI = new mGoalieAI(this);
		_Ball_Carrier_AI = new mBallCarrierAI (_Team.GetID ());
		_Goalie_Calls = new mGoalieCalls (this);
	}
	
	public AI_STATE GetState () {
		return _Current_State;
	}
	
	/// <summary>
	/// Sets the face-off state and resets every player's default movement, including the input
	/// player's, since this loop has no skip for the input player.
	/// </summary>
	public void MakeFaceOff () {
		_Current_State = AI_STATE.ms_Face_Off;
		for (int i = 0; i < _Team.player_List.Count; i++) {
			_Team.player_List [i].GetObject ().movement_Manager.SetDefaultState (MovementStateManager.MOVE_STATE.STANDARD);
		}
	}
	
	/// <summary>
	/// Reads mBall.instance.owner rather than n_Player, so the ball's owner must already be
	/// assigned before this is called. A turnover is flagged when there is no previous owner or the
	/// new and previous owners' teams differ.
	/// </summary>
	public void GetBall (mPlayer n_Player) {
		// add turnover tht player had the ball
		 if (mBall.instance.last_Owner == null || mBall.instance.owner.GetPlayer()._Team.GetID () != mBall.instance.last_Owner.GetPlayer()._Team.GetID ()) {
			MatchController.instance.SetBallTurnOver (true);
		}
		// Records pickup time in the public field _Time_Aquire_Ball for other code to read.
		_Time_Aquire_Ball = Time.time;
		_Ball_Carrier_AI.ObtainBall (n_Player);
	}
	
	public mFormation GetDefensiveFormation () {
		return _Defensive_Formation;
	}
	
	public mFormation GetOffensiveFormation () {
		return _Offensive_Formation;
	}
	
	public mPlayerControl GetOffsidesHeldPlayer () {
		return _Offsides_Player_Hold;
	}
	
	public void SetOffsidesHeldPlayer (mPlayerControl _Hold) {
		_Offsides_Player_Hold = _Hold;
	}
	
	public mPlayerControl GetOffsidesPlayer () {
		return _Offsides_Player;
	}
	
	public void SetOffsidesPlayer (mPlayerControl _Offsides) {
		_Offsides_Player = _Offsides;
	}
	
	/// <summary>
	/// Changing the offensive formation while already in endfield offense also makes it current and
	/// resets its data; in any other state it only takes effect when the mode is next entered.
	/// </summary>
	public void SetOffensiveFormation (mFormation n_Formation) {
		_Offensive_Formation = n_Formation;
		// if we're updating the current formation, then 
		if (_Current_State == AI_STATE.ms_Endfield_Offense) {
			SetCurrentFormation (_Offensive_Formation, true);
		}
	}
	
	/// <summary>
	/// Needs _Offensive_Formation set first; all three triangles are built from the offensive
	/// formation's position transforms for this team, and each gets the team's three matching
	/// players. _Clearing_Triangle is not built here.
	/// </summary>
	public void BuildTriangles () {
		_Midfielder_Triangle = new mFormationTriangle (_Offensive_Formation.GetTransformPosition (mFormationManager.Position_Names.Midfielder_1, _Team.GetID ()),
														_Offensive_Formation.GetTransformPosition (mFormationManager.Position_Names.Midfielder_2, _Team.GetID ()),
														_Offensive_Formation.GetTransformPosition (mFormationManager.Position_Names.Midfielder_3, _Team.GetID ()));	
		
		_Midfielder_Triangle.SetPlayers (_Team.Midfielder_1, _Team.Midfielder_2, _Team.Midfielder_3);
		
		_Attacker_Triangle = new mFormationTriangle (_Offensive_Formation.GetTransformPosition (mFormationManager.Position_Names.Attacker_1, _Team.GetID ()),
														_Offensive_Formation.GetTransformPosition (mFormationManager.Position_Names.Attacker_2, _Team.GetID ()),
														_Offensive_Formation.GetTransformPosition (mFormationManager.Position_Names.Attacker_3, _Team.GetID ()));	
		
		_Attacker_Triangle.SetPlayers (_Team.Attacker_1, _Team.Attacker_2, _Team.Attacker_3);
		
		_Defender_Triangle = new mFormationTriangle (_Offensive_Formation.GetTransformPosition (mFormationManager.Position_Names.Defender_1, _Team.GetID ()),
														_Offensive_Formation.GetTransformPosition (mFormationManager.Position_Names.Defender_2, _Team.GetID ()),
														_Offensive_Formation.GetTransformPosition (mFormationManager.Position_Names.Defender_3, _Team.GetID ()));	
		
		_Defender_Triangle.SetPlayers (_Team.Defender_1, _Team.Defender_2, _Team.Defender_3);
	}
	
	public void SetDefenseFormation (mFormation n_Formation) {
		_Defensive_Formation = n_Formation;
	}
	
	/// <summary>
	/// Only resets the formation's data when updateFormation is true; a plain set keeps whatever
	/// data it already held.
	/// </summary>
	public void SetCurrentFormation (mFormation n_Formation, bool updateFormation = false) {
		_Current_Formation = n_Formation;
		if (updateFormation) {
			_Current_Formation.ResetFormationData ();
		}
	}
	
	public mFormation GetCurrentFormation () {
		return _Current_Formation;
	}

	/// <summary>
	/// Order matters: offsides tethers are settled first, then one ball branch runs, then the pass
	/// target is told to chase. If the ball is not free and no owner, pass or shot matches either
	/// branch, nothing runs and is_Ball_Owner keeps its last value.
	/// </summary>
	public void Update () {
		
		if (MatchStateManager.instance.GetState () == MatchStateManager.Match_State.Playing || MatchStateManager.instance.GetState () == MatchStateManager.Match_State.Start) {
			
			// make sure we don't have an orphan offsides play
			RunOffsidesMovement ();
			
			// A free or recently free ball takes priority over any owner, pass or shot tests
			// below.
			if (mBallStateManager.instance.GetState () == mBallStateManager.Ball_State.Free || mBallStateManager.instance.GetState () == mBallStateManager.Ball_State.Recently_Free) {
				UpdateBallFree ();
				is_Ball_Owner = false;
			} else if ((mBall.instance.owner != null && mBall.instance.owner.GetPlayer ()._Team.GetID () == _Team.GetID ()) || 
						(mBallStateManager.instance.GetState () == mBallStateManager.Ball_State.Passing && 
							mBallStateManager.instance.GetPassData()._Target.GetPlayer()._Team.GetID () == _Team.GetID ()) || (mBallStateManager.instance.GetState () == mBallStateManager.Ball_State.Shooting && 
							mBallStateManager.instance._Last_Shooting_Data._Shooter.GetPlayer()._Team.GetID () == _Team.GetID ())
						) {
				// is AI team
				UpdateOffense ();
				is_Ball_Owner = true;
			} else if ((mBall.instance.owner != null && 
						mBall.instance.owner.GetPlayer()._Team.GetID () != _Team.GetID ()) || 
						(mBallStateManager.instance.GetState () == mBallStateManager.Ball_State.Passing && 
							mBallStateManager.instance.GetPassData()._Target.GetPlayer()._Team.GetID () != _Team.GetID ()) || (mBallStateManager.instance.GetState () == mBallStateManager.Ball_State.Shooting && 
							mBallStateManager.instance._Last_Shooting_Data._Shooter.GetPlayer()._Team.GetID () != _Team.GetID ())
						) {
				UpdateDefense ();
				is_Ball_Owner = false;
			}
			
			// Runs regardless of which ball branch was taken, so a pass target on this team chases
			// every playing frame.
			UpdatePassTarget ();
			
		} else if (MatchStateManager.instance.GetState () == MatchStateManager.Match_State.Face_Off_Free) {
			UpdateFaceOffFree ();
			is_Ball_Owner = false;
		} else if (MatchStateManager.instance.GetState () == MatchStateManager.Match_State.Face_Off) {
			UpdateFaceOff ();
			is_Ball_Owner = false;
		} else if (MatchStateManager.instance.GetState () == MatchStateManager.Match_State.Ball_Out_Of_Bounds || MatchStateManager.instance.GetState () == MatchStateManager.Match_State.Ball_Out_Of_Bounds_Waiting) {
			UpdateOutOfBounds ();
		}
	}
	
	/// <summary>
	/// Only acts when the pass target belongs to this team; the opponent's manager handles its own
	/// targets.
	/// </summary>
	public void UpdatePassTarget () {
		if (mBallStateManager.instance.GetPassTarget () != null && _Team.GetID () == mBallStateManager.instance.GetPassTarget ().GetPlayer()._Team.GetID ()) {
			mBallStateManager.instance.GetPassTarget().GetPlayer().GetBrain().ChasePass ();
		}
	}
	
	/// <summary>
	/// Both countdowns start at 3 so the first face-off frame picks a target at once; after that, a
	/// new target is chosen every 3 seconds.
	/// </summary>
	private float _Midde_2_Countdown = 3f;
	private float _Midde_3_Countdown = 3f;
	
	private void UpdateFaceOff () {
		for (int i = 0; i < _Team.player_List.Count; i++) {
			if (_Team.player_List[i].GetFormationPosition () == mFormationManager.Position_Names.Midfielder_2) {
				if (_Midde_2_Countdown >= 3f) {
					// Pushes the midfielder out of the middle band: z = 5 becomes (0, 0, 19.5) and
					// z = -4 becomes (0, 0, -19); z beyond those limits, or exactly 0, is kept. X
					// is then randomised within -9..9.
					Vector3 n_Side = _Team.player_List[i].GetObject().transform.position;
					if (n_Side.z > 0 && n_Side.z < 19.5f) {
						n_Side = new Vector3 (0,0, 19.5f);
					} 
					if (n_Side.z < 0 && n_Side.z > -19f) {
						n_Side = new Vector3(0, 0, -19f);
					}
					n_Side = new Vector3 (UnityEngine.Random.Range (-9f, 9f), n_Side.y, n_Side.z);
					_Team.player_List[i].GetBrain().TryMoveTo(n_Side);
					_Midde_2_Countdown = 0f;
				}
				_Midde_2_Countdown += Time.deltaTime;
			} else if (_Team.player_List[i].GetFormationPosition () == mFormationManager.Position_Names.Midfielder_3) {
				if (_Midde_3_Countdown >= 3f) {
					Vector3 n_Side = _Team.player_List[i].GetObject().transform.position;
					if (n_Side.z > 0 && n_Side.z < 19.5f) {
						n_Side = new Vector3 (0,0, 19.5f);
					} 
					if (n_Side.z < 0 && n_Side.z > -19f) {
						n_Side = new Vector3(0, 0, -19f);
					}
					n_Side = new Vector3 (UnityEngine.Random.Range (-9f, 9f), n_Side.y, n_Side.z);
					_Team.player_List[i].GetBrain().TryMoveTo(n_Side);
					_Midde_3_Countdown = 0f;
				}
				_Midde_3_Countdown += Time.deltaTime;
			} else {
				// Every player other than Midfielder_2 and Midfielder_3, the goalie included,
				// holds its current position during the face-off.
				_Team.player_List[i].GetBrain().GoToCurrentPosition();
			}
		}
	}
	
	/// <summary>
	/// After the face-off ball is loose, the goalie and the two outside midfielders chase it while
	/// the rest hold position; the human-controlled player is skipped.
	/// </summary>
	private void UpdateFaceOffFree () {
		for (int i = 0; i < _Team.player_List.Count; i++) {
			if (_Team.player_List[i].GetObject () == MatchController.instance.GetInputPlayer()) {
				continue;
			}
			if (_Team.player_List[i].GetFormationPosition () == mFormationManager.Position_Names.Goalie ||
			    _Team.player_List[i].GetFormationPosition () == mFormationManager.Position_Names.Midfielder_2 ||	
			    _Team.player_List[i].GetFormationPosition () == mFormationManager.Position_Names.Midfielder_3) {
				_Team.player_List[i].GetBrain().ChaseBall ();
			} else {
				_Team.player_List[i].GetBrain().GoToCurrentPosition ();
			}
		}
	}
	
	/// <summary>
	/// A free ball resets the pass counter; threat is recalculated but stays at its old value,
	/// because GetThreatLevel returns early with no owner.
	/// </summary>
	private void UpdateBallFree () {
		_Num_Passes_Made = 0;
		_Last_Threat = _Threat;
		// Team 0 reads the local rectangles and team 1 the visitor rectangles, the same mapping
		// UpdateDefense uses.
		int n_ID = 1;
		if (_Team.GetID () == 0) {
			n_ID = 0;
		}
		_Threat = GetThreatLevel (n_ID);
		
		// check to make sure we didn't already have this state
		if (_Current_State != AI_STATE.ms_Free) {
			_Current_State = AI_STATE.ms_Free;
			// if we didn't make the formation active, update it and reset movement speeds
			for (int i = 0; i < _Team.player_List.Count; i++) {
				if (_Team.player_List[i].GetObject () == MatchController.instance.GetInputPlayer()) {
					continue;
				}
				_Team.player_List[i].GetObject ().movement_Manager.ResetToDefaultState ();
				if (_Team.player_List[i].GetObject ().isBlocking) {
					_Team.player_List[i].GetObject ().event_Manager.CancleScreen ();
				}
			}
		}
		
		// Picks the nearest AI player on the ground plane with a strict less-than, so ties keep
		// the earlier list entry; a player 999 or more away can never be picked.
		float n_Dist = 999f;
		mPlayer n_Chase_Ball = null;
		for (int i = 0; i < _Team.player_List.Count; i++) {
			if (_Team.player_List[i].GetObject () == MatchController.instance.GetInputPlayer()) {
				continue;
			}
			Vector3 n_Player_Pt = new Vector3 (_Team.player_List[i].GetObject().transform.position.x, 0f, _Team.player_List[i].GetObject().transform.position.z);
			Vector3 n_Ball_Pt = new Vector3 (mBall.instance.transform.position.x, 0f, mBall.instance.transform.position.z);
			float n_N_Dist = Vector3.Distance (n_Player_Pt, n_Ball_Pt);
			if (n_N_Dist < n_Dist) {
				n_Dist = n_N_Dist;
				n_Chase_Ball = _Team.player_List[i];
			}
		}
		
		for (int i = 0; i < _Team.player_List.Count; i++) {
			if (_Team.player_List[i].GetObject () == MatchController.instance.GetInputPlayer()) {
				continue;
			}
			if (n_Chase_Ball == _Team.player_List[i]) {
				_Team.player_List[i].GetBrain().ChaseBall ();

				_Team.player_List[i].SetMovementState (MovementStateManager.MOVE_STATE.STANDARD);
			} else {
				// Non-chasers position by ball half: with ball x > 0, team 0 drops to defence and
				// team 1 takes its offensive stick point; with x <= 0 the roles swap.
				if (mBall.instance.transform.position.x > 0f) {
					if (_Team.GetID () == 0) {
						_Team.player_List[i].GetBrain().GoToDefensivePosition ();
					} else {
						_Team.player_List[i].GetBrain().OffensiveStickPoint();
					}
				} else {
					if (_Team.GetID () == 1) {
						_Team.player_List[i].GetBrain().GoToDefensivePosition ();
					} else {
						_Team.player_List[i].GetBrain().OffensiveStickPoint();
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Unlike the free-ball routine, this loop does not skip the input player. The out-of-bounds
	/// chaser and defender get dedicated handling and everyone else follows the same half-field
	/// rule as a free ball.
	/// </summary>
	private void UpdateOutOfBounds () {
		for (int i = 0; i < _Team.player_List.Count; i++) {	
			if (_Team.player_List[i].GetObject() == MatchStateManager.instance.GetOutOfBoundsPlayer()) {
				_Team.player_List[i].GetBrain().HandleOutOfBoundsChase ();
			} else if (_Team.player_List[i].GetObject() == MatchStateManager.instance.GetOutOfBoundsDefender()) {
				_Team.player_List[i].GetBrain().HandleOutOfBoundsDefend();
			}  else if (mBall.instance.transform.position.x > 0f) {
				if (_Team.GetID () == 0) {
					_Team.player_List[i].GetBrain().GoToDefensivePosition ();
				} else {
					_Team.player_List[i].GetBrain().OffensiveStickPoint();
				}
			} else {
				if (_Team.GetID () == 1) {
					_Team.player_List[i].GetBrain().GoToDefensivePosition ();
				} else {
					_Team.player_List[i].GetBrain().OffensiveStickPoint();
				}
			}
		}
	}
	
	public float _Time_Aquire_Ball;
	private float _Time_Last_Def_Update;
	
	/// <summary>
	/// The defending manager is the one that writes the shared fast-break flag each frame, so the
	/// attacking manager's UpdateOffense reads what the defence last computed.
	/// </summary>
	private void UpdateDefense () {
		
		_Last_Threat = _Threat;
		int n_ID = 1;
		if (_Team.GetID () == 0) {
			n_ID = 0;
		}
		if (do_Goalie_Calls) {
			_Goalie_Calls.UpdateGoalieVoiceCall ();
		}
		
		MatchController.instance.SetIsFastBreak (CheckFastBreak ());
		
		_Threat = GetThreatLevel (n_ID);
		
		Vector3 n_Net = Vector3.zero;
		// Team 0's defensive sub-AIs get the visitor net position, the same net as its enemy_Net
		// but without Y flattened.
		if (_Team.GetID () == 0) {
			n_Net = MatchController.instance.Visitor_Net.transform.position;
		} else {
			n_Net = MatchController.instance.Local_Net.transform.position;
		}
		
		// Priority: a fast break wins; otherwise red or orange threat, or no pending turnover,
		// gives endfield defence; only a white threat during a turnover reaches the clear defence.
		if (MatchController.instance.GetIsFastBreak ()) {
			if (_Current_State != AI_STATE.ms_Fast_Break_Defense) {
				_Current_State = AI_STATE.ms_Fast_Break_Defense;
				d_FastBreak_Ai.MakeActive ();
			}
			d_FastBreak_Ai.RunAI (_Team, n_Net);
		} else if (_Threat == THREAT_LEVEL.RED || _Threat == THREAT_LEVEL.ORANGE || !MatchController.instance.IsBallTurnedOver ()) {
			if (_Current_State != AI_STATE.ms_Endfield_Defense) {
				_Current_State = AI_STATE.ms_Endfield_Defense;
				d_Endfield_AI.MakeActive ();
			}
			d_Endfield_AI.RunAI (_Team, n_Net);
		} else {
			mPlayer n_State_Player;
			if (mBall.instance.owner != null) {
				n_State_Player = mBall.instance.owner.GetPlayer ();
			} else {
				n_State_Player = mBall.instance.last_Owner.GetPlayer ();
			}
			
			if (_Current_State != AI_STATE.ms_Clear_Defense) {
				_Current_State = AI_STATE.ms_Clear_Defense;
				d_Clear_AI.MakeActive ();
			}
			d_Clear_AI.RunAI (_Team, n_Net);
		}
		// Runs after the sub-AI, so tackle attempts act on positions set this frame.
		RunDefensiveCheck ();
	}
	
	/// <summary>
	/// Opposite threat mapping to defence: team 0 reads the visitor rectangles and team 1 the local
	/// ones.
	/// </summary>
	private void UpdateOffense () {
		int n_ID = 0;
		if (_Team.GetID () == 0) {
			n_ID = 1;
		}
		
		_Threat = GetThreatLevel (n_ID);
		
		Vector3 n_Net = Vector3.zero;
		
		if (_Team.GetID () == 0) {
			n_Net = MatchController.instance.Visitor_Net.transform.position;
		} else {
			n_Net = MatchController.instance.Local_Net.transform.position;
		}
		
		// Once the ball crosses the turnover line outside a fast break, the turnover ends and
		// later frames fall to endfield offence instead of clearing.
		if (MatchController.instance.IsBallTurnedOver () && !MatchController.instance.GetIsFastBreak ()) {
			if ((_Team.GetID () == 1 && mBall.instance.transform.position.x >= _X_Turnover) || (_Team.GetID () == 0 && mBall.instance.transform.position.x <= -_X_Turnover)) {
				MatchController.instance.SetBallTurnOver (false);
			}
		}
		
		// Same priority as defence: fast break, then endfield for red, orange or no turnover, then
		// clearing.
		if (MatchController.instance.GetIsFastBreak ()) {
			if (_Current_State != AI_STATE.ms_Fast_Break_Offense) {
				_Current_State = AI_STATE.ms_Fast_Break_Offense;
				o_FastBreak_AI.MakeActive ();
			}
			o_FastBreak_AI.RunAI (_Team, n_Net);
		} else if (_Threat == THREAT_LEVEL.RED || _Threat == THREAT_LEVEL.ORANGE || !MatchController.instance.IsBallTurnedOver ()) {
			if (_Current_State != AI_STATE.ms_Endfield_Offense) {
				_Current_State = AI_STATE.ms_Endfield_Offense;
				o_Endfield_AI.MakeActive ();
			}
			o_Endfield_AI.RunAI (_Team, n_Net);
		} else {
			mPlayer n_State_Player;
			if (mBall.instance.owner != null) {
				n_State_Player = mBall.instance.owner.GetPlayer ();
			} else {
				n_State_Player = mBall.instance.last_Owner.GetPlayer ();
			}
			
			if (_Current_State != AI_STATE.ms_Clear_Offense) {
				_Current_State = AI_STATE.ms_Clear_Offense;
				o_Clear_AI.MakeActive ();
			}
			o_Clear_AI.RunAI (_Team, n_Net);
		}
		
		// need to run ball carrier even though carrying ball, because right now
		// it's the only thing that effs with turn to face boost
		if (mBall.instance.owner != null && mBall.instance.owner.GetPlayer ()._Team.GetID () == _Team.GetID ()) {
			_Ball_Carrier_AI.Update (_Threat, AI_TURN_IDLE_FACTING.FACE_NET);
		}
	}
	
	/// <summary>
	/// teamID 1 tests the visitor rectangles and anything else the local ones. Red zone gives RED;
	/// the orange zone gives RED if the carrier has no AI target, otherwise it compares directions
	/// from the carrier to enemy_Net and to that target. Outside both zones the result is WHITE.
	/// </summary>
	private THREAT_LEVEL GetThreatLevel (int teamID) {
		if (mBall.instance.owner == null || MatchStateManager.instance.GetState () != MatchStateManager.Match_State.Playing) {
			return _Threat;
		}
		
		THREAT_LEVEL n_Threat = THREAT_LEVEL.WHITE;
		Vector3 n_Pt = new Vector3 (mBall.instance.transform.position.x, 0f, mBall.instance.transform.position.z);
		if (teamID == 1) {
			if (_Visitor_Red.Contains (new Vector3 (n_Pt.x, n_Pt.z, 0f))) {
				n_Threat = THREAT_LEVEL.RED;
			} else if (_Visitor_Orange.Contains (new Vector3 (n_Pt.x, n_Pt.z, 0f))) {
				mPlayerControl n_Target = null;
				if (mBall.instance.owner.GetPlayer().GetBrain().GetAITarget () != null) {
					n_Target = mBall.instance.owner.GetPlayer().GetBrain().GetAITarget().GetObject ();
				}
				if (n_Target == null) {
					n_Threat = THREAT_LEVEL.RED;
				} else {
					Vector3 n_BallPT = enemy_Net - mBall.instance.owner.GetPlayer().GetObject().transform.position;
					n_BallPT = new Vector3 (n_BallPT.x, 0f, n_BallPT.z).normalized;
					Vector3 n_EnemyPT = n_Target.transform.position - mBall.instance.owner.GetPlayer().GetObject().transform.position;
					n_EnemyPT = new Vector3 (n_EnemyPT.x, 0f, n_EnemyPT.z).normalized;
					// Vector3.Angle is in degrees: a target straight between carrier and net is 0
					// degrees, giving RED; one directly behind the carrier is 180 degrees, giving
					// ORANGE; exactly 90 still counts as RED.
					float n_DOT = Vector3.Angle (n_BallPT, n_EnemyPT);
					if (n_DOT <= 90) {
						n_Threat = THREAT_LEVEL.RED;
					} else {
						n_Threat = THREAT_LEVEL.ORANGE;
					}
				}
			}
		} else {
			if (_Local_Red.Contains (new Vector3 (n_Pt.x, n_Pt.z, 0f))) {
				n_Threat = THREAT_LEVEL.RED;
			} else if (_Local_Orange.Contains (new Vector3 (n_Pt.x, n_Pt.z, 0f))) {
				mPlayerControl n_Target = null;
				if (mBall.instance.owner.GetPlayer().GetBrain().GetAITarget () != null) {
					n_Target = mBall.instance.owner.GetPlayer().GetBrain().GetAITarget().GetObject ();
				}
				if (n_Target == null) {
					n_Threat = THREAT_LEVEL.RED;
				} else {
					Vector3 n_BallPT = enemy_Net - mBall.instance.owner.GetPlayer().GetObject().transform.position;
					n_BallPT = new Vector3 (n_BallPT.x, 0f, n_BallPT.z).normalized;
					Vector3 n_EnemyPT = n_Target.transform.position - mBall.instance.owner.GetPlayer().GetObject().transform.position;
					n_EnemyPT = new Vector3 (n_EnemyPT.x, 0f, n_EnemyPT.z).normalized;
					float n_DOT = Vector3.Angle (n_BallPT, n_EnemyPT);
					if (n_DOT <= 90) {
						n_Threat = THREAT_LEVEL.RED;
					} else {
						n_Threat = THREAT_LEVEL.ORANGE;
					}
				}
			}
		}
		
		return n_Threat;
	}





	
	// checks if Team fast breaking?
	public bool CheckFastBreak () {
		if (!MatchController.instance.IsBallTurnedOver () || mBall.instance.owner == null) {
			return false;
		}
		mPlayerControl n_Target = null;													// defensive chase
		Vector3 n_Net = Vector3.zero;													// enemy net
		
		// A team 0 carrier is checked against visitor players whose AI target is the carrier and
		// is scored toward the visitor net; if several target the carrier, the last in the list is
		// used.
		if (mBall.instance.owner.GetPlayer()._Team.GetID () == 0) {
			for (int i = 0; i < GameController.instance.active_Interface.GetLocalTeam().player_List.Count; i++) {
				if (GameController.instance.active_Interface.GetVisitorTeam().player_List[i].GetBrain().GetAITarget () != null) {
					if (GameController.instance.active_Interface.GetVisitorTeam().player_List[i].GetBrain().GetAITarget().GetObject () == mBall.instance.owner) {
						n_Target = GameController.instance.active_Interface.GetVisitorTeam().player_List[i].GetObject ();
					}
				}
			}
			
			n_Net = MatchController.instance.Visitor_Net.transform.position;
		} else {
			for (int i = 0; i < GameController.instance.active_Interface.GetLocalTeam().player_List.Count; i++) {
				if (GameController.instance.active_Interface.GetLocalTeam().player_List[i].GetBrain().GetAITarget () != null) {
					if (GameController.instance.active_Interface.GetLocalTeam().player_List[i].GetBrain().GetAITarget().GetObject () == mBall.instance.owner) {
						n_Target = GameController.instance.active_Interface.GetLocalTeam().player_List[i].GetObject ();
					}
				}
			}
			
			n_Net = MatchController.instance.Local_Net.transform.position;
		}
		if (n_Target == null) {
			return false;
		} else {
			Vector3 ds = n_Net - mBall.instance.owner.transform.position;
			Vector3 dt = n_Target.transform.position - mBall.instance.owner.transform.position;
			// A dot product of at least 0.5 means the defender is within 60 degrees of the goal
			// line; e.g. a defender 3 units away at 45 degrees (dot about 0.71) blocks the fast
			// break, while one at 90 degrees (dot 0) does not.
			float n_DOT = Vector3.Dot (ds.normalized, dt.normalized);
			if (n_DOT >= .5f && Vector3.Distance (n_Target.transform.position, mBall.instance.owner.transform.position) <= 5f) {
				return false;
			}
		}
		
		return true;
	}
	
	// do a check to see if defensive player nearby
	public void RunDefensiveCheck () {
		// run a check to see if can chase
		if (MatchStateManager.instance.GetState () != MatchStateManager.Match_State.Playing || 
			(mBall.instance.owner == null || mBall.instance.owner.GetPlayer()._Team.GetID () == _Team.GetID ())) {
			return;
		}
		
		// only update every .x seconds
		if (Time.time - _Time_Last_Def_Update < .2f) {
			return;
		}
		_Time_Last_Def_Update = Time.time;
		
		for (int i = 0; i < _Team.player_List.Count; i++) {
			// Only controlling, non-goalie players within mConstants.CHECK_RANGE of the carrier
			// try to tackle, and every one in range does so in the same pass.
			if (_Team.player_List[i].GetObject().stateManager.getState () != mPlayerStateManager.mPlayerState.CONTROLLING) {			// in a bad state, so not concerned
				continue;
			}
			if (_Team.player_List[i].GetFormationPosition () == mFormationManager.Position_Names.Goalie) {
				continue;
			}
			float n_Dist = Vector3.Distance (_Team.player_List[i].GetObject().transform.position, mBall.instance.owner.transform.position);
			
			if (n_Dist > mConstants.CHECK_RANGE) {
				continue;
			}
			_Team.player_List[i].GetObject().event_Manager.CastTackle (mBall.instance.owner);
			// Marks the carrier's own team's ball carrier AI, reached through that team's manager,
			// as having been checked.
			mBall.instance.owner.GetPlayer()._Team.GetAI()._Ball_Carrier_AI._Has_Recieved_Check = true;
		}
	}
	
	/// <summary>
	/// Once the offsides player is no longer the carrier and has crossed to x &gt; 0 for team 0 or
	/// x &lt; 0 for team 1, the two players swap tethers and both references are cleared so the
	/// swap happens once.
	/// </summary>
	public void RunOffsidesMovement () {
		// run through to see if there's a change in switch
		if (_Offsides_Player != null) {
			if (_Offsides_Player != mBall.instance.owner && ((_Team.GetID () == 0 && _Offsides_Player.transform.position.x > 0f) || (_Team.GetID () == 1 && _Offsides_Player.transform.position.x < 0f)) ) {		// players switched
				mFormationTether _Off_Tether = _Offsides_Player_Hold.GetTether ();
				mFormationTether _Hold_Tether = _Offsides_Player.GetTether ();
				
				_Off_Tether.SetCurrentPlayer (_Offsides_Player.GetPlayer ());
				_Hold_Tether.SetCurrentPlayer (_Offsides_Player_Hold.GetPlayer ());
				
				_Offsides_Player = null;
				_Offsides_Player_Hold = null;
			}
		}
	}
	
	/// <summary>
	/// Returns true only for the held offsides player while the ball is on x &lt; 0 for team 0 or x
	/// &gt; 0 for team 1. In that case it steers the player to the centre line at its tether's
	/// centre z; otherwise the caller's normal movement applies.
	/// </summary>
	public bool HandleOffsidesMovement (mPlayer _Player) {
		// 1) check if we have the player
		if (GetOffsidesHeldPlayer () == _Player.GetObject ()) {
			// make sure ball is still on other player then release
			if ((_Team.GetID () == 0 && mBall.instance.transform.position.x < 0f) || (_Team.GetID () == 1 && mBall.instance.transform.position.x > 0f)) {
				// start tether back to normal
				Vector3 _Center = _Player.GetObject ().GetTether ()._Center;
				_Player.GetBrain ().TryMoveTo (new Vector3 (0, 0, _Center.z));
				return true;
			} else {
				return false;
			}
		} else {
			return false;
		}
	}
	
	/// <summary>
	/// Random.Range with integer bounds excludes the maximum, so this picks one of Offense_1 to
	/// Offense_5 and applies it through SetOffensiveFormation.
	/// </summary>
	public void SetToRandomFormation () {
		string n_Name = "Offense_" + UnityEngine.Random.Range (1, 6).ToString ();
		mFormation n_Form = new mFormation (mFormationManager.instance.GetFormation (n_Name), _Team);
		SetOffensiveFormation (n_Form);
	}
}
