/*
 * Runs the ball's state machine. Each unpaused frame, Update dispatches on the current state. That
 * moves the ball along a scripted pass arc or shot path, or times out the dropped, recently-free
 * and face-off-release states, and then records the ball's position. Calls such as PassBall,
 * ShootBall, DropBall, MakeOwned and ActivateScored switch the rigidbody between kinematic and
 * physics-driven motion and set the new state. Pass data must come through SetBallPassData before
 * PassBall, and shot data through SetBallShotData before ShootBall. In online games, scripted
 * passes and shots advance only for the team that made the last touch.
 */
using UnityEngine;

public class mBallStateManager : MonoBehaviour {

	public enum Ball_State 
	{
		Owned,
		Free,
		Recently_Free,

		Shooting,
		Passing,

		Dropped,

		Scored,

		Face_Off,
		Face_Off_Free
	}

	/// <summary>
	/// Assigned in Awake, so it refers to the most recently awakened instance.
	/// </summary>
	public static mBallStateManager instance;

	private float _Recently_Free_Time_Stamp;
	/// <summary>
	/// Seconds measured with Time.time, checked by Case_Dropped.
	/// </summary>
	private static float TIME_IN_DROP_STATE = 0.5f;
	public float _Drop_Time_Stamp;

	public float _Shot_Meter_Fill;
	private float b_Pass_Arc_Height;

	/// <summary>
	/// Written at the end of each unpaused Update. PassGoFree and ShotGoFreeGround subtract it from
	/// the current position to get the ball's direction of travel when scripted motion ends.
	/// </summary>
	public Vector3 b_Past_Last_Frame;
	private float _Shot_Drop_Per_Second;

	public mShootingData _Last_Shooting_Data = new mShootingData();

	private bool hasBallDropped;

	private mPlayerControl b_Pass_Player;

	public bool isShot;
	public bool isShotAttemptedToBlock;

	/// <summary>
	/// Face-off release is measured in match time, while the recently-free window below uses
	/// Time.time.
	/// </summary>
	private static float TIME_IN_FACE_OFF_RELEASE = 0.25f;
	private static float _TIME_IN_RECENTLY_FREE = 0.5f;

	public bool isPassAttemptedToGrab;
	/// <summary>
	/// Pass arc height is the pass distance divided by this value, so a 17-unit pass peaks 2 units
	/// above its origin.
	/// </summary>
	public static float DISTANCE_PER_ONE_HEIGHT = 8.5f;
	private mPassingData _Pass_Data;

	private float f_Release_Time;

	//States

	private Ball_State _State;
	private Ball_State _Last_State;
	/// <summary>
	/// Updated only when entering Passing, Shooting, Face_Off_Free or Dropped, so it keeps the last
	/// in-flight state across later Free or Owned states.
	/// </summary>
	private Ball_State _Last_Bounds_State;

	mConstants.SCORE_EVENT _Shot_Event;

	//Gets
	public float GetPassOriginTime()
	{
		return GetPassData()._Time_Stamp;
	}

	public float GetShootingTime()
	{
		return _Last_Shooting_Data.b_Shot_Origin_Time;
	}

	public Vector3 GetShotTarget()
	{
		return _Last_Shooting_Data.b_Shot_Goal;
	}

	public mShootingData.SHOT_POSITION GetShotType()
	{
		return _Last_Shooting_Data._Last_Shot_Type;
	}

	public void SetState(Ball_State nState)
	{
		// Re-setting the current state returns early, so _Last_State keeps holding the state
		// before the current one.
		if (_State == nState)
			return;

		_Last_State = _State;
		_State = nState;

		if (nState == Ball_State.Passing || nState == Ball_State.Shooting || nState == Ball_State.Face_Off_Free || nState == Ball_State.Dropped)
		{
			_Last_Bounds_State = nState;
		}
	}

	public Ball_State GetLastBoundsState()
	{
		return _Last_Bounds_State;
	}
  
	public Ball_State GetState()
	{
		return _State;
	}

	public Ball_State GetLastState()
	{
		return _Last_State;
	}
		
	public mPlayerControl GetPassTarget()
	{
		return b_Pass_Player;
	}
		
	public Vector3 GetPassTargetPosition()
	{
		return _Pass_Data._Pass_Target;
	}

	public bool GetIsLastShot()
	{
		return isShot;
	}

	void Awake () {
		instance = this;

		_State = Ball_State.Free;
	}
	
	// Update is called once per frame
	void Update () {
		// While the match is Done or Paused, no state advances and b_Past_Last_Frame is not
		// refreshed.
		if (MatchStateManager.instance.GetState() == MatchStateManager.Match_State.Done || MatchStateManager.instance.GetState() == MatchStateManager.Match_State.Paused)
		{
			return;
		}
		// Owned, Free, Scored and Face_Off need no per-frame work here.
		switch(_State)
		{
			case(Ball_State.Shooting):
				Case_Shooting();
				break;
			case(Ball_State.Passing):
				Case_Passing();
				break;
			case(Ball_State.Dropped):
				Case_Dropped();
				break;
			case (Ball_State.Recently_Free):
				Case_RecentlyFree();
				break;
			case (Ball_State.Face_Off_Free):
				Case_FaceOffFree();
				break;
		}

		b_Past_Last_Frame = mBall.instance.transform.position;
	}

	public void Case_RecentlyFree()
	{
		// After half a second in Recently_Free, the ball becomes fully Free.
		if (Time.time - _Recently_Free_Time_Stamp > _TIME_IN_RECENTLY_FREE)
		{
			MakeFree();
		}
	}
		
	public void MakeFaceOff()
	{
		mBall.instance.ReleaseBall();

		mBall.instance.rBody.isKinematic = false;
		mBall.instance.rBody.useGravity = true;

		SetState(Ball_State.Face_Off);
	}

	public void EndFaceOff()
	{
		f_Release_Time = MatchStateManager.instance.GetMatchTime();
		SetState(Ball_State.Face_Off_Free);
	}

	void Case_FaceOffFree()
	{
		// The release window is measured in match time, so it stops counting while the match clock
		// is held.
		if (MatchStateManager.instance.GetMatchTime() - f_Release_Time > TIME_IN_FACE_OFF_RELEASE)
		{
			MakeFree();
		}
	}

	public void DropBall()
	{
		//Drop Time:
		_Drop_Time_Stamp = Time.time;

		// The integer Random.Range excludes its maximum, so each axis gets 10 to 19 halved, giving
		// 5 to 9.5. A 0/1 coin then picks the sign. For example, 14 halves to 7 and a coin of 0
		// makes it −7.
		float vector_DivideOut = 0.5f;

		// DropBall(vector) immediately moves the state on to Recently_Free. Dropped therefore
		// survives only as _Last_State and _Last_Bounds_State.
		SetState(Ball_State.Dropped);

		mBall.instance.rBody.isKinematic = false;
		mBall.instance.rBody.useGravity = true;

		float randX = Random.Range(10, 20) * vector_DivideOut;
		if (Random.Range(0, 2) == 0)
			randX *= -1;

		float randZ = Random.Range(10, 20) * vector_DivideOut;
		if (Random.Range(0, 2) == 0)
			randZ *= -1;

		Vector3 _Drop_Vector = new Vector3(randX, 0, randZ);

		DropBall(_Drop_Vector);
	}

	public void DropBall(Vector3 _Drop_Vector)
	{
		// Zeroing first means the drop vector is added to a ball at rest, not to its previous
		// motion.
		mBall.instance.rBody.velocity = Vector3.zero;

		mBall.instance.ReleaseBall();

		MakeRecentlyFree();

		mBall.instance.rBody.velocity += _Drop_Vector;
	}

	void Case_Dropped()
	{
		if (Time.time - _Drop_Time_Stamp > TIME_IN_DROP_STATE)
			SetState(Ball_State.Free);
	}

	//Passes
	public void SetBallPassData(mPassingData n_Pass_Data)
	{
		_Pass_Data = n_Pass_Data;
	}

	public mPassingData GetPassData()
	{
		return _Pass_Data;
	}

	public void PassBall(mPlayerControl target_Player)
	{
		b_Pass_Player = target_Player;

		Vector3 _Diff = (_Pass_Data._Pass_Target - GetPassData()._Origin_Vector);

		_Diff = _Diff.normalized; 

		// The arc starts from where the ball is now. Its height comes from the distance between
		// this point and the pass target.
		GetPassData()._Origin_Vector = mBall.instance.transform.position;

		float _Height_Dist = Vector3.Distance(GetPassData()._Origin_Vector, _Pass_Data._Pass_Target);

		b_Pass_Arc_Height = _Height_Dist / DISTANCE_PER_ONE_HEIGHT;

		isPassAttemptedToGrab = false;

		// Kinematic with no gravity so that Case_Passing can place the transform directly each
		// frame.
		mBall.instance.rBody.isKinematic = true;
		mBall.instance.rBody.useGravity = false;

		mBall.instance.rBody.velocity = Vector3.zero;

		SetState(Ball_State.Passing);

		mBall.instance.ReleaseBall();

		b_Pass_Player.stateManager.SetPassingTarget();

		// Credits the pass to last_Owner's personal stats, but only when its player has data.
		if (mBall.instance.last_Owner.GetPlayer()._Data != null)
		{
			mBall.instance.last_Owner.GetPlayer()._Data._Stats.SetPasses(mBall.instance.last_Owner.GetPlayer()._Data._Stats.GetPasses() + 1);
		}

	}

	void Case_Passing()
	{
		if (GameController.instance.active_Interface.isOnlineGame() && mBall.instance.last_Owner.GetPlayer()._Team.GetID() != GameController.instance.GetPlayerID())
		{
			return;
		}

		// Progress is 1 − remaining/duration. For a 2 s pass completing at match time 10, at time
		// 9 the remaining time is 1, so progress is 0.5.
		float _Time_Diff = GetPassData()._Completion_Time - MatchStateManager.instance.GetMatchTime();

		float _Percentage_Complete = 1f - (_Time_Diff / GetPassData()._Duration);

		// Horizontal distance only. The height along the arc is ignored.
		float playerDistToBall = Vector3.Distance(new Vector3(mBall.instance.transform.position.x, 0, mBall.instance.transform.position.z), new Vector3(b_Pass_Player.transform.position.x, 0, b_Pass_Player.transform.position.z));
	
		if (_Percentage_Complete < 1f)
		{
			// Triggers the catch animation once per pass, when the receiver comes within 3 units.
			// Online games mirror it to the other clients.
			if (!isPassAttemptedToGrab && playerDistToBall <= 3f)
			{
				b_Pass_Player._Control.TriggerCatch("CatchA");
				if (GameController.instance.active_Interface.isOnlineGame())
				{
					b_Pass_Player._Photon_View.RPC("TriggerCatchAnimation", PhotonTargets.Others);

				}
				isPassAttemptedToGrab = true;
			}
		
			Vector3 _New_Position = Vector3.Lerp(GetPassData()._Origin_Vector, _Pass_Data._Pass_Target, _Percentage_Complete);

			// Height follows sin(π·progress), so it is at origin height at both ends and peaks at
			// the halfway point. At progress 0.5 the ball sits above the xz midpoint at origin.y +
			// arc height.
			float _New_Height = Mathf.Lerp(GetPassData()._Origin_Vector.y, GetPassData()._Origin_Vector.y + b_Pass_Arc_Height, Mathf.Sin(Mathf.Clamp01(_Percentage_Complete) * Mathf.PI));

			_New_Position = new Vector3(_New_Position.x, _New_Height, _New_Position.z);

			mBall.instance.transform.position = _New_Position;

			Debug.DrawLine(new Vector3(GetPassData()._Origin_Vector.x, 1, GetPassData()._Origin_Vector.z), new Vector3(_Pass_Data._Pass_Target.x, 1, _Pass_Data._Pass_Target.z), Color.red, 0.5f);

		}
		else
		{
			// Long sticks use the long catch range; all other stick sizes use the short range.
			float currentCatchRange = mConstants.CATCH_RANGE_SHORT;

			if (_Pass_Data._Target.GetPlayer().stick_size == mPlayer.STICK_SIZE.LONG_STICK)
				currentCatchRange = mConstants.CATCH_RANGE_LONG;
			
			//Pass is Finished:

			//Is Player near the pass
			if (playerDistToBall > currentCatchRange)
			{
				//Dropped
				if (!GameController.instance.active_Interface.isOnlineGame() || mBall.instance.network_View.isMine)
				{
					PassGoFree();
				}
				else
				{
					mBall.instance.networkBall.lastRealPosition = b_Past_Last_Frame;
					mBall.instance.networkBall.realPosition = mBall.instance.transform.position;
					mBall.instance.networkBall.UpdateLocalPass();
					mBall.instance.networkBall.NetworkPassGoFree();
				}
				//Send a network drop if its a network game, else just drop it with predictions
			}
			else
			{
				// A receiver within range takes the ball. Online games send the receiver's
				// formation position and team ID so the other clients pick the ball up too, and
				// the team's pass count rises.
				mBall.instance.ForceBallChange(b_Pass_Player);
				if (GameController.instance.active_Interface.isOnlineGame())
				{
					mBall.instance.network_View.RPC("DemandBallPickUp", PhotonTargets.Others, (int)instance.GetPassData()._Target.GetPlayer().GetFormationPosition(), instance.GetPassData()._Target.GetPlayer()._Team.GetID());
				}
				b_Pass_Player.GetPlayer()._Team._Team_Stats.SetPasses(b_Pass_Player.GetPlayer()._Team._Team_Stats.GetPasses() + 1);
				mSoundManager.instance.TriggerCatchSFX();

			}

			// Clearing the receiver ends the pass. The state itself is changed by the calls above.
			b_Pass_Player = null;
		}


	}

	public void PassGoFree()
	{
		//Actually free:
		mBall.instance.transform.position = new Vector3(instance.GetPassData()._Pass_Target.x, mBall.instance.transform.position.y, instance.GetPassData()._Pass_Target.z);
		mBall.instance.last_Owner.GetPlayer()._Team._Team_Stats.AddGroundBalls(mBall.instance.last_Owner);

		MakeRecentlyFree();

		// The travel direction since last frame is biased 0.2 downward and scaled by
		// GetPassPower(25)·0.9.
		Vector3 _Vel = (mBall.instance.transform.position - b_Past_Last_Frame).normalized;
		_Vel = new Vector3(_Vel.x, _Vel.y - 0.2f, _Vel.z) * mConstants.GetPassPower(25) * 0.9f;

		mBall.instance.rBody.velocity = _Vel;
	}

	public void ActivatePassFree()
	{

	}
	//SHOTS
	public void SetBallShotData(mShootingData.SHOT_POSITION _Shot_Pos, Vector3 n_Target, float cur_Meter_Fill)
	{

		// A fresh object each call discards the previous shot's event and timings.
		_Last_Shooting_Data = new mShootingData();

		_Last_Shooting_Data._Last_Shot_Type = _Shot_Pos;
		_Last_Shooting_Data.b_Shot_Goal = n_Target;
		_Last_Shooting_Data._Meter_Fill = cur_Meter_Fill;

		_Last_Shooting_Data.b_Shot_Origin = mBall.instance.transform.position;
		_Last_Shooting_Data.b_Shot_Speed = mConstants.GetShotPower(cur_Meter_Fill);
		_Last_Shooting_Data._Shooter = mBall.instance.owner;

		_Last_Shooting_Data.b_Distance = Vector3.Distance(_Last_Shooting_Data.b_Shot_Goal, _Last_Shooting_Data.b_Shot_Origin);
		// Duration is distance over speed, so 20 units at a speed of 10 takes 2 s.
		_Last_Shooting_Data.b_Shot_Duration = (_Last_Shooting_Data.b_Distance / _Last_Shooting_Data.b_Shot_Speed);
	}

	public void ShootBall()
	{
		// If no player owns the ball, nothing about the shot changes, including the shot clock.
		if (mBall.instance.owner == null)
		{
			Debug.Log("Ball was released before shot");
			return;
		}

		isShot = true;
		isShotAttemptedToBlock = false;

		// The outcome is decided before the ball flies. A DEFENSE_BLOCK skips the flight and drops
		// the ball back toward the shot origin at speed 10.
		_Last_Shooting_Data.b_Event = mConstants.TryScoreGoal(mBall.instance.owner);

		if (_Last_Shooting_Data.b_Event == mConstants.SCORE_EVENT.DEFENSE_BLOCK)
		{
			Vector3 m_Diff = (instance._Last_Shooting_Data.b_Shot_Goal - instance._Last_Shooting_Data.b_Shot_Origin).normalized;
			m_Diff *= -10f;
			instance.DropBall(m_Diff);
		}
		else
		{
			// Non-kinematic but without gravity. b_Velocity is not assigned in this class.
			mBall.instance.rBody.isKinematic = false;
			mBall.instance.rBody.useGravity = false;

			SetState(Ball_State.Shooting);

			mBall.instance.ReleaseBall();

			_Last_Shooting_Data.b_Shot_Origin_Time = Time.time;
			mBall.instance.last_Owner.GetPlayer()._Team._Team_Stats.AddShots(mBall.instance.last_Owner);

			mBall.instance.rBody.velocity = _Last_Shooting_Data.b_Velocity;
		}

		// Reached on both the blocked and the shot path.
		mMatchUI.instance.ResetShotClock();
		
	}

	public float CalculateCollisionTimeWithFloor()
	{
		//Potential Floor Intersection:
		float _y_vel_sqrd = Mathf.Pow(_Last_Shooting_Data.b_Velocity.y, 2);
		// Takes the later root of y + vy·t + g·t²/2 = 0 with g as _SHOT_GRAVITY, giving t = (vy +
		// √(vy² − 2gy)) / −g. For example, with g = −10, vy = 5 and y = 1.25: √50 ≈ 7.07, so t ≈
		// 12.07/10 ≈ 1.21 s.
		float _Sqrt_of_y_vel_plus_shit = Mathf.Sqrt((_y_vel_sqrd - 2 * -STAT_SCALER_CONSTS._SHOT_GRAVITY * -mBall.instance.transform.position.y));
		float _Add_this_shit = _Last_Shooting_Data.b_Velocity.y + _Sqrt_of_y_vel_plus_shit;

		float t = _Add_this_shit / -STAT_SCALER_CONSTS._SHOT_GRAVITY;
		return t;
	}

	public float CalculateCollisionTimeWithGoal()
	{
		float xposChange = instance._Last_Shooting_Data.b_Shot_Goal.x - mBall.instance.transform.position.x;
		// Time to cover the remaining x distance at constant x velocity. An x velocity of zero
		// makes the division unbounded.
		float _Collision_Time_With_Goal = xposChange / instance._Last_Shooting_Data.b_Velocity.x;

		return _Collision_Time_With_Goal;
	}

	public void CatchTheShot()
	{
		
	}
		
	void Case_Shooting()
	{
		if (GameController.instance.active_Interface.isOnlineGame() && mBall.instance.last_Owner.GetPlayer()._Team.GetID() != GameController.instance.GetPlayerID())
		{
			return;
		}

		// Elapsed time is the shot duration minus the time remaining to _Completion_Time.
		float _Time_Diff = _Last_Shooting_Data.b_Shot_Duration - (_Last_Shooting_Data._Completion_Time - MatchStateManager.instance.GetMatchTime());
		mBall.instance.transform.position = mMathConstants.ShotLerp(_Last_Shooting_Data._Origin_Vector, _Last_Shooting_Data.b_Shot_Calculated_Goal, _Last_Shooting_Data.b_Velocity , _Time_Diff);

		//Force Block Animations
		if (_Last_Shooting_Data._Shooter.GetPlayer()._Team.GetID() == 0)
			GameController.instance.active_Interface.GetVisitorTeam().GetAI()._Goalie_AI.UpdateCheckForBlockAnimation();
		else
			GameController.instance.active_Interface.GetLocalTeam().GetAI()._Goalie_AI.UpdateCheckForBlockAnimation();

		// The shot ends once elapsed time reaches the precomputed floor-collision time, or once
		// the ball is within 0.1 of the ground.
		if (_Time_Diff >= _Last_Shooting_Data._Floor_Collision_Time || mBall.instance.transform.position.y <= 0.1f)
		{
			//GoFree

			if (!GameController.instance.active_Interface.isOnlineGame() || mBall.instance.network_View.isMine)
			{
				ShotGoFreeGround();
			}
			else
			{
				mBall.instance.networkBall.lastRealPosition = b_Past_Last_Frame;
				mBall.instance.networkBall.realPosition = mBall.instance.transform.position;
				mBall.instance.networkBall.UpdateLocalShot();
				mBall.instance.networkBall.NetworkShotGoFree();
			}
			return;
		}
	}

	public void ShotGoFreeGround()
	{
		MakeRecentlyFree();
				
		Vector3 _Vel = (mBall.instance.transform.position - b_Past_Last_Frame).normalized;


		// Keeps the horizontal travel direction with a small fixed lift, and the result is scaled
		// to roughly 15 units per second.
		_Vel = new Vector3(_Vel.x, 0.15f, _Vel.z);
		mBall.instance.rBody.velocity = _Vel * 15;
	}


	//FREE BALL
	public void MakeRecentlyFree()
	{
		_Recently_Free_Time_Stamp = Time.time;
		SetState(Ball_State.Recently_Free);

		// Online clients that do not own the ball keep it kinematic, so it is driven by network
		// updates. Owners and offline games hand the ball to physics and reset the button states.
		if (GameController.instance.active_Interface.isOnlineGame() && !mBall.instance.network_View.isMine)
		{
			mBall.instance.rBody.isKinematic = true;
			mBall.instance.rBody.useGravity = false;

		}
		else
		{
			mBall.instance.rBody.isKinematic = false;
			mBall.instance.rBody.useGravity = true;

			MatchController.instance.ResetButtonStates();
		}
	}
		
	//Scores Goal: 
	public void MakeScored(int TEAM_ID)
	{
		ActivateScored(TEAM_ID);
	}

	public void ActivateScored(int TEAM_ID)
	{
		//Move Score Data Too:
		GameController.instance.active_Interface.ScoreGoal(TEAM_ID);

		// The goal is scored on every client, but only offline games or the ball's owner give it
		// the velocity that drops it into the net.
		if (!GameController.instance.active_Interface.isOnlineGame() || mBall.instance.network_View.isMine)
		{
			mBall.instance.rBody.isKinematic = false;
			mBall.instance.rBody.useGravity = true;

			//Drop into the net
			Vector3 _Score_Vector = new Vector3(_Last_Shooting_Data.b_Shot_Calculated_Goal.x, -1, _Last_Shooting_Data.b_Shot_Calculated_Goal.z);

			_Score_Vector = _Score_Vector.normalized;
			_Score_Vector *= 10;

			mBall.instance.rBody.velocity = _Score_Vector;
		}
		SetState(Ball_State.Scored);

		//Update UI
		mMatchUI.instance.UpdateScore();
	}

	public void MakeFree()
	{
		mBall.instance.rBody.isKinematic = false;
		mBall.instance.rBody.useGravity = true;

		SetState(Ball_State.Free);
	}

	public void MakeOwned()
	{
		// Cleared on pickup, so GetIsLastShot reports true only until someone owns the ball again.
		isShot = false;

		mBall.instance.rBody.isKinematic = true;
		mBall.instance.rBody.useGravity = false;
		SetState(Ball_State.Owned);

		float offs_X = 10f;
		float offs_Y = 10f;
	}
}
