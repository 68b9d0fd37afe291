/*
 * Decides what each computer-controlled player on the defending team does while the opponents
 * attack in this team's end. The constructor stores the position of the net this team defends, and
 * `HandleScreen` measures against it. `MakeActive` is called on entry to this mode: it places the
 * defender triangle on the defensive formation and sets each player's default movement state.
 * `RunAI` is then called repeatedly. It works out whether the ball is deep in attack and who the
 * defense should focus on, then gives each player a behaviour by formation slot. Players who end
 * up sticking to a target call `HandleScreen` to start or stop a screen between the ball carrier
 * and the net.
 */
using UnityEngine;

public class mDefensiveEndfieldAI
{
    private mAIManager _AI;
    private mPlayer _Temp_Cover;
    private mPlayer _Temp_Cover_Default_Target;
    /// <summary>
    /// Position of the net this team defends, copied once in the constructor; because `Vector3` is
    /// a value type, later movement of the net object does not change it.
    /// </summary>
    private Vector3 _Our_Net_Pos;

    public mDefensiveEndfieldAI(mAIManager n_AI)
    {
        _AI = n_AI;
        // Team ID 0 defends `Local_Net` and any other ID defends `Visitor_Net`.
        if(_AI._Team.GetID() == 0)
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
        // The triangle corners are the three defender slots of the defensive formation, each
        // resolved for this team's ID.
        _AI._Defender_Triangle.SetTriangleData(_AI.GetDefensiveFormation().GetTransformPosition(mFormationManager.Position_Names.Defender_1, _AI._Team.GetID()),
                                                _AI.GetDefensiveFormation().GetTransformPosition(mFormationManager.Position_Names.Defender_2, _AI._Team.GetID()),
                                                _AI.GetDefensiveFormation().GetTransformPosition(mFormationManager.Position_Names.Defender_3, _AI._Team.GetID()));

        // Each slot is null-checked, so a team with empty slots still activates. Defenders and
        // midfielders default to SPLIT_ENDFILED and attackers to STANDARD.
        if(_AI._Team.Defender_1 != null)
        {
            _AI._Team.Defender_1.GetObject().movement_Manager.SetDefaultState(MovementStateManager.MOVE_STATE.SPLIT_ENDFILED);
        }

        if (_AI._Team.Defender_2 != null)
        {
            _AI._Team.Defender_2.GetObject().movement_Manager.SetDefaultState(MovementStateManager.MOVE_STATE.SPLIT_ENDFILED);
        }

        if (_AI._Team.Defender_3 != null)
        {
            _AI._Team.Defender_3.GetObject().movement_Manager.SetDefaultState(MovementStateManager.MOVE_STATE.SPLIT_ENDFILED);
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
        // Flags a deep attack. The side that counts depends on the team of the ball's holder or
        // last holder, not on this AI's team. A team 0 carrier counts at x <= -11 and any other
        // team's at x >= 11; a ball in a pass uses the looser bound of 8. For example, a team 1
        // carrier at x = 12 sets the flag, but at x = 10 it does not. A loose ball that is not
        // being passed leaves the flag false.
        bool _Third_Attack = false;

        if(mBall.instance.owner != null)
        {
            if(mBall.instance.owner.GetPlayer()._Team.GetID() == 0)
            {
                if(mBall.instance.owner.transform.position.x <= -11.0f)
                {
                    _Third_Attack = true;
                }
            }
            else
            {
                if(mBall.instance.owner.transform.position.x >= 11.0f)
                {
                    _Third_Attack = true;
                }
            }
        }
        else if(mBallStateManager.instance.GetState() == mBallStateManager.Ball_State.Passing)
        {
            // During a pass, the team of `last_Owner`, the passer, decides which side counts.
            if(mBall.instance.last_Owner.GetPlayer()._Team.GetID() == 0)
            {
                if(mBall.instance.transform.position.x <= -8.0f)
                {
                    _Third_Attack = true;
                }
            }
            else
            {
                if(mBall.instance.transform.position.x >= 8.0f)
                {
                    _Third_Attack = true;
                }
            }
        }

        // The player the defense reacts to is the pass receiver while a pass is in flight,
        // otherwise the carrier, or the last owner if nobody holds the ball.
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

        for (int i = 0; i < _Team.player_List.Count; i++)
        {
            // The human-controlled player is skipped so the AI never overrides input.
            if (_Team.player_List[i].GetObject() == MatchController.instance.GetInputPlayer())
            {
                continue;
            }

            // Under RED threat, any non-goalie within 6 units of the current target drops its slot
            // logic, sticks to that target and checks for a screen. `continue` keeps the switch
            // below from overriding that. For example, a midfielder 5 units away sticks; at 7
            // units it falls through to its slot behaviour.
            if (_AI._Last_Threat == mAIManager.THREAT_LEVEL.RED && _Team.player_List[i].GetFormationPosition() != mFormationManager.Position_Names.Goalie)
            {
                float _Distance = Vector3.Distance(_Current_Target.transform.position, _Team.player_List[i].GetObject().transform.position);

                if (_Distance <= 6.0f)
                {
                    _Team.player_List[i].GetBrain().StickTarget(_Current_Target.GetPlayer());
                    HandleScreen(_Team.player_List[i].GetObject());
                    continue;
                }
            }

            // Attackers retreat to their defensive spots. All three midfielder and all three
            // defender slots run the same logic.
            switch (_Team.player_List[i].GetFormationPosition())
            {
                case mFormationManager.Position_Names.Attacker_1:
                    _Team.player_List[i].GetBrain().GoToDefensivePosition();
                    break;
                case mFormationManager.Position_Names.Attacker_2:
                    _Team.player_List[i].GetBrain().GoToDefensivePosition();
                    break;
                case mFormationManager.Position_Names.Attacker_3:
                    _Team.player_List[i].GetBrain().GoToDefensivePosition();
                    break;
                case mFormationManager.Position_Names.Midfielder_1:
                    // In a deep attack, a player whose AI target is the carrier or the pass
                    // receiver sticks to it and may screen. Otherwise it hovers.
                    if (_Third_Attack &&
                       (_Team.player_List[i].GetBrain().GetAITarget().GetObject() == mBall.instance.owner ||
                        _Team.player_List[i].GetBrain().GetAITarget().GetObject() == mBallStateManager.instance.GetPassTarget()))
                    {
                        _Team.player_List[i].GetBrain().UseReactionBasedMovement(mAIBrain.Brain_State.STICK_TARGET);
                        HandleScreen(_Team.player_List[i].GetObject());
                    }
                    else
                    {
                        // The hover value is 0.35 by default and drops to 0.1 when the player's AI
                        // target is the current ball carrier.
                        float _Hover = 0.35f;
                        if (_Team.player_List[i].GetBrain().GetAITarget().GetObject() == mBall.instance.owner)
                        {
                            _Hover = 0.1f;
                        }

                        _Team.player_List[i].GetBrain().SetHoverPercent(_Hover);
                        _Team.player_List[i].GetBrain().UseReactionBasedMovement(mAIBrain.Brain_State.HOVER_DEFENSE);
                    }
                    break;
                // Same rule as Midfielder_1.
                case mFormationManager.Position_Names.Midfielder_2:
                    if (_Third_Attack &&
                       (_Team.player_List[i].GetBrain().GetAITarget().GetObject() == mBall.instance.owner ||
                        _Team.player_List[i].GetBrain().GetAITarget().GetObject() == mBallStateManager.instance.GetPassTarget()))
                    {
                        _Team.player_List[i].GetBrain().UseReactionBasedMovement(mAIBrain.Brain_State.STICK_TARGET);
                        HandleScreen(_Team.player_List[i].GetObject());
                    }
                    else
                    {
                        float _Hover = 0.35f;
                        if (_Team.player_List[i].GetBrain().GetAITarget().GetObject() == mBall.instance.owner)
                        {
                            _Hover = 0.1f;
                        }

                        _Team.player_List[i].GetBrain().SetHoverPercent(_Hover);
                        _Team.player_List[i].GetBrain().UseReactionBasedMovement(mAIBrain.Brain_State.HOVER_DEFENSE);
                    }
                    break;
                case mFormationManager.Position_Names.Midfielder_3:
                    if (_Third_Attack &&
                       (_Team.player_List[i].GetBrain().GetAITarget().GetObject() == mBall.instance.owner ||
                        _Team.player_List[i].GetBrain().GetAITarget().GetObject() == mBallStateManager.instance.GetPassTarget()))
                    {
                        _Team.player_List[i].GetBrain().UseReactionBasedMovement(mAIBrain.Brain_State.STICK_TARGET);
                        HandleScreen(_Team.player_List[i].GetObject());
                    }
                    else
                    {
                        float _Hover = 0.35f;
                        if (_Team.player_List[i].GetBrain().GetAITarget().GetObject() == mBall.instance.owner)
                        {
                            _Hover = 0.1f;
                        }

                        _Team.player_List[i].GetBrain().SetHoverPercent(_Hover);
                        _Team.player_List[i].GetBrain().UseReactionBasedMovement(mAIBrain.Brain_State.HOVER_DEFENSE);
                    }
                    break;
                // Defenders use the same stick-or-hover rule as midfielders in this mode.
                case mFormationManager.Position_Names.Defender_1:
                    if (_Third_Attack &&
                       (_Team.player_List[i].GetBrain().GetAITarget().GetObject() == mBall.instance.owner ||
                        _Team.player_List[i].GetBrain().GetAITarget().GetObject() == mBallStateManager.instance.GetPassTarget()))
                    {
                        _Team.player_List[i].GetBrain().UseReactionBasedMovement(mAIBrain.Brain_State.STICK_TARGET);
                        HandleScreen(_Team.player_List[i].GetObject());
                    }
                    else
                    {
                        float _Hover = 0.35f;
                        if (_Team.player_List[i].GetBrain().GetAITarget().GetObject() == mBall.instance.owner)
                        {
                            _Hover = 0.1f;
                        }

                        _Team.player_List[i].GetBrain().SetHoverPercent(_Hover);
                        _Team.player_List[i].GetBrain().UseReactionBasedMovement(mAIBrain.Brain_State.HOVER_DEFENSE);
                    }
                    break;
                case mFormationManager.Position_Names.Defender_2:
                    if (_Third_Attack &&
                       (_Team.player_List[i].GetBrain().GetAITarget().GetObject() == mBall.instance.owner ||
                        _Team.player_List[i].GetBrain().GetAITarget().GetObject() == mBallStateManager.instance.GetPassTarget()))
                    {
                        _Team.player_List[i].GetBrain().UseReactionBasedMovement(mAIBrain.Brain_State.STICK_TARGET);
                        HandleScreen(_Team.player_List[i].GetObject());
                    }
                    else
                    {
                        float _Hover = 0.35f;
                        if (_Team.player_List[i].GetBrain().GetAITarget().GetObject() == mBall.instance.owner)
                        {
                            _Hover = 0.1f;
                        }

                        _Team.player_List[i].GetBrain().SetHoverPercent(_Hover);
                        _Team.player_List[i].GetBrain().UseReactionBasedMovement(mAIBrain.Brain_State.HOVER_DEFENSE);
                    }
                    break;
                case mFormationManager.Position_Names.Defender_3:
                    if (_Third_Attack &&
                       (_Team.player_List[i].GetBrain().GetAITarget().GetObject() == mBall.instance.owner ||
                        _Team.player_List[i].GetBrain().GetAITarget().GetObject() == mBallStateManager.instance.GetPassTarget()))
                    {
                        _Team.player_List[i].GetBrain().UseReactionBasedMovement(mAIBrain.Brain_State.STICK_TARGET);
                        HandleScreen(_Team.player_List[i].GetObject());
                    }
                    else
                    {
                        float _Hover = 0.35f;
                        if (_Team.player_List[i].GetBrain().GetAITarget().GetObject() == mBall.instance.owner)
                        {
                            _Hover = 0.1f;
                        }

                        _Team.player_List[i].GetBrain().SetHoverPercent(_Hover);
                        _Team.player_List[i].GetBrain().UseReactionBasedMovement(mAIBrain.Brain_State.HOVER_DEFENSE);
                    }
                    break;
                // The goalie's behaviour is delegated to the separate goalie AI, called once for
                // each goalie found in the list.
                case mFormationManager.Position_Names.Goalie:
                    _AI._Goalie_AI.RunAI();
                    break;
            }
        }
    }

    /// <summary>
    /// Acts only when this player's brain last stuck to the current carrier; in every other case
    /// any running screen is ended. Within 3 units, it compares the direction from carrier to net
    /// with the direction from carrier to player, without flattening height. A dot product of at
    /// least 0.8, about 37 degrees or less, starts a screen; a wider angle ends one. For example, a
    /// player straight between carrier and net gives a dot of 1 and screens.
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
                    // Checking `isBlocking` first means `BeginScreen` and `EndScreen` fire only
                    // when the state changes, not on every call.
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
                // Between 3 and 3.5 units nothing changes, so a running screen survives small
                // drifts. It ends only once the player is 3.5 or more units away.
                if (_Player.isBlocking == true)
                    if (Vector3.Distance(_Player.transform.position, mBall.instance.owner.transform.position) >= 3.5f)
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
