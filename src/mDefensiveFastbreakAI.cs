/*
 * Runs the defense against a fast break using three defenders whose roles rotate: first cover,
 * second cover and offman. `MakeActive` switches the team to the "Fast_Break_Defense" formation,
 * assigns the starting roles and sets movement states. It reads the three defender slots without
 * checks, so it expects them filled and must run before `RunAI`. On each `RunAI` call, a change of
 * ball carrier shifts the cover targets and rotates the roles through `NewBallOwner` and
 * `HandleRotationSwap`. Each player then gets a behaviour: the first cover closes on its target in
 * `TriangleDefenseMovement` and the other defenders hover. Under RED threat with the ball deep,
 * the nearest defender on the net side of the carrier is sent to stick and screen.
 */
using UnityEngine;

public class mDefensiveFastbreakAI
{
    private mAIManager _AI;

    private float _Time_Stamp;

    /// <summary>
    /// Each of these holds one of the team's three defenders. `HandleRotationSwap` only permutes
    /// them, so the same three players always fill the three roles.
    /// </summary>
    private mPlayerControl _First_Cover;
    private mPlayerControl _Second_Cover;
    private mPlayerControl _Offman;

    /// <summary>
    /// The last carrier seen by `RunAI`; a different owner on a later call counts as a change of
    /// possession.
    /// </summary>
    private mPlayerControl _Cur_Ball_Owner;

    /// <summary>
    /// The first cover target is the newest carrier and the second is the carrier before it;
    /// `NewBallOwner` shifts them.
    /// </summary>
    private mPlayerControl _First_Cover_Target;
    private mPlayerControl _Second_Cover_Target;

    /// <summary>
    /// Counts carrier changes since the last `MakeActive`, which resets it to zero.
    /// </summary>
    private int _Num_Changes;

    /// <summary>
    /// Ground-plane centroid of the three defender slots, computed in `MakeActive`.
    /// </summary>
    private Vector3 _Triangle_Center;

    /// <summary>
    /// Net this team defends: `Local_Net` for team ID 0, otherwise `Visitor_Net`; `HandleScreen`
    /// measures against it.
    /// </summary>
    private Vector3 _Our_Net_Pos;

    public mDefensiveFastbreakAI(mAIManager n_AI)
    {
        _AI = n_AI;
        if (_AI._Team.GetID() == 0)
        {
            _Our_Net_Pos = MatchController.instance.Local_Net.transform.position;
        }
        else
        {
            _Our_Net_Pos = MatchController.instance.Visitor_Net.transform.position;
        }
    }

    public void MakeActive()
    {
        // Builds a fresh formation from the named template for this team and makes it current.
        mFormation _UseThisFormation = new mFormation(mFormationManager.instance.GetFormation("Fast_Break_Defense"), _AI._Team);
        _AI.SetCurrentFormation(_UseThisFormation, true);

        _AI._Defender_Triangle.SetTriangleData(_UseThisFormation.GetTransformPosition(mFormationManager.Position_Names.Defender_1, _AI._Team.GetID()),
                                                _UseThisFormation.GetTransformPosition(mFormationManager.Position_Names.Defender_2, _AI._Team.GetID()),
                                                _UseThisFormation.GetTransformPosition(mFormationManager.Position_Names.Defender_3, _AI._Team.GetID()));

        // Resets the roles: Defender_3 starts as first cover, Defender_2 as second cover and
        // Defender_1 as offman, with no cover targets. `_Cur_Ball_Owner` is not cleared, so a
        // carrier already recorded before activation does not trigger a rotation.
        _First_Cover_Target = _Second_Cover_Target = null;
        _First_Cover = _AI._Team.Defender_3.GetObject();
        _Second_Cover = _AI._Team.Defender_2.GetObject();
        _Offman = _AI._Team.Defender_1.GetObject();

        _Num_Changes = 0;

        Vector3 _D_1 = _AI.GetCurrentFormation().GetTransformPosition(_AI._Team.Defender_1.GetFormationPosition(), _AI._Team.GetID());
        Vector3 _D_2 = _AI.GetCurrentFormation().GetTransformPosition(_AI._Team.Defender_2.GetFormationPosition(), _AI._Team.GetID());
        Vector3 _D_3 = _AI.GetCurrentFormation().GetTransformPosition(_AI._Team.Defender_3.GetFormationPosition(), _AI._Team.GetID());

        // Averages x and z of the three slots and pins y to 0; slots at x = 0, 3 and 6 give a
        // centre x of 3.
        _Triangle_Center = new Vector3((_D_1.x + _D_2.x + _D_3.x) / 3, 0, (_D_1.z + _D_2.z + _D_3.z) / 3);

        // Defenders default to FOCUSED_ENDFILED, midfielders to SPLIT_ENDFILED and attackers to
        // STANDARD.
        if (_AI._Team.Defender_1 != null)
        {
            _AI._Team.Defender_1.GetObject().movement_Manager.SetDefaultState(MovementStateManager.MOVE_STATE.FOCUSED_ENDFILED);
        }

        if (_AI._Team.Defender_2 != null)
        {
            _AI._Team.Defender_2.GetObject().movement_Manager.SetDefaultState(MovementStateManager.MOVE_STATE.FOCUSED_ENDFILED);
        }

        if (_AI._Team.Defender_3 != null)
        {
            _AI._Team.Defender_3.GetObject().movement_Manager.SetDefaultState(MovementStateManager.MOVE_STATE.FOCUSED_ENDFILED);
        }

        if (_AI._Team.Midfielder_1 != null)
        {
            _AI._Team.Midfielder_1.GetObject().movement_Manager.SetDefaultState(MovementStateManager.MOVE_STATE.SPLIT_ENDFILED);
        }

        if (_AI._Team.Midfielder_2 != null)
        {
            _AI._Team.Midfielder_2.GetObject().movement_Manager.SetDefaultState(MovementStateManager.MOVE_STATE.SPLIT_ENDFILED);
        }

        if (_AI._Team.Midfielder_3 != null)
        {
            _AI._Team.Midfielder_3.GetObject().movement_Manager.SetDefaultState(MovementStateManager.MOVE_STATE.SPLIT_ENDFILED);
        }

        if (_AI._Team.Attacker_1 != null)
        {
            _AI._Team.Attacker_1.GetObject().movement_Manager.SetDefaultState(MovementStateManager.MOVE_STATE.STANDARD);
        }

        if (_AI._Team.Attacker_2 != null)
        {
            _AI._Team.Attacker_2.GetObject().movement_Manager.SetDefaultState(MovementStateManager.MOVE_STATE.STANDARD);
        }


        if (_AI._Team.Attacker_3 != null)
        {
            _AI._Team.Attacker_3.GetObject().movement_Manager.SetDefaultState(MovementStateManager.MOVE_STATE.STANDARD);
        }
    }

    public void RunAI(mTeam _Team, Vector3 _Net)
    {
        // Roles rotate only when somebody holds the ball; a pass or loose ball keeps the current
        // roles until a new carrier appears.
        if(mBall.instance.owner != null)
        {
            if(mBall.instance.owner != _Cur_Ball_Owner)
            {
                NewBallOwner();
            }
        }

        bool _Third_Attack = false;

        // The deep-attack test uses the side of the net passed in and the ball's own position,
        // whoever holds it. A net at negative x flags at ball x >= 16 and a net at positive x at
        // ball x <= -16, so a net at x = 0 never flags. For example, with the net at x = -20, a
        // ball at x = 17 sets the flag.
        if(mBall.instance != null)
        {
            if(_Net.x < 0.0f) // on the right side of court defending
            {
                if(mBall.instance.transform.position.x >= 16.0f)
                {
                    _Third_Attack = true;
                }
            }

            if(_Net.x > 0.0f) // left side
            {
                if(mBall.instance.transform.position.x <= -16.0f)
                {
                    _Third_Attack = true;
                }
            }
        }

        // Focus is the pass receiver during a pass, otherwise the carrier, or the last owner when
        // the ball is loose.
        mPlayerControl _Current_Target;
        if (mBallStateManager.instance.GetState() == mBallStateManager.Ball_State.Passing)
        {
            _Current_Target = mBallStateManager.instance.GetPassTarget();
        }
        else
        {
            if (mBall.instance.owner == null)
            {
                _Current_Target = mBall.instance.last_Owner;
            }
            else
            {
                _Current_Target = mBall.instance.owner;
            }
        }

        // Track the nearest defender that qualifies to screen. 999 starts above any distance
        // expected on the court, so the first qualifying defender always replaces it.
        mPlayerControl _Screen_Target = null;
        float _Double_Min_Distance = 999.0f;

        for (int i = 0; i < _Team.player_List.Count; i++)
        {
            // The human-controlled player and this team's own ball carrier, if any, are skipped.
            if (_Team.player_List[i].GetObject() == MatchController.instance.GetInputPlayer() ||
               _Team.player_List[i].GetObject() == mBall.instance.owner)
            {
                continue;
            }

            // All attackers and midfielders simply stick to their AI targets in this mode.
            switch (_Team.player_List[i].GetFormationPosition())
            {
                case mFormationManager.Position_Names.Attacker_1:
                    _Team.player_List[i].GetBrain().UseReactionBasedMovement(mAIBrain.Brain_State.STICK_TARGET);
                    break;
                case mFormationManager.Position_Names.Attacker_2:
                    _Team.player_List[i].GetBrain().UseReactionBasedMovement(mAIBrain.Brain_State.STICK_TARGET);
                    break;
                case mFormationManager.Position_Names.Attacker_3:
                    _Team.player_List[i].GetBrain().UseReactionBasedMovement(mAIBrain.Brain_State.STICK_TARGET);
                    break;
                case mFormationManager.Position_Names.Midfielder_1:
                    _Team.player_List[i].GetBrain().UseReactionBasedMovement(mAIBrain.Brain_State.STICK_TARGET);
                    break;
                case mFormationManager.Position_Names.Midfielder_2:
                    _Team.player_List[i].GetBrain().UseReactionBasedMovement(mAIBrain.Brain_State.STICK_TARGET);
                    break;
                case mFormationManager.Position_Names.Midfielder_3:
                    _Team.player_List[i].GetBrain().UseReactionBasedMovement(mAIBrain.Brain_State.STICK_TARGET);
                    break;
                case mFormationManager.Position_Names.Defender_1:
                    // A defender marking the carrier, or the receiver while a pass is in flight,
                    // sticks to it. Any other defender follows its triangle role and checks for a
                    // screen.
                    if (_Team.player_List[i].GetBrain().GetAITarget().GetObject() == mBall.instance.owner ||
                       (mBallStateManager.instance.GetState() == mBallStateManager.Ball_State.Passing && _Team.player_List[i].GetBrain().GetAITarget().GetObject() == mBallStateManager.instance.GetPassData()._Target))
                    {
                        _Team.player_List[i].GetBrain().UseReactionBasedMovement(mAIBrain.Brain_State.STICK_TARGET);
                    }
                    else
                    {
                        TriangleDefenseMovement(_Team.player_List[i].GetObject());
                        HandleScreen(_Team.player_List[i].GetObject());
                    }
                    break;
                case mFormationManager.Position_Names.Defender_2:
                    if (_Team.player_List[i].GetBrain().GetAITarget().GetObject() == mBall.instance.owner ||
                       (mBallStateManager.instance.GetState() == mBallStateManager.Ball_State.Passing && _Team.player_List[i].GetBrain().GetAITarget().GetObject() == mBallStateManager.instance.GetPassData()._Target))
                    {
                        _Team.player_List[i].GetBrain().UseReactionBasedMovement(mAIBrain.Brain_State.STICK_TARGET);
                    }
                    else
                    {
                        TriangleDefenseMovement(_Team.player_List[i].GetObject());
                        HandleScreen(_Team.player_List[i].GetObject());
                    }
                    break;
                case mFormationManager.Position_Names.Defender_3:
                    if (_Team.player_List[i].GetBrain().GetAITarget().GetObject() == mBall.instance.owner ||
                       (mBallStateManager.instance.GetState() == mBallStateManager.Ball_State.Passing && _Team.player_List[i].GetBrain().GetAITarget().GetObject() == mBallStateManager.instance.GetPassData()._Target))
                    {
                        _Team.player_List[i].GetBrain().UseReactionBasedMovement(mAIBrain.Brain_State.STICK_TARGET);
                    }
                    else
                    {
                        TriangleDefenseMovement(_Team.player_List[i].GetObject());
                        HandleScreen(_Team.player_List[i].GetObject());
                    }
                    break;
                case mFormationManager.Position_Names.Goalie:
                    _AI._Goalie_AI.RunAI();
                    break;
            }

            // After the slot logic, each defender gets a second pass, but only in a deep attack
            // under RED threat.
            if(_Third_Attack && _AI._Last_Threat == mAIManager.THREAT_LEVEL.RED)
            {
                if(_Team.player_List[i].GetFormationPosition() == mFormationManager.Position_Names.Defender_1 ||
                   _Team.player_List[i].GetFormationPosition() == mFormationManager.Position_Names.Defender_2 ||
                   _Team.player_List[i].GetFormationPosition() == mFormationManager.Position_Names.Defender_3)
                {
                    // This needs a carrier, so it is skipped while nobody holds the ball.
                    if(mBall.instance.owner != null && _Team.player_List[i].GetBrain().GetAITarget() != mBall.instance.owner.GetPlayer())
                    {
                        // Both directions are flattened to the ground before normalising, so
                        // height differences do not change the angle. The net here is
                        // `_AI.friendly_Net`.
                        Vector3 _Need_Direction = _AI.friendly_Net - mBall.instance.owner.GetPlayer().GetObject().transform.position; _Need_Direction = new Vector3(_Need_Direction.x, 0.0f, _Need_Direction.z).normalized;
                        Vector3 _Actual_Direction = _Team.player_List[i].GetObject().transform.position - mBall.instance.owner.GetPlayer().GetObject().transform.position; _Actual_Direction = new Vector3(_Actual_Direction.x, 0.0f, _Actual_Direction.z).normalized;

                        float _Degree = Vector3.Angle(_Need_Direction, _Actual_Direction);
                        float _Distance = Vector3.Distance(_Current_Target.transform.position, _Team.player_List[i].GetObject().transform.position);

                        // An angle of 90 degrees or less puts the defender on the net side of the
                        // carrier. Among those, the one closest to the current target becomes the
                        // candidate. For example, a defender 5 units away at 60 degrees beats one
                        // 7 units away at 30 degrees.
                        if(_Degree <= 90.0f)
                        {
                            if(_Distance < _Double_Min_Distance)
                            {
                                _Double_Min_Distance = _Distance;
                                _Screen_Target = _Team.player_List[i].GetObject();
                            }
                        }

                        // Separately, any defender within 4.5 units sticks to the target at once,
                        // even one behind the carrier.
                        if(_Distance <= 4.5f)
                        {
                            _Team.player_List[i].GetBrain().StickTarget(_Current_Target.GetPlayer());
                            HandleScreen(_Team.player_List[i].GetObject());
                        }
                    }
                }
            }
        }

        // After the loop, the single candidate sticks and screens only if it was closer than 10
        // units: 8 units qualifies, 12 does not. The distance is to the current target, which may
        // be a pass receiver rather than the carrier.
        if (_AI._Last_Threat == mAIManager.THREAT_LEVEL.RED)
        {
            if(_Screen_Target != null)
            {
                if(_Double_Min_Distance < 10.0f)
                {
                    _Screen_Target.GetPlayer().GetBrain().StickTarget(_Current_Target.GetPlayer());
                    HandleScreen(_Screen_Target);
                }
            }
        }
    }

    /// <summary>
    /// Rotation runs before the targets shift, so `HandleRotationSwap` still sees the previous
    /// targets. Afterwards the first target is the new carrier and the second is the old first,
    /// unchanged if there was none.
    /// </summary>
    private void NewBallOwner()
    {
        // Swap Rotations ot the ball
        _Num_Changes++;
        _Cur_Ball_Owner = mBall.instance.owner;

        HandleRotationSwap();

        if(_First_Cover_Target != null)
        {
            _Second_Cover_Target = _First_Cover_Target;
        }

        _First_Cover_Target = _Cur_Ball_Owner;
    }

    /// <summary>
    /// Only the first cover with a target moves to it. If the target's ground position is within 8
    /// units of the cover's formation slot, the cover heads straight for the target. Otherwise it
    /// goes to a point 4 units from its slot toward the target. For example, with the slot at
    /// (0,0,0), the player at the slot and the target at (10,0,0), the distance 10 exceeds 8, so it
    /// goes to (4,0,0). Every other defender hovers with a value of 0.1.
    /// </summary>
    private void TriangleDefenseMovement(mPlayerControl _Player)
    {
        if(_Player == _First_Cover && _First_Cover_Target != null)
        {
            Vector3 _Formation_Position = _AI.GetCurrentFormation().GetTransformPosition(_Player.GetPlayer().GetFormationPosition(), _AI._Team.GetID());
            float _Temp_Magnitude = Vector3.Distance(_Formation_Position, (new Vector3(_First_Cover_Target.transform.position.x, 0.0f, _First_Cover_Target.transform.position.z)));
            // The move target keeps the target's full position including height; only the distance
            // test above is flattened.
            Vector3 _Temp_Position = _First_Cover_Target.transform.position;

            if (_Temp_Magnitude > 8.0f)
            {
                // The direction is measured from the player's current spot, not from its slot, so
                // a cover far from its slot can be sent off at an angle.
                Vector3 _Temp_Dir = new Vector3(_First_Cover_Target.transform.position.x, 0.0f, _First_Cover_Target.transform.position.z) - new Vector3(_Player.transform.position.x, 0.0f, _Player.transform.position.z); _Temp_Dir.Normalize();

                _Temp_Position = _Formation_Position + (_Temp_Dir * 4.0f);
            }

            _Player.GetPlayer().GetBrain().TryMoveTo(_Temp_Position);
        }
        else
        {
            float _Hover = 0.1f;

            _Player.GetPlayer().GetBrain().SetHoverPercent(_Hover);
            _Player.GetPlayer().GetBrain().UseReactionBasedMovement(mAIBrain.Brain_State.HOVER_DEFENSE);
        }
    }

    /// <summary>
    /// Special case when exactly one earlier carrier is tracked. Ground distances from the ball,
    /// meaning the carrier or else the pass receiver, to the offman and to the second cover are
    /// compared. If the offman is farther, first and second cover swap and the offman stays. For
    /// example, an offman at 5 and a second cover at 3 gives a swap. Otherwise, and in every other
    /// case, roles cycle: the offman becomes first cover, the old first becomes second, and the old
    /// second becomes offman.
    /// </summary>
    private void HandleRotationSwap()
    {
        if(_First_Cover_Target != null && _Second_Cover_Target == null)
        {
            Vector3 _Temp_Target;

            if(mBall.instance.owner != null)
            {
                _Temp_Target = new Vector3(mBall.instance.owner.transform.position.x, 0.0f, mBall.instance.owner.transform.position.z);
            }
            else
            {
                _Temp_Target = new Vector3(mBallStateManager.instance.GetPassTarget().transform.position.x, 0.0f, mBallStateManager.instance.GetPassTarget().transform.position.z);
            }

            float _Dis_1 = Vector3.Distance(_Temp_Target, new Vector3(_Offman.transform.position.x, 0.0f, _Offman.transform.position.z));
            float _Dis_2 = Vector3.Distance(_Temp_Target, new Vector3(_Second_Cover.transform.position.x, 0.0f, _Second_Cover.transform.position.z));

            if (_Dis_1 >_Dis_2)
            {
                mPlayerControl _Temp = _Second_Cover;
                _Second_Cover = _First_Cover;
                _First_Cover = _Temp;
            }
            else
            {
                mPlayerControl _Temp;

                _Temp = _Second_Cover;
                _Second_Cover = _First_Cover;
                _First_Cover = _Offman;
                _Offman = _Temp;
            }
        }
        else
        {
            mPlayerControl _Temp;

            _Temp = _Second_Cover;
            _Second_Cover = _First_Cover;
            _First_Cover = _Offman;
            _Offman = _Temp;
        }
    }

    /// <summary>
    /// Acts only when this player last stuck to the current carrier; otherwise any screen is ended.
    /// Within 3 units, a dot product of at least 0.8 (about 37 degrees) between carrier-to-net and
    /// carrier-to-player starts a screen and a lower value ends it. Beyond 3 units a running screen
    /// ends immediately. `isBlocking` checks make the calls fire only on a change.
    /// </summary>
    private void HandleScreen(mPlayerControl _Player)
    {
        if(_Player.GetPlayer().GetBrain()._Last_Stick_Target == mBall.instance.owner)
        {
            if(Vector3.Distance(_Player.transform.position, mBall.instance.owner.transform.position) <= 3.0f)
            {
                Vector3 _Need_Direction = (_Our_Net_Pos - mBall.instance.owner.transform.position).normalized;
                Vector3 _Actual_Direction = (_Player.transform.position - mBall.instance.owner.transform.position).normalized;

                float _Dot = Vector3.Dot(_Need_Direction, _Actual_Direction);

                if(_Dot >= 0.8f)
                {
                    if (_Player.isBlocking == false)
                    {
                        _Player.event_Manager.BeginScreen();
                    }
                }
                else
                {
                    if (_Player.isBlocking == true)
                    {
                        _Player.event_Manager.EndScreen();
                    }
                }
            }
            else
            {
                if (_Player.isBlocking == true)
                {
                    _Player.event_Manager.EndScreen();
                }
            }
        }
        else
        {
            if (_Player.isBlocking == true)
            {
                _Player.event_Manager.EndScreen();
            }
        }
    }
}
