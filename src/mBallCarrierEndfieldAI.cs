/*
 * Steers a computer-controlled ball carrier in the attacking end, choosing each Update between
 * driving at the net, shooting, passing and circling the net. Update reads the shared ball owner
 * and the owning mBallCarrierAI. When the lane ahead is blocked or stamina is low, it sets the
 * AI's orbit flag, asks GetPassTarget for a teammate, and then either passes or calls OrbitNet.
 * GetPassTarget and MakePass share a pass count: once enough rotation passes are made, the next
 * target is picked across the net, and that cross resets the count through ResetPass.
 * EnterNewEndfieldState should run on entry so the timers and the count start fresh.
 */
using System.Collections.Generic;
using UnityEngine;

public class mBallCarrierEndfieldAI
{
    public static int _MIN_PASS_TO_DRIVE = 3;
    public static int _MAX_PASS_TO_DRIVE = 7;

    public static float _ORBIT_DISTANCE = 15;
    public static float _MIN_PASS_RANGE = 18;

    public static float _MAX_SHOT_RANGE = 10;
    public static float _MIN_SHOT_RANGE = 4;

    /// <summary>
    /// Set to Time.time by EnterNewEndfieldState; the hold-time checks in Update read
    /// _AI._Time_Got_Ball rather than this.
    /// </summary>
    public float _Time_Ball_Held = 0;
    /// <summary>
    /// Passes made since the last ResetPass or shot; GetPassTarget compares it with
    /// _Num_Passes_Required to decide when to cross.
    /// </summary>
    public float _Num_Passes = 0;

    private mBallCarrierAI _AI;
    private bool _Shot_Attempt_Made = false;

    /// <summary>
    /// Rolled by ResetPass; integer Random.Range(2,4) excludes 4, so this is 2 or 3.
    /// </summary>
    public float _Num_Passes_Required = 5;
    /// <summary>
    /// Sign of +1 or -1 that flips the sideways step in OrbitNet and decides whether
    /// CalculateRotationTarget keeps the largest or the smallest folded angle.
    /// </summary>
    public float _Dir = -1;
    /// <summary>
    /// Radius bounds read by OrbitNet, which puts _MIN_ORBIT_DISTANCE in its _Max_Dist and
    /// _MAX_ORBIT_DISTANCE in its _Min_Dist, so the default orbit band runs from 10 to 16.
    /// </summary>
    private static float _MAX_ORBIT_DISTANCE = 16;
    private static float _MIN_ORBIT_DISTANCE = 10;

    /// <summary>
    /// Written by GetPassTarget and read by MakePass to tell whether the chosen target came from
    /// the cross search.
    /// </summary>
    bool isTargetAcross = false;

    /// <summary>
    /// Owner that made the last cross; GetPassTarget will not choose another cross while this
    /// player still holds the ball.
    /// </summary>
    mPlayerControl _Last_Passer;

    public mBallCarrierEndfieldAI(mBallCarrierAI n_AI)
	{
		_AI = n_AI;
    }

    public void EnterNewEndfieldState()
    {
        // Both timestamps are reset so that Update's elapsed-time tests measure from entry into
        // the endfield, not from an earlier possession.
        _Shot_Attempt_Made = false;
        _Time_Ball_Held = Time.time;
        _AI._Time_Got_Ball = Time.time;
        ResetPass();
    }

    public void ResetPass()
    {
        // Reads mBall.instance.owner below, so it must only run while someone holds the ball.
        _Num_Passes = 0;
        _Num_Passes_Required = Random.Range(2,4);

        // A team 1 carrier at z >= 0 gets -1; every other case gets +1.
        if (mBall.instance.owner.GetPlayer()._Team.GetID() == 0)
        {
            if (mBall.instance.owner.gameObject.transform.position.z >= 0)
            {
                _Dir = 1;
            } else
            {
                _Dir = 1;
            }
        } else
        {
            if (mBall.instance.owner.gameObject.transform.position.z >= 0)
            {
                _Dir = -1;
            } else
            {
                _Dir = 1;
            }
        }

    }


    public void Update()
    {
        // When the human-controlled player holds the ball, this class only steers it around the
        // net; the decision tree below is for AI carriers.
        if (mBall.instance.owner == MatchController.instance.GetInputPlayer())
        {
            OrbitNet();
        }
        else
        {
            // Drive case: orbit not yet activated, the 4 unit, 40 degree scan finds nobody ahead,
            // and stamina above 35. Short-circuiting means the scan runs only while orbit is off.
            if (_AI._Orbit_Activated == false
                && !ScanForDriveForward(4, 40, Color.red)
                && _AI.GetActivePlayer()._Data._Current_Stamina > 35)
            {
                // Shooting waits until the ball has been held for
                // mConstants._AI_TIME_TO_SHOOT_AFTER_PASS seconds; the && keeps TryShoot's scan
                // from running before then.
                if ((Time.time - _AI._Time_Got_Ball) > mConstants._AI_TIME_TO_SHOOT_AFTER_PASS
                    && TryShoot())
                {
                    MakeShot();
                }
                else
                {
                    _AI.MoveDownField(mAIManager.AI_TURN_IDLE_FACTING.FACE_ENEMY_NET);
                }
            }
            else
            {
                // This class never sets the flag back to false, so after the first block or
                // low-stamina tick the carrier stays in pass-or-orbit mode.
                _AI._Orbit_Activated = true;

                mPlayerControl _Target = GetPassTarget();

                // No eligible teammate was found, so the carrier keeps circling rather than
                // passing.
                if (_Target == null)
                {
                    OrbitNet();
                    return;
                }

                // Pass range grows linearly with the PASSING rating, so PASSING 0 gives
                // _BASE_PASS_RANGE and 99 gives base plus the full _ADDATIVE_PASS_RANGE; the
                // yellow range scales that by _PASS_YELLOW_MODIFYER.
                float _Dist = mConstants._BASE_PASS_RANGE + _AI.GetActivePlayer()._Data.PASSING / 99f * mConstants._ADDATIVE_PASS_RANGE ;
                float _Yellow_Pass_Range = _Dist * mConstants._PASS_YELLOW_MODIFYER;

                float _Current_Dist = Vector3.Distance(_Target.transform.position, _AI.GetActivePlayer().GetObject().transform.position);

                // Three ways to pass: held past _Time_To_Hold_Ball with the target inside the
                // normal range; held 2 s longer than that with the target inside the yellow range;
                // or held over 0.3 s with stamina under 50, at any distance. Otherwise the carrier
                // orbits.
                if ((Time.time - _AI._Time_Got_Ball > _AI._Time_To_Hold_Ball
                         && _Current_Dist <= _Dist)
                      || ((Time.time - _AI._Time_Got_Ball > _AI._Time_To_Hold_Ball + 2)
                          && ((_Current_Dist <= _Yellow_Pass_Range)))
                       || (Time.time - _AI._Time_Got_Ball > .3f && _AI.GetActivePlayer()._Data._Current_Stamina < 50))
                {
                    MakePass(_Target);
                }
                else
                {
                    OrbitNet();
                }
            }

        }
    }

    /// <summary>
    /// Allows a shot only inside the angle limit. It always allows one within _MIN_SHOT_RANGE, and
    /// within _MAX_SHOT_RANGE only when the 6 unit, 30 degree scan finds no defender.
    /// </summary>
    private bool TryShoot()
    {
        float _Dist = Vector3.Distance(_AI.GetNetFront(), new Vector3(_AI.GetActivePlayer().GetObject().transform.position.x, 0, _AI.GetActivePlayer().GetObject().transform.position.z));

        // Despite the names, _Player_Loc holds the flattened net position and _Player_Net the
        // flattened carrier position.
        Vector3 _Player_Loc = new Vector3(_AI.GetNet().x, 0, _AI.GetNet().z);
        Vector3 _Player_Net = new Vector3(_AI.GetActivePlayer().GetObject().transform.position.x, 0, _AI.GetActivePlayer().GetObject().transform.position.z);

        Vector3 _Net_To_Player = _Player_Net - _Player_Loc;

        // The carrier's angle around the net, off the axis toward the field's centre; beyond plus
        // or minus 70 degrees no shot is taken.
        float _Angle = Vector3.SignedAngle(_Net_To_Player, -_Player_Loc, Vector3.up);

        if (_Angle >= 70 || _Angle <= -70)
        {
            return false;
        }

        // The scan is run before the range tests, but its result only matters between
        // _MIN_SHOT_RANGE and _MAX_SHOT_RANGE. A carrier 3 away shoots even if marked; at 8 away
        // it shoots only if open; at 12 away it never shoots.
        bool _Open = !ScanForDriveForward(6, 30, Color.blue);

        if (_Dist <= _MIN_SHOT_RANGE)
        {
            return true;
        }
        else if (_Dist <= _MAX_SHOT_RANGE && _Open == true)
        {
            return true;
        }

        return false;
    }

    private void OrbitNet()
    {
        // Moves the ball owner through its own brain, working on the flat plane around the net
        // front.
        Vector3 _Player_Loc = new Vector3(mBall.instance.owner.transform.position.x, 0, mBall.instance.owner.transform.position.z);
        Vector3 _Net_Front = new Vector3(_AI.GetNetFront().x, 0, _AI.GetNetFront().z);
        Vector3 _Line_Of_Sight = (_Player_Loc - _Net_Front).normalized;

        float _Dist = Vector3.Distance(_Player_Loc, _Net_Front);
        // Dot product of two unit vectors, so it is the cosine between the origin-to-net-front
        // direction and the carrier-to-net-front direction. At 0.1 or less, the carrier is about
        // level with or beyond the net front, and the band narrows to 7 to 10.
        float _Enemy_Dist = Vector3.Dot(new Vector3(_Net_Front.x, 0, _Net_Front.z).normalized,
                                        new Vector3(_Net_Front.x - _AI.GetActivePlayer().GetObject().transform.position.x,
                                                    0,
                                                    _Net_Front.z - _AI.GetActivePlayer().GetObject().transform.position.z).normalized);

        float _Max_Dist = _MIN_ORBIT_DISTANCE;
        float _Min_Dist = _MAX_ORBIT_DISTANCE;

        if (_Enemy_Dist <= .1f)
        {
            _Max_Dist = 7;
            _Min_Dist = 10;
        }

        Vector3 _Arc_Final_Target = Vector3.zero;

        // With the default band, a carrier 9 away is pushed back out to 10 on its line of sight,
        // one 12 away orbits, and one 17 away moves downfield.
        if (_Dist <= (_Max_Dist - .5f))//The half unit is to add a little wiggle room so he doesn't keep going back and forth
        {
            //First case.  Too close.  Move backwards away from net
            Vector3 _Target_Loc = _Net_Front + _Line_Of_Sight * _Max_Dist;
            _Arc_Final_Target = _Target_Loc;

            mBall.instance.owner.GetPlayer().GetBrain().TryMoveTo(_Target_Loc);
        }
        else if (_Dist <= _Min_Dist)
        {
            //Second Case.  Just right, orbit around
            Vector3 _Tangent = new Vector3(-_Line_Of_Sight.z, 0, _Line_Of_Sight.x) * _Dir;
            Vector3 _Target_Loc = _Net_Front + _Line_Of_Sight * _Dist + (_Tangent.normalized);

            _Arc_Final_Target = _Target_Loc;

            mBall.instance.owner.GetPlayer().GetBrain().TryMoveTo(_Target_Loc);
        }
        else
        {
            _AI.MoveDownField(mAIManager.AI_TURN_IDLE_FACTING.FACE_ENEMY_NET);
        }
    }


    private mPlayerControl GetPassTarget()
    {
        mPlayerControl _Target = null;

        // The cross search runs once the pass count reaches the requirement, unless the current
        // owner is the player who made the last cross.
        if ( mBall.instance.owner != _Last_Passer
            && _Num_Passes >= _Num_Passes_Required)
        {
            isTargetAcross = true;
            _Target = CalculateForCross();
        }
        else
        {
            isTargetAcross = false;
            _Target = CalculateRotationTarget();
        }

      

        return _Target;
    }

    private mPlayerControl CalculateForCross()
    {
        mPlayerControl _Target_Found = null;
        List<mPlayer> _Team_List = _AI.GetActivePlayer()._Team.player_List;
        Vector3 _Net = new Vector3(_AI.GetNetFront().x, 0,_AI.GetNetFront().z);

        // Reference direction with components of plus or minus 0.5. z turns negative when the
        // owner is at z > 0, and x turns negative when the owner is at x > 0, so an owner at (3,
        // 0, 5) gets (-0.5, 0, -0.5).
        Vector3 _Max_Rotate_Target = new Vector3(0.5f, 0, 0.5f);
        if (mBall.instance.owner.transform.position.z > 0)
        {
            _Max_Rotate_Target = new Vector3(_Max_Rotate_Target.x, 0, -0.5f);
        }

        if (mBall.instance.owner.transform.position.x > 0)
        {
            _Max_Rotate_Target = new Vector3(-0.5f, 0, _Max_Rotate_Target.z);
        }

        float _Largest_Angle = 0;

        for (int i = 0; i < _Team_List.Count; i++)
        {
            //Skip IF it is the player with the ball
            if (_Team_List[i].GetObject() == mBall.instance.owner)
            {
                continue;
            }

            //if they are too far from the net just ignore them
            if (Vector3.Distance(_Team_List[i].GetObject().transform.position, _Net) > 30)
            {
                continue;
            }

            if (Vector3.Distance(_Team_List[i].GetObject().transform.position, _AI.GetActivePlayer().GetObject().transform.position) <= 3)
            {
                continue;
            }

            Vector3 _Target_Net = (_Net - _Team_List[i].GetObject().transform.position).normalized;

            // Unsigned angle, 0 to 180; the loop keeps the teammate whose direction to the net
            // differs most from the reference.
            float _Angle = Vector3.Angle(new Vector3(_Max_Rotate_Target.x, 0, _Max_Rotate_Target.z), new Vector3(_Target_Net.x, 0, _Target_Net.z));

            if (_Target_Found == null)
            {
                _Target_Found = _Team_List[i].GetObject();
                _Largest_Angle = _Angle;
            }
            else if (_Angle > _Largest_Angle)
            {
                _Target_Found = _Team_List[i].GetObject();
                _Largest_Angle = _Angle;
            }
            
        }

        if (_Target_Found == null)
        {
            Debug.Log("We've hit a bad passing case. Target was null so we just passed in a direction.");

            return null;
        }

        return _Target_Found;

    }

    private mPlayerControl CalculateRotationTarget()
    {
        mPlayerControl _Target_Found = null;
        List<mPlayer> _Team_List = _AI.GetActivePlayer()._Team.player_List;
        Vector3 _Net = new Vector3(_AI.GetNetFront().x, 0, _AI.GetNetFront().z);

        // Reference is the owner's direction to the net front; a teammate's angle is measured
        // between this and that teammate's own direction to the net.
        Vector3 _Max_Rotate_Target = (_Net - mBall.instance.owner.transform.position).normalized;

        float _Largest_Angle = 0;

        for (int i = 0; i < _Team_List.Count; i++)
        {
            //Skip IF it is the player with the ball
            if (_Team_List[i].GetObject() == mBall.instance.owner)
            {
                continue;
            }

            //if they are too far from the net just ignore them
            if (Vector3.Distance(_Team_List[i].GetObject().transform.position, _Net) > 30)
            {
                continue;
            }

            if (Vector3.Distance(_Team_List[i].GetObject().transform.position, _AI.GetActivePlayer().GetObject().transform.position) <= 3)
            {
                continue;
            }

            Vector3 _Target_Net = (_Net - _Team_List[i].GetObject().transform.position).normalized;

            float _Angle = Vector3.Angle(new Vector3(_Max_Rotate_Target.x, 0, _Max_Rotate_Target.z), new Vector3(_Target_Net.x, 0, _Target_Net.z));


            Vector3 cross = Vector3.Cross(new Vector3(_Max_Rotate_Target.x, 0, _Max_Rotate_Target.z), new Vector3(_Target_Net.x, 0, _Target_Net.z));

            // A negative cross.y negates the angle, and the fold below maps it into 0 to 360, so
            // -30 becomes 330. With _Dir > 0, a 330 beats a 45; with _Dir < 0, the 45 wins.
            if (cross.y < 0)
            {
                _Angle = -_Angle;
            }

            if (_Angle < 0)
            {
                _Angle =  _Angle + 360;
            }

            if (_Target_Found == null)
            {
                _Target_Found = _Team_List[i].GetObject();
                _Largest_Angle = _Angle;
            }
            else
            {
                //Find the fastest Counter-ClockWise angle.  This makes it do only small direction changes
                if (_Dir > 0)
                {
                    if (_Angle > _Largest_Angle)
                    {
                        _Target_Found = _Team_List[i].GetObject();
                        _Largest_Angle = _Angle;
                    }
                }
                else
                {
                    if (_Angle < _Largest_Angle)
                    {
                        _Target_Found = _Team_List[i].GetObject();
                        _Largest_Angle = _Angle;
                    }
                }
            }
        }

        if (_Target_Found == null)
        {
            Debug.Log("We've hit a bad passing case. Target was null so we just passed in a direction.");

            return null;
        }
        

        return _Target_Found;
    }

    private void MakePass(mPlayerControl _Target)
    {
        // The increment is wiped when a cross follows, because ResetPass sets the count back to 0
        // and rolls a new requirement and _Dir.
        _Num_Passes++;

        if (isTargetAcross == true)
        {
            ResetPass();
            // Recorded so that GetPassTarget will not order a second cross while the same player
            // holds the ball.
            _Last_Passer = mBall.instance.owner;
        }

        mBall.instance.owner.event_Manager.PassBall(_Target);
    }

    private void MakeShot()
    {
        // A shot restarts the pass count so the next possession has to rotate again before it
        // crosses.
        _Num_Passes = 0;

        mNet target_Net;
        Vector3 goalie;

        // Team 0 shoots at the visitor net and reads the visitor goalie's position; team 1 uses
        // the local net and goalie.
        if (_AI.GetActivePlayer()._Team.GetID() == 0)
        {
            target_Net = MatchController.instance.Visitor_Net;
            goalie = GameController.instance.active_Interface.GetVisitorTeam().Goalie.GetObject().transform.position;
        }
        else
        {
            target_Net = MatchController.instance.Local_Net;
            goalie = GameController.instance.active_Interface.GetLocalTeam().Goalie.GetObject().transform.position;
        }

        Vector3 _Good_Target = Vector3.zero;
        Vector3 _Bad_Target = Vector3.zero;

        mShootingData.SHOT_POSITION _Target_Pos = mShootingData.SHOT_POSITION.Center;

        // Integer roll from 0 to 99. Values at or below the difficulty threshold become 1, which
        // marks a miss below; for MEDIUM, 0 to 45 is 46 of 100 rolls.
        int _CalcGoal = Random.Range(0, 100);

        switch (_AI.GetActivePlayer()._Team.GetData()._diffuculty) {
            case mTeamData.DIFFICULTY.REALLY_EASY:
                if (_CalcGoal <= 80)
                {
                    _CalcGoal = 1;
                }
                break;

            case mTeamData.DIFFICULTY.EASY:
                if (_CalcGoal <= 60)
                {
                    _CalcGoal = 1;
                }
                break;

            case mTeamData.DIFFICULTY.MEDIUM:
                if (_CalcGoal <= 45)
                {
                    _CalcGoal = 1;
                }
                break;

            case mTeamData.DIFFICULTY.HARD:
                if (_CalcGoal <= 25)
                {
                    _CalcGoal = 1;
                }
                break;


            case mTeamData.DIFFICULTY.VERY_HARD:
                if (_CalcGoal <= 10)
                {
                    _CalcGoal = 1;
                }
                break;

        }




        // With the goalie's z above 0.66, misses go to a left slot and good shots to the matching
        // right slot; below -0.66 this is mirrored. The roll from 0 to 2 picks bottom, middle or
        // top.
        if (goalie.z > .66f )
        {
            int _Val = Random.Range(0, 3);

            if (_Val == 0)
            {
                if (_CalcGoal == 1)
                {
                    _Bad_Target = target_Net.Bottom_Left.position;
                    _Target_Pos = mShootingData.SHOT_POSITION.Buttom_Left;
                }
                else
                {
                    _Target_Pos = mShootingData.SHOT_POSITION.Buttom_Right;
                    _Good_Target = target_Net.Bottom_Right.position;
                }
            }
            else if (_Val == 1)
            {
                if (_CalcGoal == 1)
                {
                    _Bad_Target = target_Net.Left.position;
                    _Target_Pos = mShootingData.SHOT_POSITION.Left;
                }
                else
                {
                    _Target_Pos = mShootingData.SHOT_POSITION.Right;
                    _Good_Target = target_Net.Right.position;
                }
            }
            else if (_Val == 2)
            {
                if (_CalcGoal == 1)
                {
                    _Bad_Target = target_Net.Top_Left.position;
                    _Target_Pos = mShootingData.SHOT_POSITION.Top_Left;
                }
                else
                {
                    _Good_Target = target_Net.Top_Right.position;
                    _Target_Pos = mShootingData.SHOT_POSITION.Top_Right;
                }

            }
        }
        else if (goalie.z < -0.66f)
        {
            int _Val = Random.Range(0, 3);

            if (_Val == 0)
            {
                if (_CalcGoal == 1)
                {
                    _Bad_Target = target_Net.Bottom_Right.position;
                    _Target_Pos = mShootingData.SHOT_POSITION.Buttom_Right;
                }
                else
                {
                    _Good_Target = target_Net.Bottom_Left.position;
                    _Target_Pos = mShootingData.SHOT_POSITION.Buttom_Left;
                }
            }
            else if (_Val == 1)
            {
                if (_CalcGoal == 1)
                {
                    _Bad_Target = target_Net.Right.position;
                    _Target_Pos = mShootingData.SHOT_POSITION.Right;
                }
                else
                {
                    _Good_Target = target_Net.Left.position;
                    _Target_Pos = mShootingData.SHOT_POSITION.Left;
                }
            }
            else if (_Val == 2)
            {
                if (_CalcGoal == 1)
                {
                    _Bad_Target = target_Net.Top_Right.position;
                    _Target_Pos = mShootingData.SHOT_POSITION.Top_Right;
                }
                else
                {
                    _Good_Target = target_Net.Top_Left.position;
                    _Target_Pos = mShootingData.SHOT_POSITION.Top_Left;
                }
            }

        }
        else
        {
            // With the goalie near the middle, a miss aims at the centre and a good shot picks one
            // of six slots with a roll from 0 to 5.
            if (_CalcGoal == 1)
            {
                _Bad_Target = target_Net.Center.position;
                _Target_Pos = mShootingData.SHOT_POSITION.Center;
            }
            else
            {
                int _Val = Random.Range(0, 6);

                if (_Val == 0)
                {
                    _Good_Target = target_Net.Bottom_Right.position;
                    _Target_Pos = mShootingData.SHOT_POSITION.Buttom_Right;
                }
                else if (_Val == 1)
                {
                    _Good_Target = target_Net.Right.position;
                    _Target_Pos = mShootingData.SHOT_POSITION.Right;
                }
                else if (_Val == 2)
                {
                    _Good_Target = target_Net.Top_Right.position;
                    _Target_Pos = mShootingData.SHOT_POSITION.Top_Right;
                }
                else if (_Val == 3)
                {
                    _Good_Target = target_Net.Bottom_Left.position;
                    _Target_Pos = mShootingData.SHOT_POSITION.Buttom_Left;
                }
                else if (_Val == 4)
                {
                    _Good_Target = target_Net.Bottom_Left.position;
                    _Target_Pos = mShootingData.SHOT_POSITION.Left;
                }
                else if (_Val == 5)
                {
                    _Good_Target = target_Net.Top_Left.position;
                    _Target_Pos = mShootingData.SHOT_POSITION.Top_Left;
                }
            }

        }

        float _Time_To_Attempt_Shot = 1;

        // The shot meter is always filled to 1 for AI shots.
        mBallStateManager.instance._Shot_Meter_Fill = _Time_To_Attempt_Shot;

        // Only one of the two targets is set; the other stays at Vector3.zero, so the flag picks
        // which one is stored.
        if (_CalcGoal == 1)
        {
            Debug.Log("Failed shot! " + _Bad_Target + " " + _Target_Pos + " " + goalie);
            _AI.GetActivePlayer().GetObject().event_Manager._Expected_Shot_Target = _Bad_Target;
        }
        else
        {
            Debug.Log("Good  shot! " + _Good_Target + " " + _Target_Pos + "gol: " + goalie);
            _AI.GetActivePlayer().GetObject().event_Manager._Expected_Shot_Target = _Good_Target;
        }

        // Target and slot are stored on the event manager before SetShot is called.
        _AI.GetActivePlayer().GetObject().event_Manager._Expected_Shot_Position = _Target_Pos;

        _AI.GetActivePlayer().GetObject().stateManager.SetShot();
        _Shot_Attempt_Made = true;
    }

    /// <summary>
    /// Returns true if a non-goalie opponent within _Range lies within _Cone_Angle of the
    /// carrier-to-net direction, or, on the valid shot side, of the net-to-front direction seen
    /// from the net. Which team is scanned depends on the carrier's team id.
    /// </summary>
    private bool ScanForDriveForward(float _Range, float _Cone_Angle, Color _Color)
    {
        Vector3 _Net_Front = _AI.GetNetFront();
        List<mPlayer> _Team;

        // Team 0 scans the visitor list and team 1 the local list.
        if (_AI.GetActivePlayer()._Team.GetID() == 0)
        {
            _Team = GameController.instance.active_Interface.GetVisitorTeam().player_List;
            
        } else
        {
            _Team =  GameController.instance.active_Interface.GetLocalTeam().player_List;
        }

        // Flattened unit direction from the carrier to the net front, the axis of the first cone.
        Vector3 _Player_To_Net = _Net_Front - _AI.GetActivePlayer().GetObject().transform.position;
        _Player_To_Net = new Vector3(_Player_To_Net.x, 0, _Player_To_Net.z).normalized;

        // From the net to its front, on the carrier's side.
        Vector3 _Net_To_Net_Movement = _Net_Front - _AI.GetNet();
        _Net_To_Net_Movement = new Vector3(_Net_To_Net_Movement.x, 0, _Net_To_Net_Movement.z).normalized;

        bool _Is_Valid_Shot_Direction = false;

        // The second cone is tested only when a team 0 carrier is at smaller x than the net front,
        // or a team 1 carrier at larger x.
        if ( (_AI.GetActivePlayer()._Team.GetID() == 0 && _AI.GetActivePlayer().GetObject().transform.position.x < _Net_Front.x)
            || (_AI.GetActivePlayer()._Team.GetID() == 1 && _AI.GetActivePlayer().GetObject().transform.position.x > _Net_Front.x)) {
            _Is_Valid_Shot_Direction = true;
        }


        for (int i = 0; i < _Team.Count; i++)
        {
            // Goalies are ignored, so a keeper alone never blocks a drive or a shot.
            if (_Team[i].GetFormationPosition() == mFormationManager.Position_Names.Goalie)
            {
                continue;
            }

            // Range is measured in 3D from the carrier. With TryShoot's (6, 30), a defender 5 away
            // and 20 degrees off the net direction returns true.
            if (Vector3.Distance(_Team[i].GetObject().transform.position, _AI.GetActivePlayer().GetObject().transform.position) <= _Range)
            {
                Vector3 _Goal_To_Dude = _Team[i].GetObject().transform.position - _AI.GetActivePlayer().GetObject().transform.position;
                _Goal_To_Dude = new Vector3(_Goal_To_Dude.x, 0, _Goal_To_Dude.z).normalized;

                float _Angle = Vector3.Angle(_Player_To_Net, _Goal_To_Dude);

                if (_Angle <= _Cone_Angle)
                {
                    return true;
                }

                if (_Is_Valid_Shot_Direction == true)
                {


                    // Second cone: direction from the net to the defender, measured against the
                    // net-to-front direction.
                    Vector3 _Net_To_Dude = _Team[i].GetObject().transform.position - _AI.GetNet();
                    _Net_To_Dude = new Vector3(_Net_To_Dude.x, 0, _Net_To_Dude.z).normalized;

                    float _Angle_Check = Vector3.Angle(_Net_To_Net_Movement, _Net_To_Dude);

                    if (_Angle_Check <= _Cone_Angle)
                    {
                        return true;
                    }
                }
            }
        }

        return false;
    }

}
