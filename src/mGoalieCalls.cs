/*
 * Picks the goalie's spoken call from where an opposing ball carrier stands relative to this AI
 * team's own net. UpdateGoalieVoiceCall evaluates only while the goalie audio source is silent.
 * RunCall remembers the last call so the same call is not repeated back to back. That memory
 * resets to NONE whenever no opponent holds the ball inside the defended zone.
 */
using UnityEngine;

public class mGoalieCalls  {

	public enum Call_Positions
	{
		NONE,
		X,
		CENTER,
		TOP_LEFT,
		TOP_RIGHT,
		SIDE_LEFT,
		SIDE_RIGHT
	}

	public mAIManager _AI;

	private Call_Positions _Last_Call_Position;

	public mGoalieCalls(mAIManager n_AI)
	{
		_AI = n_AI;
	}

	public void UpdateGoalieVoiceCall()
	{
		//Only check this once we are done finishing the last call
		if (!mSoundManager.instance._Goalie_Source.isPlaying)
		{
			RunCall();
		}
	}

	void RunCall()
	{
		// No carrier clears the memory, so the next possession can repeat the previous call.
		if (mBall.instance.owner == null)
		{
			_Last_Call_Position = Call_Positions.NONE;
			return;
		}

		float ang = 0;

		// Team 0 reacts only to a team 1 carrier past x = 14; team 1 mirrors this at x < −14
		// against team 0.
		if (_AI._Team.GetID() == 0)
		{
			if (mBall.instance.owner.transform.position.x > 14f && mBall.instance.owner.GetPlayer()._Team.GetID() == 1)
			{
			}
			else
			{
				_Last_Call_Position = Call_Positions.NONE;
				return;
			}
		}
		else
		{
			if (mBall.instance.owner.transform.position.x < -14f && mBall.instance.owner.GetPlayer()._Team.GetID() == 0)
			{
			}
			else
			{
				_Last_Call_Position = Call_Positions.NONE;
				return;
			}
		}

		Vector3 _Net = _AI.friendly_Net;
		Vector3 _Ball = mBall.instance.owner.transform.position;

		Vector3 _Diff = (_Ball - _Net);

		_Diff = _Diff.normalized;

		// Angle between the net-to-carrier direction and the direction from the net toward the
		// world origin. Under 30° gives center, under 65° top, under 130° side, and anything wider
		// gives X.
		ang = Vector3.Angle(-_Net.normalized, _Diff);

		if (ang < 30)
		{
			if (_Last_Call_Position == Call_Positions.CENTER)
				return;
			mSoundManager.instance.TriggerGoalieCall(mSoundManager.instance._Goalie_Top_Center);
			_Last_Call_Position = Call_Positions.CENTER;
		}
		else if (ang < 65)
		{
			// Right or left is chosen from the sign of z combined with the carrier's team, so the
			// sides are mirrored for each net.
			if ((mBall.instance.owner.transform.position.z > 0 && mBall.instance.owner.GetPlayer()._Team.GetID()== 1) || (mBall.instance.owner.transform.position.z < 0 && mBall.instance.owner.GetPlayer()._Team.GetID() == 0))
			{
				if (_Last_Call_Position == Call_Positions.TOP_RIGHT)
					return;
				mSoundManager.instance.TriggerGoalieCall(mSoundManager.instance._Goalie_Top_Right);
				_Last_Call_Position = Call_Positions.TOP_RIGHT;
			}
			else
			{
				if (_Last_Call_Position == Call_Positions.TOP_LEFT)
					return;
				mSoundManager.instance.TriggerGoalieCall(mSoundManager.instance._Goalie_Top_Left);
				_Last_Call_Position = Call_Positions.TOP_LEFT;
			}
		}
		else if (ang < 130)
		{
			if ((mBall.instance.owner.transform.position.z > 0 && mBall.instance.owner.GetPlayer()._Team.GetID() == 1) || (mBall.instance.owner.transform.position.z < 0 && mBall.instance.owner.GetPlayer()._Team.GetID() == 0))
			{
				if (_Last_Call_Position == Call_Positions.SIDE_RIGHT)
					return;
				mSoundManager.instance.TriggerGoalieCall(mSoundManager.instance._Goalie_Side_Right);
				_Last_Call_Position = Call_Positions.SIDE_RIGHT;
			}
			else
			{
				if (_Last_Call_Position == Call_Positions.SIDE_LEFT)
					return;
				mSoundManager.instance.TriggerGoalieCall(mSoundManager.instance._Goalie_Side_Left);
				_Last_Call_Position = Call_Positions.SIDE_LEFT;
			}
		}
		else 
		{
			if (_Last_Call_Position == Call_Positions.X)
				return;
			mSoundManager.instance.TriggerGoalieCall(mSoundManager.instance._Goalie_X);
			_Last_Call_Position = Call_Positions.X;
		}
	}
}
