/*
 * Holds match tuning numbers and the static formulas that turn them, player stats and team
 * difficulty into game values. Stats are scaled by dividing by 99; computer-controlled teams have
 * ranges and tackles scaled by a difficulty multiplier. For shots, GetNetShotTarget turns a stick
 * direction into a SHOT_POSITION and GetShotTargetPosition turns that into a point on the net
 * being attacked. TryScoreGoal later judges the shot from mBallStateManager's last shooting data.
 * The class keeps no instance state, but its public static fields can be reassigned by any script
 * and every later call sees the change. Many methods read the MatchController, GameController and
 * mBall singletons, so those must be set up first.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

public class mConstants
{
	/// <summary>
	/// Draws two debug rays for 0.25 seconds from _Position, each Range long and turned Angle
	/// degrees to either side of _Forward in the XZ plane. Angle is per side, so the whole cone
	/// opens 2×Angle. The Y part of each edge is dropped, so the cone lies flat at _Position's
	/// height. Example: Range 2, _Forward (0,0,1), Angle 90 gives end points _Position+(2,0,0) and
	/// _Position+(-2,0,0).
	/// </summary>
	public static void DrawCone (float Range, float Angle, Vector3 _Position, Vector3 _Forward, Color _Color)
	{
		// Degrees to radians (π/180).
		float _Angle = 0.0174532925f * Angle;

		Vector3 _Forward_Normal = Range *_Forward;
		Vector3 _Left_Bound =  new Vector3
			(
				_Forward_Normal.x * Mathf.Cos (_Angle) + _Forward_Normal.z * Mathf.Sin (_Angle),
				0f,
				-(_Forward_Normal.x * Mathf.Sin (_Angle) ) + _Forward_Normal.z * Mathf.Cos (_Angle)
			);
		Vector3 _Right_Bound = new Vector3
			(
				_Forward_Normal.x * Mathf.Cos (_Angle) - _Forward_Normal.z * Mathf.Sin (_Angle),
				0f,
				_Forward_Normal.x * Mathf.Sin (_Angle) + _Forward_Normal.z * Mathf.Cos (_Angle)
			);

		Vector3 _True_Left_Bound = _Left_Bound + _Position;
		Vector3 _True_Right_Bound = _Right_Bound + _Position;

		Debug.DrawLine ( _Position, _True_Left_Bound, _Color ,0.25f);
		Debug.DrawLine (_Position, _True_Right_Bound, _Color ,0.25f);
	}



    /// <summary>
    /// Block reach starts at the short or long stick base and adds the REACTION share of the
    /// variance. Only non-player teams are then scaled by difficulty; any difficulty not listed
    /// keeps 1. Example: long stick and REACTION 99 give 1.75 + 0.5 = 2.25; on an EASY computer
    /// team that becomes 2.25 × 0.8 = 1.8.
    /// </summary>
    public static float CalculateBlockRange(mPlayer _Player)
    {
        float _Range = mConstants.DEFENSE_SHORT_RANGE;
        if (_Player.stick_size == mPlayer.STICK_SIZE.LONG_STICK)
        {
            _Range = mConstants.DEFENSE_LONG_RANGE;
        }
        _Range += (_Player._Data.REACTION / 99f) * mConstants.DEFENSE_RANGE_VARIANCE;


        //NPC Diffuculty
        if (_Player._Team.isPlayerTeam == false)
        {
            float multiplyer = 1f;
            if (_Player._Team.GetData()._diffuculty == mTeamData.DIFFICULTY.REALLY_EASY)
            {
                multiplyer = 0.7f;
            }
            else if (_Player._Team.GetData()._diffuculty == mTeamData.DIFFICULTY.EASY)
            {
                multiplyer = 0.8f;
            }
            else if (_Player._Team.GetData()._diffuculty == mTeamData.DIFFICULTY.HARD)
            {
                multiplyer = 1.1f;
            }
            else if (_Player._Team.GetData()._diffuculty == mTeamData.DIFFICULTY.VERY_HARD)
            {
                multiplyer = 1.2f;
            }
            _Range *= multiplyer;
        }


        return _Range;
    }

	private static float CLOSE_SHOT_VALUE = 6f;
	private static float MIDDLE_SHOT_VALUE = 9f;
	private static float FAR_SHOT_VALUE = 13f;
	/// <summary>
	/// These two feed GetPassPower, which spans 17 to 28 as pass skill goes from 0 to 99.
	/// </summary>
	private static float MIN_PASS_SPEED = 17f;
	private static float ADDATIVE_PASS_SPEED = 11f;
	private static float BASE_REACTION_SPEED = 0.4f;
	private static float PER_TILE_REACTION_PENALTY = 0.5f;
	public static float SHOT_MISSED_DROP_RATE = 3f;

    //Ranges
    public static float DEFENSE_LONG_RANGE = 1.75f;
    public static float DEFENSE_SHORT_RANGE = 1.25f;
    /// <summary>
    /// Added in full only at REACTION 99; REACTION 0 adds nothing.
    /// </summary>
    public static float DEFENSE_RANGE_VARIANCE = 0.5f;
    public static float CHECK_RANGE = 1.5f;

    public static float DEFENSE_POKE_LONG_RANGE = 2.5f;
    public static float DEFENSE_POKE_RANGE = 2f;
    public static float DEFENSE_POKE_RANGE_VARIANCE = 0.5f;

    public static float CATCH_RANGE_LONG = 3.5f;
    public static float CATCH_RANGE_SHORT = 3f;


	public static string QUARTER_1_TEXT = "1st";
	public static string QUARTER_2_TEXT = "2nd";
	public static string QUARTER_3_TEXT = "3rd";
	public static string QUARTER_4_TEXT = "4th";
	public static float QUARTER_TIME = 900;
	public static float SHOT_TIME = 30f;

    public static float FULL_BLOCK_PENALTY_VALUE = 100f;
    public static float COVERED_BLOCK_PENALTY_VALUE = 50f;

    public static float _FACE_OFF_MAX_REACTION = 0.75f;
    public static float _FACE_OFF_MIN_REACTION = 0.2f;

    public static float _TOTAL_STAT_ROLL_POINTS = 500f;

    public static float _BALL_RELEASE_HEIGHT = 1.25f;

    //Tiers
    public static int _MAX_SUBS_ON_ROSTER = 20;

    //Turning
    public static float _STANDSTILLE_TURN_TIMEOUT = 0.25f;

    //Passing
    public static float _BASE_PASS_RANGE = 10f;
    public static float _ADDATIVE_PASS_RANGE = 20f;
    public static float _PASS_YELLOW_MODIFYER = 1.5f;


    //SEASON
    public static int _MAX_TEAMS_ABOVE_ME_FOR_LOCK= 16;

    //AI Timeings
    public static float _AI_TIME_TO_SHOOT_AFTER_PASS = 0.25f;

    /// <summary>
    /// The four RollPlayerStats methods differ only in the int array they pass to
    /// GenerateTargetedPlayer. Each rolls a temporary player and copies its six stats into _Data,
    /// leaving other fields of _Data, such as _Num_Trainings, untouched.
    /// </summary>
    public static void RollPlayerStatsMiddie(mPlayerData _Data, int _Rarity)
    {
        mPlayerData _Temp_Data = mConstantStatGenerator.GenerateTargetedPlayer(_Rarity, new int[0]);
        _Data.SPEED = _Temp_Data.SPEED;
        _Data.STRENGTH = _Temp_Data.STRENGTH;
        _Data.REACTION = _Temp_Data.REACTION;
        _Data.SHOOTING = _Temp_Data.SHOOTING;
        _Data.PASSING = _Temp_Data.PASSING;
        _Data.HANDLES = _Temp_Data.HANDLES;

    }

    public static void RollPlayerStatsAttacker(mPlayerData _Data, int _Rarity)
    {
        mPlayerData _Temp_Data = mConstantStatGenerator.GenerateTargetedPlayer(_Rarity, new int[2] { 3, 5 });
        _Data.SPEED = _Temp_Data.SPEED;
        _Data.STRENGTH = _Temp_Data.STRENGTH;
        _Data.REACTION = _Temp_Data.REACTION;
        _Data.SHOOTING = _Temp_Data.SHOOTING;
        _Data.PASSING = _Temp_Data.PASSING;
        _Data.HANDLES = _Temp_Data.HANDLES;
    }

    public static void RollPlayerStatsDefender(mPlayerData _Data, int _Rarity)
    {
        mPlayerData _Temp_Data = mConstantStatGenerator.GenerateTargetedPlayer(_Rarity, new int[2] { 1, 2 });
        _Data.SPEED = _Temp_Data.SPEED;
        _Data.STRENGTH = _Temp_Data.STRENGTH;
        _Data.REACTION = _Temp_Data.REACTION;
        _Data.SHOOTING = _Temp_Data.SHOOTING;
        _Data.PASSING = _Temp_Data.PASSING;
        _Data.HANDLES = _Temp_Data.HANDLES;
    }

    public static void RollPlayerStatsGoalie(mPlayerData _Data, int _Rarity)
    {
        mPlayerData _Temp_Data = mConstantStatGenerator.GenerateTargetedPlayer(_Rarity, new int[1] { 2 });
        _Data.SPEED = _Temp_Data.SPEED;
        _Data.STRENGTH = _Temp_Data.STRENGTH;
        _Data.REACTION = _Temp_Data.REACTION;
        _Data.SHOOTING = _Temp_Data.SHOOTING;
        _Data.PASSING = _Temp_Data.PASSING;
        _Data.HANDLES = _Temp_Data.HANDLES;
    }


	/// <summary>
	/// Delta is loser rating minus winner rating, and bigger wins over stronger teams return more.
	/// Bands: −150 or below gives 10, −149 to −50 gives 15, −49 to 49 gives 20, 50 and up gives 30.
	/// Example: winner 1000, loser 1100 gives delta 100, so 30. The result is always positive;
	/// applying it is left to the caller.
	/// </summary>
	public static int GetRatingChangeBetweenTeams(int _Team_Winner, int _Team_Loser)  
	{
		int _Value = 0;
		int _Delta = _Team_Loser - _Team_Winner;
		if (_Delta <= -150) // ball of ass
		{
			_Value = 10;
		}
		else if (_Delta <= -50) // favored
		{
			_Value = 15;
		}
		else if (_Delta < 50) //even
		{
			_Value = 20;
		}
		else  //under dog
		{
			_Value = 30;
		}
		return _Value;
	}

	/// <summary>
	/// Simulates a result without playing, returning 1 or 2 for the argument that wins. The weaker
	/// side's upset chance in percent is (bottom/top)/2 − 0.05, times 100. Example: 800 against
	/// 1000 gives 0.4 − 0.05 = 0.35, so 35%. Because the ratio never exceeds 1, the upset chance is
	/// at most 45%.
	/// </summary>
	public static int PlayTwoTeamsBehindScenes(mTeamData _Team_1, mTeamData _Team_2)
	{
		mTeamData _Team_Top = _Team_1;
		mTeamData _Team_Bottom = _Team_2;
		// Swapping only when strictly lower means equal ratings leave _Team_2 as the bottom side,
		// so at equal ratings team 2 wins about 45% of the time.
		if (_Team_Top._Rating < _Team_Bottom._Rating) 
		{
			_Team_Top = _Team_2;
			_Team_Bottom = _Team_1;
		}
		float _Percent = (float)_Team_Bottom._Rating/(float)_Team_Top._Rating;
		_Percent /= 2f;
		_Percent -= 0.05f;
		_Percent *= 100;

		// The integer overload of Random.Range excludes the max, so this yields 0 to 99.
		int _Random_Percent = UnityEngine.Random.Range (0, 100);

		int _Temp_Value = 0;
		// The strict rating checks map the winner back to argument order. With equal ratings, the
		// else branches give 2 on an upset and 1 otherwise.
		if (_Random_Percent < _Percent) {
			//_Team_Bottom wins
			if (_Team_1._Rating > _Team_2._Rating) {
				return 2;
			} else {
				return 1;
			}
		} else {
			if (_Team_1._Rating > _Team_2._Rating) {
				return 1;
			} else {
				return 2;
			}
		}


	}

	//--------------------------------------------------
	//			//Calculates the player's training cost
	//			//@param mPlayerData _Data - The player's 
	//			//						   stats & traning
	//--------------------------------------------------
	public static int GetTrainingCost(mPlayerData _Data)
	{
		// Grows by 50 per past training with no cap: 0 trainings cost 500, 3 cost 650.
		return 500+50*_Data._Num_Trainings;
	}


	//--------------------------------------------------
	//					//Shot Speed, Height & Direction
	//--------------------------------------------------
	public static float GetShotPower(float _Meter_Fill)
	{
	

		// The meter is snapped to four steps: 0, 0.5, 0.75 or 1. Power is then 13 + 8×step +
		// 4×SHOOTING/99, so it ranges from 13 to 25. Example: fill 0.7 snaps to 0.75, and with
		// SHOOTING 99 that gives 13 + 6 + 4 = 23. It reads the current ball owner's stats, so
		// someone must hold the ball.
		float _Return = 0;
		float _Temp_Shot_Fill = _Meter_Fill;

		if(_Temp_Shot_Fill <.5f)//slightly pointless, but still
		{
			_Temp_Shot_Fill = 0f;
		}
		else if(_Temp_Shot_Fill <.65f)
		{
			_Temp_Shot_Fill = .5f;
		}
		else if(_Temp_Shot_Fill <.85f)
		{
			_Temp_Shot_Fill = .75f;
		}
		else
		{
			_Temp_Shot_Fill = 1f;
		}

		_Return = 13 + (8*_Temp_Shot_Fill) + (4*(mBall.instance.owner.GetPlayer()._Data.SHOOTING/99f));

		return _Return;
	}
	
	//Higher Is Better
	public static float GetPassPower(int pass_Skill)
	{
		// Pass skill 0 gives 17; skill 99 gives 28.
		float _Reaction_Time = pass_Skill/99f;
		return MIN_PASS_SPEED+_Reaction_Time*ADDATIVE_PASS_SPEED;
		
	}



	//Calculates the direction of the shot based on stick direciton
	public static mShootingData.SHOT_POSITION GetNetShotTarget(Vector3 _Dir, mPlayerControl _Player)
	{	
		// Checks run in a fixed order, so strong vertical input wins over sideways. A z of ±0.9 or
		// beyond gives bottom or top centre. Otherwise positive x is Right at 0.8 or more, else
		// top or bottom by the sign of z. An x of −0.8 or less is Left. Everything else is
		// Top_Left or Buttom_Left by z. Example: (0.5,0,0.5) gives Top_Right, and (0,0,0.5) gives
		// Top_Left. Zero z with 0 < x < 0.8 falls to Buttom_Right.
		mShootingData.SHOT_POSITION _Return = mShootingData.SHOT_POSITION.Center;

		if(_Dir == Vector3.zero)
		{
			return _Return;
		}
		else if(_Dir.z <= -.9f)//down
		{
				_Return = mShootingData.SHOT_POSITION.Bottom_Center;	
				
		}
		else if(_Dir.z >= .9f)//up
		{
				_Return = mShootingData.SHOT_POSITION.Top_Center;
				
		}
		else if(_Dir.x > 0)
		{
			if(_Dir.x >= .8f)
			{
				_Return = mShootingData.SHOT_POSITION.Right;
			}
			else if( _Dir.z >0)
			{
				_Return = mShootingData.SHOT_POSITION.Top_Right;
			}
			else
			{
				_Return = mShootingData.SHOT_POSITION.Buttom_Right;
			}

		}
		else if(_Dir.x <= -.8f)
		{
			_Return = mShootingData.SHOT_POSITION.Left;
		}
		else if(_Dir.z > 0)
		{
			_Return = mShootingData.SHOT_POSITION.Top_Left;
		}
		else
		{
			_Return = mShootingData.SHOT_POSITION.Buttom_Left;
		}

		return _Return;
	}

	//Calculates the main target of the shot
	public static Vector3 GetShotTargetPosition(mShootingData.SHOT_POSITION _Shot_Type, mPlayerControl _Player)
	{
		mNet _Net;
		
		// Team ID 0 aims at the visitor net; any other ID aims at the local net.
		if(_Player.GetPlayer()._Team.GetID()==0)
		{
			_Net = MatchController.instance.Visitor_Net;
		}
		else
		{
			_Net = MatchController.instance.Local_Net;
		}

		Vector3 _Target = _Net.GetCenter();
		switch (_Shot_Type) 
		{
			case mShootingData.SHOT_POSITION.Top_Left:
				_Target = _Net.GetTopLeft();
				break;
			case mShootingData.SHOT_POSITION.Top_Center:
				_Target = _Net.GetTopCenter();
				break;
			case mShootingData.SHOT_POSITION.Top_Right:
				_Target = _Net.GetTopRight();
				break;
			case mShootingData.SHOT_POSITION.Left:
				_Target = _Net.GetLeft();
				break;
			case mShootingData.SHOT_POSITION.Right:
				_Target = _Net.GetRight();
				break;
			case mShootingData.SHOT_POSITION.Buttom_Left:
				_Target = _Net.GetBottomLeft();
				break;
			case mShootingData.SHOT_POSITION.Bottom_Center:
				_Target = _Net.GetBottomCenter();
				break;
			case mShootingData.SHOT_POSITION.Buttom_Right:
				_Target = _Net.GetBottomRight();
				break;
			// Center and any unlisted value keep the net centre picked above.
			default:
				break;
		}

		return _Target;
	}


	//--------------------------------------------------
	//			//Calculates the shot direction, and returns
	//			//The outcome of the shot event
	//--------------------------------------------------
	public enum SHOT_ANGLE
	{
		/// <summary>
		/// TryScoreGoal sets this from the shooter's angle off the line from the net through the
		/// world origin.
		/// </summary>
		GOOD,
		SIDE,
		BAD,
		IMPOSSIBLE
	}

	//@ Calculating Inaccuracy Range
	public static float GetShotDistance(mPlayerControl _Shooter, Vector3 _Net, float _Meter_Acc)
	{
		// The meter is mapped before use: 0.2 or less counts as 0, above 0.2 up to 0.4 counts as
		// 0.4, and higher values count as they are. So a fill of 0.3 scores higher than its raw
		// value. The result adds the base accuracy, the SHOOTING share and the meter share, all
		// weighted by STAT_SCALER_CONSTS.
		float Opportunity = 0;
		if(_Meter_Acc <=.2f)
		{
			Opportunity = 0f;
		}
		else if (_Meter_Acc <= .4f)
		{
			Opportunity = .4f;
		}
		else
		{
			Opportunity = _Meter_Acc;
		}

		return STAT_SCALER_CONSTS.BASE_SHOT_ACCURACY + (STAT_SCALER_CONSTS.SHOT_ADDATIVE_RANGE_STAT*(_Shooter.GetPlayer()._Data.SHOOTING/99f))+
															(STAT_SCALER_CONSTS.SHOT_ADDATIVE_RANGE_METER*Opportunity);
	}

	public static float GetTackleDamage(mPlayerControl _Tackler, mPlayerControl _Tacklee)
	{
		
		
		// Starts at 30 and adds 0.15 per point of tackler STRENGTH over the tacklee's HANDLES; the
		// difference may be negative.
		float _Success_Value= 30f;
		
		// Points from the tacklee toward the tackler. An angle to the tacklee's facing under 45
		// means a hit from the front (×1.35); 90 or more means from behind (×0.75).
		Vector3 _Tackler_to_Tacklee = (_Tackler.transform.position-_Tacklee.transform.position).normalized;
		float _Angle_Between = Vector3.Angle(_Tacklee.transform.forward,_Tackler_to_Tacklee);
		
		float Delt_Value= _Tackler.GetPlayer()._Data.STRENGTH-_Tacklee.GetPlayer()._Data.HANDLES;
		_Success_Value+=Delt_Value*.15f;
		
		if(_Angle_Between< 45)
		{
			_Success_Value*=1.35f;
		}
		else if(_Angle_Between<90)
		{
			_Success_Value*=1f;
		}
		else
		{
			_Success_Value *=.75F;
		}


        //NPC Diffuculty
        if (_Tackler.GetPlayer()._Team.isPlayerTeam == false)
        {
            // Example: STRENGTH 80 against HANDLES 60 gives 33. From the front that is 44.55, and
            // a HARD computer team makes it 49.005. Player teams skip this scaling.
            float multiplyer = 1f;
            if (_Tackler.GetPlayer()._Team.GetData()._diffuculty == mTeamData.DIFFICULTY.REALLY_EASY)
            {
                multiplyer = 0.7f;
            }
            else if (_Tackler.GetPlayer()._Team.GetData()._diffuculty == mTeamData.DIFFICULTY.EASY)
            {
                multiplyer = 0.8f;
            }
            else if (_Tackler.GetPlayer()._Team.GetData()._diffuculty == mTeamData.DIFFICULTY.HARD)
            {
                multiplyer = 1.1f;
            }
            else if (_Tackler.GetPlayer()._Team.GetData()._diffuculty == mTeamData.DIFFICULTY.VERY_HARD)
            {
                multiplyer = 1.2f;
            }

            _Success_Value *= multiplyer;
        }

        return _Success_Value;
	}
	
	//--------------------------------------------------
	//			//Calculates a shot's distance to the net and 
	//			//returns the target the goalie is aiming for
	//--------------------------------------------------
	public enum SCORE_EVENT
	{
		/// <summary>
		/// TryScoreGoal only ever returns DEFENSE_BLOCK, BAD_ANGLE, GOALIE_DEFLECT, GOALIE_CAUGHT
		/// or STANDARD_GOAL; it overwrites its GOALIE_BLOCK start value in every branch.
		/// </summary>
		STANDARD_GOAL,	
		GOALIE_BLOCK,
		UNBLOCKED_MISS,
		GOALIE_DEFLECT,
		GOALIE_CAUGHT,
		DEFENSE_BLOCK,
		BAD_ANGLE,
		NO_DATA
    }

    public static float DEFENDER_BLOCK_ANGLE = 30;
    public static float DEFENDER_DEFLECT_ANGLE = 90;


	//Decides the outcome of the last shot against the defending goalie
	public static SCORE_EVENT TryScoreGoal(mPlayerControl _Shooter)
	{
		// The local net is the default target. Team 0, or any state other than Playing, switches
		// to the visitor net and its goalie. The _Shooter argument only picks the net and the
		// angle; the stat comparison reads the shooter stored in the last shooting data.
		Vector3 _Net_Position = MatchController.instance.Local_Net.Center.position;
		int _Net_ID = 1;
		if (_Shooter.GetPlayer()._Team.GetID() == 0 || MatchStateManager.instance.GetState() != MatchStateManager.Match_State.Playing)
		{
			_Net_ID = 0;
			_Net_Position = MatchController.instance.Visitor_Net.Center.position;
		}

		mPlayer _Goalie;
		bool _Goalie_In_Line = false;
		if (_Net_ID == 0)
		{
			_Goalie = GameController.instance.active_Interface.GetVisitorTeam().Goalie;
		}
		else
		{
			_Goalie = GameController.instance.active_Interface.GetLocalTeam().Goalie;
		}

		SCORE_EVENT _Event = SCORE_EVENT.GOALIE_BLOCK;
		SHOT_ANGLE _Shot_Angle = SHOT_ANGLE.GOOD;
		float _Max_Range = 0f;
		float _Min_Range = 0f;

		Vector3 _Shooter_Dir = (_Shooter.gameObject.transform.position - _Net_Position).normalized;
		// This measures how far the shooter stands off the line from the net toward the world
		// origin: 0 means straight out in front of the net.
		float _Angle = 180f - Vector3.Angle(_Shooter_Dir, _Net_Position.normalized);

		if (_Angle <= 30f)
		{
			// Each band narrows toward its outer edge. Example: an angle of 15 gives scale 0.5, so
			// max 17 and min 13. Beyond 70 the shot is IMPOSSIBLE and both ranges stay 0.
			float _Scale = (30f - _Angle) / 30f;
			_Max_Range = 16f + 2f * _Scale;
			_Min_Range = 12f + 2f * _Scale;
			_Shot_Angle = SHOT_ANGLE.GOOD;
		}
		else if (_Angle <= 50f)
		{
			float _Scale = (20f - (_Angle - 30f)) / 20f;
			_Max_Range = 14f + 2f * _Scale;
			_Min_Range = 10f + 2f * _Scale;
			_Shot_Angle = SHOT_ANGLE.SIDE;
		}
		else if (_Angle <= 70f)
		{
			float _Scale = (20f - (_Angle - 50f)) / 20f;
			_Max_Range = 7f + 7f * _Scale;
			_Min_Range = 5f + 5f * _Scale;
			_Shot_Angle = SHOT_ANGLE.BAD;
		}
		else
		{
			_Max_Range = 0f;
			_Shot_Angle = SHOT_ANGLE.IMPOSSIBLE;
		}

		var _Shot_Data = mBallStateManager.instance._Last_Shooting_Data;

		if (_Goalie != null && _Goalie.GetObject() != null)
		{
			// The goalie counts as in line when within 0.6 on Z of where the shot aims.
			if (Mathf.Abs(_Goalie.GetObject().transform.position.z - _Shot_Data.b_Shot_Goal.z) < 0.6f)
			{
				_Goalie_In_Line = true;
			}
		}

		// Starts at the midpoint of the band, then moves by the stat gap as a share of the band
		// width. Example: 13 to 17 gives 15; SHOOTING 80 against REACTION 60 adds 4 × 0.2 = 0.8,
		// giving 15.8. With no goalie object, the midpoint stands.
		float _Save_Range = (_Max_Range + _Min_Range) / 2f;
		if (_Goalie != null && _Goalie.GetObject() != null)
		{
			if (_Shot_Data._Shooter.GetPlayer()._Data.SHOOTING > _Goalie._Data.REACTION)
			{
				float _Stat_Delta = _Shot_Data._Shooter.GetPlayer()._Data.SHOOTING - _Goalie._Data.REACTION;
				float _Range_Delta = _Max_Range - _Min_Range;
				_Save_Range += _Range_Delta * (_Stat_Delta / 100f);
			}
			else if (_Shot_Data._Shooter.GetPlayer()._Data.SHOOTING < _Goalie._Data.REACTION)
			{
				float _Stat_Delta = _Goalie._Data.REACTION - _Shot_Data._Shooter.GetPlayer()._Data.SHOOTING;
				float _Range_Delta = _Max_Range - _Min_Range;
				_Save_Range -= _Range_Delta * (_Stat_Delta / 100f);
			}
		}

		float _Meter_Fill = _Shot_Data._Meter_Fill;
		// Weak meter fills shrink the save range; a fill of 0.85 or more leaves it unchanged.
		// Example: 15.8 at fill 0.7 becomes 13.43.
		if (_Meter_Fill < 0.5f)
		{
			_Save_Range *= 0.5f;
		}
		else if (_Meter_Fill < 0.65f)
		{
			_Save_Range *= 0.65f;
		}
		else if (_Meter_Fill < 0.85f)
		{
			_Save_Range *= 0.85f;
		}

		Debug.Log(_Save_Range + " " + _Shot_Data.b_Distance);

		// Order matters: a defender block beats the angle check, which beats the goalie checks.
		// Without the goalie in line, shots shorter than the save range score and longer ones are
		// caught. With the goalie in line, shorter shots are deflected and longer ones caught.
		if (_Shot_Data._Defense != 0)
		{
			_Event = SCORE_EVENT.DEFENSE_BLOCK;
		}
		else if (_Shot_Angle == SHOT_ANGLE.IMPOSSIBLE)
		{
			_Event = SCORE_EVENT.BAD_ANGLE;
		}
		else if (_Goalie_In_Line)
		{
			if (_Shot_Data.b_Distance <= _Save_Range)
			{
				_Event = SCORE_EVENT.GOALIE_DEFLECT;
			}
			else
			{
				_Event = SCORE_EVENT.GOALIE_CAUGHT;
			}
		}
		else if (_Save_Range <= _Shot_Data.b_Distance)
		{
			_Event = SCORE_EVENT.GOALIE_CAUGHT;
		}
		else
		{
			_Event = SCORE_EVENT.STANDARD_GOAL;
		}

		Debug.Log("Event: " + _Event + " " + _Shot_Data.b_Shot_Duration);
		return _Event;
	}


	public static int GetBallTargetToGoalieTargetValue()
	{
		// Returns 0, 1 or 2 by comparing the shot target with the defending goalie's stance. The
		// visitor goalie is used by default; when the last owner is team 1 it reads the local
		// goalie and flips the side sign. Stances other than the three checked return 0.
		Vector3 _Target = mBallStateManager.instance.GetShotTarget();

		//Get Team
		int _Team = mBall.instance.last_Owner.GetPlayer()._Team.GetID();
		mGoalieAI.GOALIE_STANCE _Stance = GameController.instance.active_Interface.GetVisitorTeam().GetAI()._Goalie_AI.GetCurrentStance();
		
		int _True_Value = 1;
		if(_Team ==1)
		{
			_Stance = GameController.instance.active_Interface.GetLocalTeam().GetAI()._Goalie_AI.GetCurrentStance();
			_True_Value = -1;
		}
	
		//Get Z value for target
		//check to see if middle
		//get y vlaue - if below .5f - good
		//if not - goalie catches ball in net

		//Player targeted middle
		//Goalie in middle
		//Goalie out too soon
		if(_Stance == mGoalieAI.GOALIE_STANCE.CENTER)
		{
			//Middle Shot
			if(_Target.z >= -.1f && _Target.z <= .1f)
			{
				return 0;
			}
			else if(_Target.y >= 1f && _Target.y<=1.2f)//Top Shot
			{
				return 1;
			}
			
			//Late Guess
			return 2;
		}
		else if(_Stance ==  mGoalieAI.GOALIE_STANCE.LEFT)
		{
			//Correct Side
			if(_Target.z >= .5*_True_Value)
			{
				return 0;
			}
			else if(_Target.y >= 1f && _Target.y<=1.2f)//Top Shot
			{
				return 1;
			}
			
			return 2;
		}
		else if(_Stance == mGoalieAI.GOALIE_STANCE.RIGHT)
		{
			//Correct Side
			if(_Target.z <= (-.5*_True_Value))
			{
				return 0;
			}
			else if(_Target.y >= .8f && _Target.y<=1.5f)//Top Shot
			{
				return 1;
			}
			
			return 2;
		}
		
		return 0;
	}
	
	//Handle for finding the target while passing
	public static mPlayerControl GettPassTarget(mPlayerControl _Player, int id)
	{

		// Each of the three midfielder and three attacker slots has a fixed clockwise and
		// counter-clockwise teammate. Team ID 1 takes them from the visitor team, any other ID
		// from the local team.
		mPlayerControl _Clockwise_Player = null;
		mPlayerControl _Counter_Clockwise_Player = null;
		
		//Get _Team
		mTeam _Team = GameController.instance.active_Interface.GetLocalTeam();
		if(_Player.GetPlayer()._Team.GetID() == 1)
		{
			_Team = GameController.instance.active_Interface.GetVisitorTeam();
		}
		//Get player position
		switch (_Player.GetPlayer().GetFormationPosition())
		{
			case mFormationManager.Position_Names.Midfielder_1:
					_Clockwise_Player = _Team.Midfielder_2.GetObject();
					_Counter_Clockwise_Player = _Team.Midfielder_3.GetObject();
				break;
			case mFormationManager.Position_Names.Midfielder_2:
					_Clockwise_Player = _Team.Attacker_2.GetObject();
					_Counter_Clockwise_Player = _Team.Midfielder_1.GetObject();
				break;
			case mFormationManager.Position_Names.Midfielder_3:
					_Clockwise_Player = _Team.Attacker_3.GetObject();
					_Counter_Clockwise_Player = _Team.Midfielder_1.GetObject();
				break;
			
			case mFormationManager.Position_Names.Attacker_1:
					_Clockwise_Player = _Team.Midfielder_2.GetObject();
					_Counter_Clockwise_Player = _Team.Midfielder_3.GetObject();
				break;
			case mFormationManager.Position_Names.Attacker_2:
					_Clockwise_Player = _Team.Attacker_3.GetObject();
					_Counter_Clockwise_Player = _Team.Midfielder_2.GetObject();
				break;
			case mFormationManager.Position_Names.Attacker_3:
					_Clockwise_Player = _Team.Attacker_2.GetObject();
					_Counter_Clockwise_Player = _Team.Midfielder_3.GetObject();
				break;

			
		}

		Debug.Log(_Clockwise_Player.GetPlayer().GetFormationPosition()+ " "+ _Counter_Clockwise_Player.GetPlayer().GetFormationPosition());
		// With id 0, the neighbour whose position is closer in direction from the world origin to
		// the passer's (larger dot product) is chosen; ties go clockwise. id 1 forces clockwise,
		// any other value forces counter-clockwise.
		if(id ==0)//MIDDLE
		{
			float _Clockwise_Dot = Vector3.Dot(_Player.transform.position.normalized, _Clockwise_Player.transform.position.normalized);
			float _Counter_Clockwise_Dot = Vector3.Dot(_Player.transform.position.normalized, _Counter_Clockwise_Player.transform.position.normalized);
			
			if(_Clockwise_Dot >= _Counter_Clockwise_Dot)
			{
				return _Clockwise_Player;
			}
			else
			{
				return _Counter_Clockwise_Player;
			}
			
		}
		else if(id ==1)
		{
			
			return _Clockwise_Player;
		}
		else
		{
			return _Counter_Clockwise_Player;
		}
	}

	/// <summary>
	/// Only an argument of −1 picks the clockwise tether; any other value picks counter-clockwise.
	/// An int argument binds to the int overload above, so a float such as −1f is needed to reach
	/// this one.
	/// </summary>
	public static mPlayerControl GettPassTarget(mPlayerControl _Player, float id)
	{

		if(id ==-1)
		{
			return _Player.GetTether()._Clockwise_Tether._Current_Player.GetObject();
		}

		return  _Player.GetTether()._Counter_Clockwise_Tether._Current_Player.GetObject();

	}

	//Color helpers
	public static string colorToHex(Color32 color)
	{
		// Returns uppercase RRGGBB without alpha: (255,128,0) becomes "FF8000".
		string _Hex = color.r.ToString("X2") + color.g.ToString("X2") + color.b.ToString("X2");
		return _Hex;
	}

	public static Color hexToColor(string hex)
	{
		// Removes every "0x" and "#", not just a leading one.
		hex = hex.Replace("0x", string.Empty);
		hex = hex.Replace("#", string.Empty);
		byte _Alpha = 255;
		byte _Red = byte.Parse(hex.Substring(0, 2), System.Globalization.NumberStyles.HexNumber);
		byte _Green = byte.Parse(hex.Substring(2, 2), System.Globalization.NumberStyles.HexNumber);
		byte _Blue = byte.Parse(hex.Substring(4, 2), System.Globalization.NumberStyles.HexNumber);
		// Only exactly eight digits add alpha; otherwise alpha stays 255. Fewer than six
		// characters make Substring throw, and non-hex pairs make byte.Parse throw. Example:
		// "#FF8000" becomes (255,128,0,255), converted to a 0–1 Color on return.
		if (hex.Length == 8)
		{
			_Alpha = byte.Parse(hex.Substring(6, 2), System.Globalization.NumberStyles.HexNumber);
		}
		return new Color32(_Red, _Green, _Blue, _Alpha);
	}

	/// <summary>
	/// The stadium spans 102 units on X and 54 on Z, centred on the origin.
	/// </summary>
	public static float STADIUM_LOW_X = -51;
	public static float STADIUM_HIGH_X = 51f;
	
	public static float STADIUM_LOW_Z = -27;
	public static float STADIUM_HIGH_Z = 27f;
}
