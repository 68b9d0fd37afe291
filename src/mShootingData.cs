/*
 * Holds the state of one shot (shooter, pokers, meter fill, ball path, timing and scoring event)
 * and classifies a target point against the goalie's position. GetShotEventOnGoalie returns the
 * stored event, while GetRelativeShotTypeToNet picks a SHOT_POSITION from depth and height,
 * mirrored by the team of the ball's last owner.
 */
using System.Collections.Generic;
using UnityEngine;

public class mShootingData
{
	public enum SHOT_POSITION
	{
		Center,
		Left,
		Right,
		Top_Left,
		Top_Right,
		Top_Center,
		Buttom_Right,
		Buttom_Left,
		Bottom_Center
	}

	public enum SHOT_DEFENSE
	{
		UNHINDERED,
		FRONTAL_BLOCK,
		RIGHT_BLOCK,
		LEFT_BLOCK
	}

	public mShootingData.SHOT_POSITION _Last_Shot_Type;

	public mShootingData.SHOT_DEFENSE _Defense;

	public bool hasBeenInterrupted;

	public List<mPlayerControl> _Pokers = new List<mPlayerControl>();

	public mPlayerControl _Shooter;

	public float _Meter_Fill;

	public Vector3 b_Shot_Origin;

	public Vector3 b_Shot_Goal;

	public Vector3 b_Shot_Calculated_Goal;

	public Vector3 b_Velocity;

	public float b_Shot_Origin_Time;

	public float b_Shot_Duration;

	public float b_Shot_Speed;

	public float b_Distance;

	public Vector3 _Origin_Vector;

	public float _Network_Lag;

	public float _Time_Stamp;

	public float _Goal_Collision_Time;

	public float _Floor_Collision_Time;

	public float _Completion_Time;

	/// <summary>
	/// Starts as NO_DATA, which GetShotEventOnGoalie returns until something assigns this field.
	/// </summary>
	public mConstants.SCORE_EVENT b_Event = mConstants.SCORE_EVENT.NO_DATA;

	public mConstants.SCORE_EVENT GetShotEventOnGoalie()
	{
		return this.b_Event;
	}

	public mShootingData.SHOT_POSITION GetRelativeShotTypeToNet(Vector3 _Target, Vector3 _Goalie)
	{
		// Only z is made relative to the goalie; x stays as passed and plays no part in the
		// result. For example, a target z of 1.0 with the goalie at 1.8 gives -0.8, which falls
		// into the first side branch.
		_Target = new Vector3(_Target.x, _Target.y, _Target.z - _Goalie.z);
		if (_Target.z < -0.6f)
		{
			if (_Target.y < 0.5f)
			{
				// Needs mBall.instance.last_Owner to be set. Team 0 gets the Left variants in this
				// branch and the Right variants in the z > 0.35 branch, so sides are mirrored
				// between the two teams.
				if (mBall.instance.last_Owner.GetPlayer()._Team.GetID() == 0)
				{
					return mShootingData.SHOT_POSITION.Buttom_Left;
				}
				return mShootingData.SHOT_POSITION.Buttom_Right;
			}
			else if (_Target.y > 1.55f)
			{
				if (mBall.instance.last_Owner.GetPlayer()._Team.GetID() == 0)
				{
					return mShootingData.SHOT_POSITION.Top_Left;
				}
				return mShootingData.SHOT_POSITION.Top_Right;
			}
			else
			{
				if (mBall.instance.last_Owner.GetPlayer()._Team.GetID() == 0)
				{
					return mShootingData.SHOT_POSITION.Left;
				}
				return mShootingData.SHOT_POSITION.Right;
			}
		}
		else if (_Target.z > 0.35f)
		{
			if (_Target.y < 0.5f)
			{
				if (mBall.instance.last_Owner.GetPlayer()._Team.GetID() == 0)
				{
					return mShootingData.SHOT_POSITION.Buttom_Right;
				}
				return mShootingData.SHOT_POSITION.Buttom_Left;
			}
			else if (_Target.y > 1.55f)
			{
				if (mBall.instance.last_Owner.GetPlayer()._Team.GetID() == 0)
				{
					return mShootingData.SHOT_POSITION.Top_Right;
				}
				return mShootingData.SHOT_POSITION.Top_Left;
			}
			else
			{
				if (mBall.instance.last_Owner.GetPlayer()._Team.GetID() == 0)
				{
					return mShootingData.SHOT_POSITION.Right;
				}
				return mShootingData.SHOT_POSITION.Left;
			}
		}
		else if (_Target.y < 0.5f)
		{
			return mShootingData.SHOT_POSITION.Bottom_Center;
		}
		else if (_Target.y > 1.25f)
		{
			return mShootingData.SHOT_POSITION.Top_Center;
		}
		else
		{
			return mShootingData.SHOT_POSITION.Center;
		}
	}
}
