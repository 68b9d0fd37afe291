/*
 * Drives a computer-controlled ball carrier for one team, once per frame. The constructor fixes
 * the target net from the team ID and builds an end-field helper that holds a reference back to
 * this object. ObtainBall must run before Update, because it sets the carrier that Update uses and
 * restarts the hold timer that every pass check reads. Update then picks a path: the goalie clears
 * the ball, while a carrier outside the end zone may pass early, sidestep a blocking opponent or
 * run down the field, and near the net the end-field helper takes over. Two distances to the net,
 * one for entering and one for leaving, switch between running play and end-field play.
 */
using System.Collections.Generic;
using UnityEngine;


/// <summary>
///  This class is in charge of running our carrier AI for us. 
/// </summary>
public class mBallCarrierAI
{
    /// <summary>
    /// This is where all our End Field AI goes
    /// that will be handed in... For now only the carrier state
    /// </summary>
    public enum Carrier_State
    {
        Moving_Down_Field, // Moving down the field towards the net
        Fast_Break,        // Fast break
        Down_Field         // Past the cut off where we have timers and shooting and passing
    }

    #region Constants
    /// <summary>
    /// Hysteresis pair read by CarrierAI: running play gives way to end-field play once the carrier
    /// is within 22 of the net, and it returns only when the carrier is farther than 30, so a
    /// carrier at 25 keeps whichever state it already had.
    /// </summary>
    public static float _Entered_Endzone_Distance = 22.0f;        // The distance inside the pitch that we are going to start
    public static float _Exited_Endzone_Distance = 30.0f;         // The distance outside the pitch that we are going to 

    private static float _Dist_To_Avoid = 10.0f;
    private static float _Angle_To_Avoid = 30.0f;
    private static float _MAX_BALL_HOLD = 30.0f;
    /// <summary>
    /// Floor on the time held before any pass in PassBallDownField and findBestPassTarget; a
    /// caller's shorter timer such as 0.35 is in effect raised to 0.65.
    /// </summary>
    private static float _MINIMUM_PASS_TIME = 0.65f;
    /// <summary>
    /// Hold times findBestPassTarget requires, chosen by how long the team has had the ball: up to
    /// 15 seconds, up to 25 seconds, then beyond.
    /// </summary>
    private static float _Pass_Delay_1 = 4.0f;
    private static float _Pass_Delay_2 = 2.0f;
    private static float _Pass_Delay_3 = 1.0f;
    private static float _Best_Shot_Range = 5;
    private static float _Min_Shot_Range = 10;
    #endregion

    #region Private Variables
    /// <summary>
    /// CarrierAI calls EnterNewEndfieldState once when switching to Down_Field, then this helper's
    /// Update on each later call.
    /// </summary>
    private mBallCarrierEndfieldAI _Endfield_AI;
    private float _Dis_To_Net;
    private Vector3 _Net;
    /// <summary>
    /// Start of the hold timer that every pass check measures from; set by ObtainBall and moved
    /// forward in Update as noted there.
    /// </summary>
    public float _Time_Got_Ball = 0;
    public float _Time_To_Hold_Ball = 0;
    public bool _Orbit_Activated = false;
    /// <summary>
    /// Cleared by ObtainBall; while true, Update tries a quick pass before any other running play.
    /// </summary>
    public bool _Has_Recieved_Check = false;
    #endregion

    #region Private Variables
    /// <summary>
    /// Starts as Moving_Down_Field, the enum default; ObtainBall leaves it unchanged, so it carries
    /// over to the next carrier until CarrierAI changes it.
    /// </summary>
    private Carrier_State _State;
    private mPlayer _Player;
    /// <summary>
    /// Set to 0 by ObtainBall and handed to mConstants.GettPassTarget.
    /// </summary>
    private int _Pass_Dir = 1;
    #endregion

    /// <summary>
    /// Team 1 aims at the local net and any other ID at the visitor net; the net's height is
    /// dropped to 0, so later distances to it are taken on the ground plane.
    /// </summary>
    public mBallCarrierAI(int _Team_ID)
    {
        if (_Team_ID == 1)
        {
            _Net = new Vector3(MatchController.instance.Local_Net.transform.position.x, 0.0f, MatchController.instance.Local_Net.transform.position.z);
        }
        else
        {
            _Net = new Vector3(MatchController.instance.Visitor_Net.transform.position.x, 0.0f, MatchController.instance.Visitor_Net.transform.position.z);
        }

        _Endfield_AI = new mBallCarrierEndfieldAI(this);
    }

    public mPlayer GetActivePlayer()
    {
        return _Player;
    }

    public Vector3 GetNet()
    {
        return _Net;
    }

    public void ObtainBall(mPlayer n_Player)
    {
        _Time_Got_Ball = Time.time;
        // The int overload of Random.Range excludes its maximum, so this gives 2 or 3, times 0.75:
        // 1.5 or 2.25 seconds.
        _Time_To_Hold_Ball = Random.Range(2, 4) * 0.75f;
        _Pass_Dir = 0;
        _Player = n_Player;
        _Orbit_Activated = false;
        _Has_Recieved_Check = false;
    }

    public void Update(mAIManager.THREAT_LEVEL _Threat, mAIManager.AI_TURN_IDLE_FACTING _Default_Facing)
    {
        // AI acts only when the human is not controlling this carrier, or when auto-run is on and
        // the ball owner is in the CONTROLLING state.
        if (MatchController.instance.GetInputPlayer() != _Player.GetObject() || (MatchInputManager.instance.isPlayerAutoRun &&  mBall.instance.owner.stateManager.getState() == mPlayerStateManager.mPlayerState.CONTROLLING))
        {
            // Goalie Ai 
            if (mBall.instance.owner.GetPlayer().GetFormationPosition() == mFormationManager.Position_Names.Goalie)
            {
                GoalieAI();
            }
            else if (_State != Carrier_State.Down_Field)
            {
                bool doneAvoiding = false;

                // If we have recieved a pass very recently we are going to see if we can get rid of it as fast as humanly possible.
                if (_Has_Recieved_Check)
                {
                    // Back passes are allowed within 20 units; the 0.65 minimum outweighs the 0.35
                    // timer, so the pass comes after about 0.65 seconds of holding.
                    PassBallDownField(0.35f, true, 20.0f);
                    doneAvoiding = true;
                }
                else if (mBall.instance.owner.GetPlayer().GetFormationPosition() == mFormationManager.Position_Names.Defender_1 ||
                         mBall.instance.owner.GetPlayer().GetFormationPosition() == mFormationManager.Position_Names.Defender_2 ||
                         mBall.instance.owner.GetPlayer().GetFormationPosition() == mFormationManager.Position_Names.Defender_3 ||
                         mBall.instance.owner.GetPlayer()._Data._Current_Stamina < 30.0f)
                {
                    // Added this to prevent defenders from hanging onto the ball for too long
                    PassBallDownField(0.35f, false, 30.0f);
                }

                // If the way ahead is blocked, attempt to move in a clear direction and check again.       
                if (!isMidfieldAheadClear())
                {
                    // Skips a second pass attempt in the same frame when the received-pass branch
                    // already made one; the sidestep below runs whether or not a pass went off.
                    if (!doneAvoiding)
                    {
                        PassBallDownField(0.35f, true, 20.0f);
                    }

                    AvoidMidfieldAttack();
                }
                else
                {
                    CarrierAI(_Threat, _Default_Facing);
                }
            }
            else
            {
                // Reset the timer if the player is not stopped
                if (_Player.GetObject().stateManager.getState() != mPlayerStateManager.mPlayerState.CONTROLLING)
                {
                    // Restarting the timer on every frame the carrier runs means end-field timing
                    // counts only the time spent stopped with the ball.
                    _Time_Got_Ball = Time.time;
                }
                else
                {
                    CarrierAI(_Threat, _Default_Facing);
                }
            }
        }
    }

    /// <summary>
    /// Reports false when any opponent within 5 units of the carrier lies within 20 degrees of its
    /// attacking direction, which is -x for team 0 and +x otherwise; an empty opponent list gives
    /// true. Example: an opponent offset (-4, 0, 1) from a team 0 carrier is about 4.1 away and 14
    /// degrees off, so the way is blocked.
    /// </summary>
    private bool isMidfieldAheadClear()
    {
        List<mPlayer> _Opponent_List;

        // There may be errors ahead with out active player not being the ball carrier.
        Vector3 _Drct = new Vector3(-1.0f, 0.0f, 0.0f);
        if (GetActivePlayer()._Team.GetID() == 0)
        {
            _Opponent_List = GameController.instance.active_Interface.GetVisitorTeam().player_List;
        }
        else
        {
            _Opponent_List = GameController.instance.active_Interface.GetLocalTeam().player_List;
            _Drct = new Vector3(1.0f, 0.0f, 0.0f);
        }

        Debug.DrawLine(GetActivePlayer().GetObject().transform.position, GetActivePlayer().GetObject().transform.position + _Drct * 3.0f, Color.green);
        for (int i = 0; i < _Opponent_List.Count; i++)
        {
            if (Vector3.Distance(_Opponent_List[i].GetObject().transform.position, GetActivePlayer().GetObject().transform.position) <= 5.0f)
            {
                Vector3 _d = _Opponent_List[i].GetObject().transform.position - GetActivePlayer().GetObject().transform.position;
                // Height is dropped so that only the ground-plane bearing counts toward the angle;
                // the 5 unit distance check above still includes height.
                _d = new Vector3(_d.x, 0.0f, _d.z).normalized;
                float _Angle = Vector3.Angle(_Drct, _d);

                if (_Angle <= 20.0f)
                {
                    return false;
                }
            }
        }

        return true;
    }

    /// <summary>
    /// Aims 3 units along the attacking x direction and 3 units sideways toward the side the
    /// carrier already faces, a diagonal step clear of the opponent ahead.
    /// </summary>
    private void AvoidMidfieldAttack()
    {
        float x = 3.0f, z = 3.0f;
        if (GetActivePlayer()._Team.GetID() == 0)
        {
            x = -3.0f;
        }

        // A forward vector with a z of exactly zero takes the positive side.
        if (GetActivePlayer().GetObject().transform.forward.z >= 0.0f)
        {
            z = 3.0f;
        }
        else
        {
            z = -3.0f;
        }

        _Player.GetBrain().TryMoveTo(new Vector3(_Player.GetObject().transform.position.x + x, 0.0f, _Player.GetObject().transform.position.z + z));
        Debug.DrawLine(_Player.GetObject().transform.position, new Vector3(_Player.GetObject().transform.position.x + x, 0.0f, _Player.GetObject().transform.position.z + z), Color.red, 0.25f);
    }

    /// <summary>
    /// Runs on every frame the goalie holds the ball: it tries a forward pass within 30 units once
    /// the ball has been held 1.1 seconds, and keeps sending the goalie to its defensive position
    /// meanwhile.
    /// </summary>
    private void GoalieAI()
    {
        PassBallDownField(1.1f, false, 30.0f);
        _Player.GetBrain().GoToDefensivePosition();
    }

    /// <summary>
    /// Picks the in-range teammate standing closest to the net, passes to it and returns it;
    /// returns null when the human owns the ball, when either timer has not run out, when the
    /// carrier is not CONTROLLING, or when nobody is within _Max_Pass.
    /// </summary>
    private mPlayer PassBallDownField(float _Pass_Timer, bool allowsForBackPass, float _Max_Pass)
    {
        // If the ball carrier is the player ignore all of the following pass checks
        if (mBall.instance.owner == MatchController.instance.GetInputPlayer())
        {
            return null;
        }

        // Adding a check to not allow super speedy passes
        if (Time.time - _Time_Got_Ball >= _Pass_Timer && _Player.GetObject().stateManager.getState() == mPlayerStateManager.mPlayerState.CONTROLLING && (Time.time - _Time_Got_Ball) >= _MINIMUM_PASS_TIME)
        {
            List<mPlayer> _Team_List;
            // Team 0 searches the local team list and other IDs search the visitor list, the
            // reverse of the opponent lists in isMidfieldAheadClear.
            if (_Player._Team.GetID() == 0)
            {
                _Team_List = GameController.instance.active_Interface.GetLocalTeam().player_List;
            }
            else
            {
                _Team_List = GameController.instance.active_Interface.GetVisitorTeam().player_List;
            }

            mPlayer _Target = null;
            float _Smallest_Distance = 999.0f;
            for (int i = 0; i < _Team_List.Count; i++)
            {
                if (_Team_List[i] == _Player)
                {
                    continue;
                }

                Vector3 _Point = (_Net - _Player.GetObject().transform.position).normalized;

                Vector3 _Pass = (_Team_List[i].GetObject().transform.position - _Player.GetObject().transform.position).normalized;
                // Dot product of two unit vectors: positive when the teammate lies within 90
                // degrees of the carrier's direction to the net, negative when it is behind.
                float _Angle = Vector3.Dot(_Point, _Pass);

                // Backward teammates are skipped only once a target exists, so even with back
                // passes off, a backward teammate can be chosen when it is the first one in range.
                if (!allowsForBackPass && _Angle < 0.0f && _Target != null)
                {
                    continue;
                }

                float _Distance_Between_Target = Vector3.Distance(_Team_List[i].GetObject().transform.position, _Player.GetObject().transform.position);
                float _Distance_To_Net = Vector3.Distance(_Team_List[i].GetObject().transform.position, _Net);

                if (_Distance_Between_Target < _Max_Pass)
                {
                    // With no target yet, the first in-range teammate is
                    // always taken; later ones replace it only if closer to the net.
                    if (_Distance_To_Net < _Smallest_Distance || _Target == null)
                    {
                        _Target = _Team_List[i];
                        _Smallest_Distance = _Distance_To_Net;
                    }
                }
            }

            if (_Target != null)
            {
                // The pass is issued here, so callers need not use the returned player.
                _Player.GetObject().event_Manager.PassBall(_Target.GetObject());
            }

            return _Target;
        }

        return null;
    }

    /// <summary>
    /// Example: a carrier running down the field at distance 25 keeps running; at 21 it switches to
    /// Down_Field, triggers the helper's entry routine once, and the helper then runs on each call
    /// until the distance passes 30.
    /// </summary>
    private void CarrierAI(mAIManager.THREAT_LEVEL _Threat, mAIManager.AI_TURN_IDLE_FACTING _Default_Facing)
    {
        //Timer
        float _Time = Time.time - _Time_Got_Ball;

        // Better distance to consider
        _Dis_To_Net = Vector3.Distance(new Vector3(_Player.GetObject().transform.position.x, 0, _Player.GetObject().transform.position.z), _Net);

        // A Fast_Break state fails this test and so goes straight to the end-field branch below.
        if (_State == Carrier_State.Moving_Down_Field && Vector3.Distance(mBall.instance.owner.transform.position, _Net) > _Entered_Endzone_Distance)
        {
            MoveDownField(_Default_Facing);
        }
        else
        {
            if (_State != Carrier_State.Moving_Down_Field && (Vector3.Distance(mBall.instance.owner.transform.position, _Net) > _Exited_Endzone_Distance))
            {
                _State = Carrier_State.Moving_Down_Field;
                MoveDownField(_Default_Facing);
                return;
            }

            // Both Moving_Down_Field and Fast_Break pass this test, so the entry routine runs once
            // per switch into Down_Field.
            if (_State != Carrier_State.Down_Field)
            {
                _Endfield_AI.EnterNewEndfieldState();
                _State = Carrier_State.Down_Field;
            }

            _Endfield_AI.Update();
        }
    }

    /// <summary>
    /// Returns null before 0.65 seconds of holding; otherwise it returns the first teammate in list
    /// order who is not the carrier, the goalie or a defender, so the tiered delays below are
    /// reached only when every other teammate is the goalie or a defender.
    /// </summary>
    private mPlayerControl findBestPassTarget(float _Time)
    {
        if (_Time < _MINIMUM_PASS_TIME)
        {
            return null;
        }

        for (int i = 0; i < _Player._Team.player_List.Count; i++)
        {
            if (_Player._Team.player_List[i] != _Player && 
                _Player._Team.player_List[i].GetFormationPosition() != mFormationManager.Position_Names.Goalie &&
                _Player._Team.player_List[i].GetFormationPosition() != mFormationManager.Position_Names.Defender_1 &&
                _Player._Team.player_List[i].GetFormationPosition() != mFormationManager.Position_Names.Defender_2 &&
                _Player._Team.player_List[i].GetFormationPosition() != mFormationManager.Position_Names.Defender_3)
            {
                return _Player._Team.player_List[i].GetObject();
            }
        }


        // Seconds since the team AI's ball acquisition time; example: at 20 seconds the middle
        // tier applies, and a carrier holding for 2.5 seconds exceeds the 2 second delay and gets
        // a target from mConstants.GettPassTarget.
        float _Time_Player_On = Time.time - _Player._Team.GetAI()._Time_Aquire_Ball;

        mPlayerControl _Pass_Target = null;
        if (_Time_Player_On <= 15.0f)
        {
            if (_Time > _Pass_Delay_1)
            {
                _Pass_Target = mConstants.GettPassTarget(_Player.GetObject(), _Pass_Dir);
            }
        }
        else if (_Time_Player_On <= 25.0f)
        {
            if (_Time > _Pass_Delay_2)
            {
                _Pass_Target = mConstants.GettPassTarget(_Player.GetObject(), _Pass_Dir);
            }
        }
        else if (_Time > _Pass_Delay_3)
        {
            _Pass_Target = mConstants.GettPassTarget(_Player.GetObject(), _Pass_Dir);
        }

        return _Pass_Target;
    }

    /// <summary>
    /// Two phases: until the carrier's x passes -16 for team 0 or 16 for team 1, it runs to x = -17
    /// or 17 at an adjusted z; after that, or for any other team ID, it heads for the point
    /// GetNetFront gives.
    /// </summary>
    public void MoveDownField(mAIManager.AI_TURN_IDLE_FACTING _Default_Facing)
    {
        // We know that the point we need to move towards to move past the midline is
        // at the point
        // x = -17
        // z = ball.z

        bool _Should_Move_Towards_X_Field = false;
        float _Net_End_Pos_X = 0;

        if (mBall.instance.owner.GetPlayer()._Team.GetID() == 0)
        {
            if (mBall.instance.owner.transform.position.x > -16.0f)
            {
                _Net_End_Pos_X = -17.0f;
                _Should_Move_Towards_X_Field = true;
            }
        }

        if (mBall.instance.owner.GetPlayer()._Team.GetID() == 1)
        {
            if (mBall.instance.owner.transform.position.x < 16.0f)
            {
                _Net_End_Pos_X = 17.0f;
                _Should_Move_Towards_X_Field = true;
            }
        }

        if (_Should_Move_Towards_X_Field)
        {
            float _z = mBall.instance.owner.transform.position.z;
            // A z inside (-0.5, 0.5) is pushed out to 0.5 on its own side, with exactly 0 going to
            // +0.5.
            if (_z < 0.5f && _z > -0.5f)
            {
                if (_z >= 0.0f)
                {
                    _z = 0.5f;
                }
                else
                {
                    _z = -0.5f;
                }
            }

            // Beyond 3 units from the centre line the target is pulled 2 units inward and then
            // clamped to 26 either way: z = 10 gives 8, z = -2 stays -2, and z = 30 gives 28 and
            // then 26.
            if (_z > 3.0f)
            {
                _z -= 2.0f;
            }
            else if (_z < -3.0f)
            {
                _z += 2.0f;
            }

            _z = Mathf.Clamp(_z, -26.0f, 26.0f);

            _Player.GetBrain().TryMoveTo(new Vector3(_Net_End_Pos_X, 0.0f, _z));
        }
        else
        {
            Vector3 _Target = GetNetFront();

            bool _Needs_Sprint = false;
        
            if (_Player._Team.GetID() == 0)
            {
                if (_Player.GetBrain().GetAITarget() == null || _Player.GetBrain().GetAITarget().GetObject().transform.position.x > _Player.GetObject().transform.position.x)
                {
                    _Needs_Sprint = true;
                }
            }
            else
            {
                if (_Player.GetBrain().GetAITarget() == null || _Player.GetBrain().GetAITarget().GetObject().transform.position.x < _Player.GetObject().transform.position.x)
                {
                    _Needs_Sprint = true;
                }
            }

            _Player.GetBrain().TryMoveTo(_Target);
        }


    }

    /// <summary>
    /// Returns a point 4 units from the net at the carrier's bearing around it, with the bearing
    /// limited as noted below. Example: with the net at (-20, 0, 0), a team 0 carrier and an angle
    /// of 0, the point is (-16, 0, 0); an angle of 90 is cut to 60 and gives (-18, 0, 3.46).
    /// </summary>
    public Vector3 GetNetFront()
    {
        Vector3 _Hole = new Vector3(GetNet().x, 0.0f, GetNet().z);
        Vector3 _Player_Pos = new Vector3(GetActivePlayer().GetObject().transform.position.x, 0.0f, GetActivePlayer().GetObject().transform.position.z);

        Vector3 _Hole_To_Player = _Player_Pos - _Hole;
        // The angle of the carrier around the net, off the axis toward the field's centre, is
        // capped at 60 degrees, so a carrier 20 degrees off axis aims at a spot 20 degrees round.
        float _Angle = Vector3.SignedAngle(_Hole_To_Player, -_Hole, Vector3.up);

        if (_Angle > 60.0f)
        {
            _Angle = 60.0f;
        }

        if (_Angle < -60.0f)
        {
            _Angle = -60.0f;
        }

        float _InRad = _Angle * Mathf.Deg2Rad;

        Vector3 _New = new Vector3();
        // Team 1 subtracts the offset and every other ID adds it, so the two sides get mirrored
        // offsets in both x and z.
        if (GetActivePlayer()._Team.GetID() == 1)
        {
            _New = _Hole - new Vector3(4.0f * Mathf.Cos(_InRad), 0.0f, 4.0f * Mathf.Sin(_InRad));
        }
        else
        {
            _New = _Hole + new Vector3(4.0f * Mathf.Cos(_InRad), 0.0f, 4.0f * Mathf.Sin(_InRad));
        }

        return _New;
    }
}
