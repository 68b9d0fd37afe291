/*
 * Runs one team's goalie. RunAI first updates whether the goalie counts as in its net, which
 * switches its movement mode. Unless its own team holds a free ball, RunAI then moves the goalie
 * to one of five spots across the net mouth, chosen from the angle between the net and the ball's
 * focus point; otherwise the goalie goes to its defensive position. UpdateCheckForBlockAnimation
 * triggers a block when an opposing shot comes within 4 units, and BallHitGoalie turns contact
 * into a pickup, deflection or catch with a save. Flags carry state between these calls, and RunAI
 * clears them by time or when the ball leaves Shooting, so each shot or touch is handled once.
 */
using UnityEngine;

/// <summary>
/// Manages the move to goalie position
/// </summary>
public class mGoalieAI
{
	private static float _Goalie_Width = 1;
	private static float MAX_BALL_DIST = 10;
	/// <summary>
	/// Seconds the ball owner's stick target must stay changed before StickTracking copies it.
	/// </summary>
	private static float TRACKING_DELAY = 0.25f;
	
	private mAIManager _AI;
	/// <summary>
	/// Last stick target copied by StickTracking, compared with the owner's current target on each
	/// call.
	/// </summary>
	private mStickControl.Stick_Position _Stick_State;
	private bool newTargetTracking = false;
	private bool newMovingTime = false;
	private float _Tracking_Time;
	private float _Movement_Time;
	private Vector3 _Goalie_Center = Vector3.zero;
	public enum GOALIE_STANCE
	                {
						LEFT,
						LEFT_FORWARD,
						CENTER,
						RIGHT_FORWARD,
						RIGHT
					}

	/// <summary>
	/// Written by MovementTracking and read through GetCurrentStance.
	/// </summary>
	private GOALIE_STANCE c_Stance = GOALIE_STANCE.CENTER;
	private GOALIE_STANCE t_Stance = GOALIE_STANCE.CENTER;
	private Vector3 _Net = Vector3.zero;
	/// <summary>
	/// Time of the last accepted touch in BallHitGoalie. RunAI reopens touches 0.5 s after it.
	/// </summary>
	private float _Touch_Timer = 0;
	/// <summary>
	/// Set during a Shooting state and cleared by RunAI once the state changes, so the block
	/// trigger and the shot-event calculation each happen at most once per shot.
	/// </summary>
	private bool isShotAttemptedToBlock = false;
	private bool hasShotTouchedGoalieYet = false;
    private bool isShotCalculated = false;
	public bool isInNet = false;

	public mGoalieAI(mAIManager n_AI)
	{
		_AI = n_AI;
		// Team 0 defends Local_Net and any other id defends Visitor_Net. Height is dropped so
		// later distances are measured in the ground plane.
		if(_AI._Team.GetID() == 0)
		{
			_Net = MatchController.instance.Local_Net.transform.position;
		}
		else
		{
			_Net = MatchController.instance.Visitor_Net.transform.position;
		}
		_Net = new Vector3(_Net.x,0,_Net.z);
	}

	public GOALIE_STANCE GetCurrentStance()
	{
		return c_Stance;
	}

	public void RunAI()
	{
		// Runs first so the movement mode is settled before this call's move order.
		checkIfIsInNet();

        // A free ball with no owner is tracked; otherwise the goalie tracks unless its own team
        // is holding the ball.
        if (mBallStateManager.instance.GetState() != mBallStateManager.Ball_State.Free || (mBallStateManager.instance.GetState() == mBallStateManager.Ball_State.Free && (mBall.instance.owner == null || mBall.instance.owner.GetPlayer()._Team.GetID() != _AI._Team.GetID())))
        {
		    MovementTracking();
        }
        else
        {
            _AI._Team.Goalie.GetBrain().GoToDefensivePosition();
        }

		// Reopens BallHitGoalie 0.5 s after the last accepted touch.
		if(hasShotTouchedGoalieYet && Time.time - _Touch_Timer >= 0.5f)
		{
			hasShotTouchedGoalieYet = false ;
		}

        if (isShotCalculated && mBallStateManager.instance.GetState() != mBallStateManager.Ball_State.Shooting)
        {
            isShotCalculated = false;
        }

		if(isShotAttemptedToBlock && mBallStateManager.instance.GetState() != mBallStateManager.Ball_State.Shooting)
		{
			isShotAttemptedToBlock = false;
		}
	}

	public void UpdateCheckForBlockAnimation()
	{
		// Needs all three: no trigger yet for this shot, the ball in Shooting, and a shooter from
		// the other team.
		if(!isShotAttemptedToBlock && mBallStateManager.instance.GetState() == mBallStateManager.Ball_State.Shooting 
		   && mBall.instance.last_Owner.GetPlayer()._Team.GetID() != _AI._Team.GetID())
		{
            // The flag stays set until RunAI sees the ball leave Shooting, so the shot event is
            // computed once.
            if (!isShotCalculated)
            {
                mBallStateManager.instance._Last_Shooting_Data.GetShotEventOnGoalie();
                isShotCalculated = true;
            } 

			Vector3 _Goalie ;

			// Measures from this team's goalie, found by team id. A missing goalie object returns
			// without setting the flag, so the check repeats on the next call.
			if(_AI._Team.GetID() == 0)
			{
                if (GameController.instance.active_Interface.GetLocalTeam().Goalie.GetObject() == null)
                {
                    return;
                }

				_Goalie = new Vector3(GameController.instance.active_Interface.GetLocalTeam().Goalie.GetObject().transform.position.x,0,GameController.instance.active_Interface.GetLocalTeam().Goalie.GetObject().transform.position.z);
			}
			else
			{
                if (GameController.instance.active_Interface.GetVisitorTeam().Goalie.GetObject() == null)
                {
                    return;
                }

				_Goalie = new Vector3(GameController.instance.active_Interface.GetVisitorTeam().Goalie.GetObject().transform.position.x,0,GameController.instance.active_Interface.GetVisitorTeam().Goalie.GetObject().transform.position.z);
			}

			float dist= Vector3.Distance(new Vector3(mBall.instance.transform.position.x,0,mBall.instance.transform.position.z),_Goalie);

			// The goalie triggered is picked by the shooter's team. Team 0 shots trigger the
			// visitor goalie and team 1 shots the local one, once the ball is within 4 units in
			// the ground plane.
			if(mBall.instance.last_Owner.GetPlayer()._Team.GetID() == 0 && dist <= 4)
			{
				GameController.instance.active_Interface.GetVisitorTeam().Goalie.GetObject()._Control.TriggerGoalie();
				isShotAttemptedToBlock = true;
			}
			else if(mBall.instance.last_Owner.GetPlayer()._Team.GetID() == 1 && dist <= 4)
			{
				GameController.instance.active_Interface.GetLocalTeam().Goalie.GetObject()._Control.TriggerGoalie();
				isShotAttemptedToBlock = true;
			}
		}
	}

	public void BallHitGoalie()
	{
		// Touches within 0.5 s of an accepted one are ignored. The flag is set before any branch,
		// so a touch that returns early below still blocks the next ones.
		if(!hasShotTouchedGoalieYet)
		{	
			hasShotTouchedGoalieYet = true ;

			_Touch_Timer = Time.time;

			// A loose ball goes to the goalie of the team that did not last own it. Online, only
			// the master client sends ConfirmBallPickUp to others, with the goalie's formation
			// position and 2 for visitor or 1 for local.
			if(mBallStateManager.instance.GetState() == mBallStateManager.Ball_State.Free)
			{
				if(mBall.instance.last_Owner.GetPlayer()._Team.GetID() == GameController.instance.active_Interface.GetLocalTeam().GetID())
				{
					mBall.instance.TryPickUpBall(GameController.instance.active_Interface.GetVisitorTeam().Goalie.GetObject());

					if(GameController.instance.active_Interface.isOnlineGame() && PhotonNetwork.isMasterClient)
					{
						mBall.instance.network_View.RPC("ConfirmBallPickUp",PhotonTargets.Others, new object[]{(int)GameController.instance.active_Interface.GetVisitorTeam().Goalie.GetObject().GetPlayer().GetFormationPosition(), 2});
					}
				}
				else
				{
					mBall.instance.TryPickUpBall(GameController.instance.active_Interface.GetLocalTeam().Goalie.GetObject());

					if(GameController.instance.active_Interface.isOnlineGame() && PhotonNetwork.isMasterClient)
					{
						mBall.instance.network_View.RPC("ConfirmBallPickUp",PhotonTargets.Others, new object[]{(int)GameController.instance.active_Interface.GetLocalTeam().Goalie.GetObject().GetPlayer().GetFormationPosition(), 1});
					}
				}
			}
			else if(mBallStateManager.instance._Last_Shooting_Data.b_Event != mConstants.SCORE_EVENT.NO_DATA)
			{
                // Contact is dropped when ball and goalie differ by more than 1 in z and the ball
                // lies outside -1 to 1 in z. Example: ball z 2 with goalie z 0.5 is dropped, while
                // ball z 0.5 with goalie z 2 goes on.
                float _Z_Dif = Mathf.Abs(mBall.instance.transform.position.z - _AI._Team.Goalie.GetObject().transform.position.z);

                if (_Z_Dif > 1)
                {
                    if (mBall.instance.transform.position.z >= 1 || mBall.instance.transform.position.z <= -1)
                    {
                        return;
                    }
                }

				if(mBallStateManager.instance._Last_Shooting_Data.b_Event == mConstants.SCORE_EVENT.GOALIE_DEFLECT)
				{
					// Flips x velocity, normalizes, scales to 10.5, then sets y to 7. Example:
					// velocity (8,0,6) becomes (-0.8,0,0.6), then (-8.4,0,6.3), then (-8.4,7,6.3).
					Vector3 _Reverse_dir = new Vector3(-1 * mBall.instance.rBody.velocity.x,mBall.instance.rBody.velocity.y, mBall.instance.rBody.velocity.z ).normalized;

					
					_Reverse_dir *= 10.5f;
					
					_Reverse_dir = new Vector3( _Reverse_dir.x,7,_Reverse_dir.z);
					
					mBallStateManager.instance.DropBall(_Reverse_dir);
				}
				else
				{
					// Any other recorded event is a catch by the goalie facing the shooter,
					// followed by a save credited to that goalie's team.
					if(mBall.instance.last_Owner.GetPlayer()._Team.GetID() == GameController.instance.active_Interface.GetLocalTeam().GetID()) 
					{
						mBall.instance.CatchShot(GameController.instance.active_Interface.GetVisitorTeam().Goalie.GetObject());
					}
					else
					{
						mBall.instance.CatchShot(GameController.instance.active_Interface.GetLocalTeam().Goalie.GetObject());
					}

					if(mBall.instance.last_Owner.GetPlayer()._Team.GetID() == 0)
					{
						GameController.instance.active_Interface.GetVisitorTeam()._Team_Stats.AddSaves(GameController.instance.active_Interface.GetVisitorTeam().Goalie.GetObject());
					}
					else
					{
						GameController.instance.active_Interface.GetLocalTeam()._Team_Stats.AddSaves(GameController.instance.active_Interface.GetLocalTeam().Goalie.GetObject());
					}
				}
			}
		}
	}

	private void checkIfIsInNet()
	{
		// Hysteresis: the goalie enters within 3 units when on the field side of the net line, and
		// leaves beyond 5 units or once past that line. Example: net at x 40 and goalie at x 38, 2
		// away, enters; at 4 away it stays in; at 6 away or x 41 it leaves.
		float dist = Vector3.Distance(_AI._Team.Goalie.GetObject().transform.position,_Net);

		if(isInNet)
		{
			bool x_Check = false;

			if(_Net.x > 0 && _AI._Team.Goalie.GetObject().transform.transform.position.x > _Net.x)
			{
				x_Check = true;
			}
			else if(_Net.x < 0 && _AI._Team.Goalie.GetObject().transform.transform.position.x < _Net.x)
			{
				x_Check = true;
			}

			if(dist > 5 || x_Check)
			{
				isInNet = false;
				_AI._Team.Goalie.GetObject().movement_Manager.SetToGeneral();
			}
		}
		else
		{
			if(dist < 3)
			{
				bool x_Check = false;

				if(_Net.x > 0 && _AI._Team.Goalie.GetObject().transform.transform.position.x < _Net.x)
				{
					x_Check = true;
				}
				else if(_Net.x < 0 && _AI._Team.Goalie.GetObject().transform.transform.position.x > _Net.x)
				{
					x_Check = true;
				}
				
				if(x_Check)
				{
					isInNet = true;
					_AI._Team.Goalie.GetObject().movement_Manager.SetToGoalie();
				}
			}
		}
	}

	/// <summary>
	/// Movements the tracking.
	/// </summary>
	private void MovementTracking()
	{
		// Base spot is the net shifted 1.5 on x, negative for team 0 and positive otherwise. The
		// bucket from GetGoaliePos then adds an x step and a z step.
		GOALIE_STANCE _Target_Stance = GOALIE_STANCE.CENTER;
		Vector3 _Target_Position = new Vector3(0,0,0);

		if(_AI._Team.GetID() == 0)
		{
			_Target_Position = MatchController.instance.Local_Net.transform.position;
			_Target_Position -= new Vector3(1.5f,0,0);
		}
		else
		{
			_Target_Position = MatchController.instance.Visitor_Net.transform.position;
			_Target_Position += new Vector3(1.5f,0,0);
		}

		int _Position = GetGoaliePos();

		// Buckets ±2 use side stances with z ±1.5 and an x step of 0.75, and ±1 use forward
		// stances with z ±0.75 and 0.5. Team 0 adds the x step, other teams subtract it, and left
		// and right names swap between teams. Example: team 0, bucket 2 gives x net-0.75, z +1.5,
		// stance RIGHT.
		if(_Position == 2)
		{
			if(_AI._Team.GetID() == 0)
			{
				_Target_Stance = GOALIE_STANCE.RIGHT;
				_Target_Position += new Vector3(0.75f,0,0);
			}
			else
			{
				_Target_Stance = GOALIE_STANCE.LEFT;
				_Target_Position -= new Vector3(0.75f,0,0);
			}
			
			_Target_Position += new Vector3(0,0,1.5f);
		}
		else if(_Position == 1)
		{
			if(_AI._Team.GetID() == 0)
			{
				_Target_Stance = GOALIE_STANCE.RIGHT_FORWARD;
				_Target_Position += new Vector3(0.5f,0,0);
			}
			else
			{
				_Target_Stance = GOALIE_STANCE.LEFT_FORWARD;
				_Target_Position -= new Vector3(0.5f,0,0);
			}
			
			_Target_Position += new Vector3(0,0,0.75f);
		}
		else if(_Position == -1)
		{
			if(_AI._Team.GetID() == 0)
			{
				_Target_Stance = GOALIE_STANCE.LEFT_FORWARD;
				_Target_Position += new Vector3(0.5f,0,0);
			}
			else
			{
				_Target_Stance = GOALIE_STANCE.RIGHT_FORWARD;
				_Target_Position -= new Vector3(0.5f,0,0);
			}
			
			_Target_Position += new Vector3(0,0,-0.75f);
		}
		else if(_Position == -2)
		{
			if(_AI._Team.GetID() == 0)
			{
				_Target_Stance = GOALIE_STANCE.LEFT;
				_Target_Position += new Vector3(0.75f,0,0);
			}
			else
			{
				_Target_Stance = GOALIE_STANCE.RIGHT;
				_Target_Position -= new Vector3(0.75f,0,0);
			}
			
			_Target_Position += new Vector3(0,0,-1.5f);
		}
		else
		{
			if(_AI._Team.GetID() == 0)
			{
				_Target_Position += new Vector3(0.25f,0,0);
			}
			else
			{
				_Target_Position -= new Vector3(0.25f,0,0);
			}
		}

			// Height is dropped for the move order, and the stance is stored after the order is
			// issued.
			_AI._Team.Goalie.GetBrain().TryMoveTo(new Vector3(_Target_Position.x,0,_Target_Position.z));
                c_Stance = _Target_Stance;
	}

	/// <summary>
	/// Gets the some state of the goalie.
	/// </summary>
	/// <returns>The goalie position x.</returns>
	private int GetGoaliePos()
	{
		Vector3 _Position = Vector3.zero;

		// Focus point: the pass target during a pass, else the ball owner, else the ball itself.
		if(mBallStateManager.instance.GetState() == mBallStateManager.Ball_State.Passing)
		{
			_Position = mBallStateManager.instance.GetPassTarget().transform.position;
		}
		else if(mBall.instance.owner != null)
		{
			_Position = mBall.instance.owner.transform.position;
		}
		else
		{
			_Position = mBall.instance.transform.position;
		}

		_Position = new Vector3(_Position.x,0,_Position.z);
		
		// Points from the focus to the net. The reference axis points along x toward the net's
		// side, so a focus straight in front of the net gives angle 0.
		Vector3 _Dir_to_Ball = _Net - _Position;

		Vector3 _Net_Dir_Right = Vector3.zero;
		Vector3 _Dot_Dir = new Vector3(0,0,-1);
		
		if(_Net.x > 0)
		{
			_Net_Dir_Right = new Vector3(1,0,0);
		}
		else
		{
			_Net_Dir_Right = new Vector3(-1,0,0);
		}
		
		// Vector3.Angle is unsigned (0–180), so the side comes from the dot with (0,0,-1).
		// Mathf.Sign gives 1 when the focus z is at or above the net's. Example: net (40,0,0) and
		// ball (38,0,5) give direction (2,0,-5), angle about 68 and result 2; ball (30,0,0) gives
		// 0. A focus behind the net line exceeds 90 degrees and lands in ±2.
		float _Angle = Vector3.Angle(_Dir_to_Ball.normalized,_Net_Dir_Right);
		
		int _Dot = (int)Mathf.Sign(Vector3.Dot(_Dir_to_Ball,_Dot_Dir));

		if(_Angle > 60)
		{
			return 2 * _Dot;
		}
		else if(_Angle > 30)
		{
			return 1 * _Dot;
		}
		
		if(_Angle < -60)
		{
			return -2 * _Dot;
		}
		else if(_Angle < -30)
		{
			return -1 * _Dot;
		}

		return 0;
	}

	/// <summary>
	/// Sticks the tracking.
	/// </summary>
	private void StickTracking()
	{
		// The first differing call stores the time. After TRACKING_DELAY, the target is copied and
		// the goalie's stick is shifted by a small offset for the four listed states, or zero for
		// any other. A matching target clears the pending flag.
		if(mBall.instance.owner.GetStick().GetTargetState() != _Stick_State)
		{
			if(!newTargetTracking)
			{
				_Tracking_Time = Time.time;
				newTargetTracking = true;
			}
			else
			{
				if(Time.time - _Tracking_Time > TRACKING_DELAY)
				{
					Vector3 _Target_Tracking_Pos = Vector3.zero;

					_Stick_State = mBall.instance.owner.GetStick().GetTargetState();

					switch(mBall.instance.owner.GetStick().GetTargetState())
					{
						case mStickControl.Stick_Position.Left :
								_Target_Tracking_Pos = new Vector3(0,0,1 * 0.33f);
								break;

						case mStickControl.Stick_Position.Forward_Left :
								_Target_Tracking_Pos = new Vector3(0,1 * 0.66f,1 * 0.33f);
								break;

						case mStickControl.Stick_Position.Right :
								_Target_Tracking_Pos = new Vector3(0,0,-1 * 0.33f);
								break;

						case mStickControl.Stick_Position.Forward_Right :
								_Target_Tracking_Pos = new Vector3(0,1 * 0.5f,-1 * 0.33f);
								break;
					}
					_AI._Team.Goalie.GetObject().GetStick().ShiftStick(_Target_Tracking_Pos);
				}
			}
		}
		else
		{
			newTargetTracking = false;
		}


	}
}
