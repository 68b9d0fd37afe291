/*
 * Controls one team while it clears the ball defensively. MakeActive installs the
 * "Defensive_Clear_1" formation and default movement states. RunAI then steers each player by
 * formation slot: attackers and defenders chase the ball owner when ShouldChaseBallCarrier allows
 * it, midfielders use HandleMovement, and the goalie hands off to _AI._Goalie_AI. The
 * human-controlled player and the ball owner are skipped.
 */
using UnityEngine;

public class mDefensiveClearAI
{
    mAIManager _AI;

    /// <summary>
    /// Flat distance limit for chasing, shared by attackers and defenders.
    /// </summary>
    static float _ATTACKER_CHASE_DISTANCE = 10;

    public mDefensiveClearAI(mAIManager n_AI)
    {
        _AI = n_AI;
    }

    public void MakeActive()
    {
		mFormation defend_formation = new mFormation(mFormationManager.instance.GetFormation("Defensive_Clear_1" ), _AI._Team );
		_AI.SetCurrentFormation(defend_formation, true);

        // Defenders and midfielders default to SPLIT_ENDFILED movement; attackers use STANDARD.
        _AI._Team.Defender_1.GetObject().movement_Manager.SetDefaultState(MovementStateManager.MOVE_STATE.SPLIT_ENDFILED);
        _AI._Team.Defender_2.GetObject().movement_Manager.SetDefaultState(MovementStateManager.MOVE_STATE.SPLIT_ENDFILED);
        _AI._Team.Defender_3.GetObject().movement_Manager.SetDefaultState(MovementStateManager.MOVE_STATE.SPLIT_ENDFILED);

        _AI._Team.Midfielder_1.GetObject().movement_Manager.SetDefaultState(MovementStateManager.MOVE_STATE.SPLIT_ENDFILED);
        _AI._Team.Midfielder_2.GetObject().movement_Manager.SetDefaultState(MovementStateManager.MOVE_STATE.SPLIT_ENDFILED);
        _AI._Team.Midfielder_3.GetObject().movement_Manager.SetDefaultState(MovementStateManager.MOVE_STATE.SPLIT_ENDFILED);

        _AI._Team.Attacker_1.GetObject().movement_Manager.SetDefaultState(MovementStateManager.MOVE_STATE.STANDARD);
        _AI._Team.Attacker_2.GetObject().movement_Manager.SetDefaultState(MovementStateManager.MOVE_STATE.STANDARD);
        _AI._Team.Attacker_3.GetObject().movement_Manager.SetDefaultState(MovementStateManager.MOVE_STATE.STANDARD);
    }



	public void RunAI(mTeam _Team, Vector3 _Net)
    {
		for (int i = 0; i < _Team.player_List.Count; i++)
        {
			// && binds before ||, so a player is skipped when it is the existing input player or
			// when it holds the ball.
			if (MatchController.instance.GetInputPlayer() != null  
                && _Team.player_List[i] == MatchController.instance.GetInputPlayer().GetPlayer() 
                || _Team.player_List[i].GetObject() == mBall.instance.owner)
            {
                continue;
            }

			switch (_Team.player_List[i].GetFormationPosition())
            {
				case mFormationManager.Position_Names.Attacker_1:
					
                    // Reading the owner here is guarded, because ShouldChaseBallCarrier returns
                    // false when nobody holds the ball. The move target is the owner's flattened
                    // position.
                    if (ShouldChaseBallCarrier(_Team.player_List[i].GetObject()))
                    {
                        _Team.player_List[i].GetBrain().TryMoveTo(new Vector3(mBall.instance.owner.transform.position.x, 0, mBall.instance.owner.transform.position.z));
                    }
                    else
                    {
                        _Team.player_List[i].GetBrain().UseReactionBasedMovement(mAIBrain.Brain_State.STICK_TARGET);
                    }

                    break;

				case mFormationManager.Position_Names.Attacker_2:
                    
                    if (ShouldChaseBallCarrier(_Team.player_List[i].GetObject()))
                    {
                        _Team.player_List[i].GetBrain().TryMoveTo(new Vector3(mBall.instance.owner.transform.position.x, 0, mBall.instance.owner.transform.position.z));
                    }
                    else
                    {
                        _Team.player_List[i].GetBrain().UseReactionBasedMovement(mAIBrain.Brain_State.STICK_TARGET);
                    }
                    
                    break;

				case mFormationManager.Position_Names.Attacker_3:
                    
                    if (ShouldChaseBallCarrier(_Team.player_List[i].GetObject()))
                    {
                        _Team.player_List[i].GetBrain().TryMoveTo(new Vector3(mBall.instance.owner.transform.position.x, 0, mBall.instance.owner.transform.position.z));
                    }
                    else
                    {
                        _Team.player_List[i].GetBrain().UseReactionBasedMovement(mAIBrain.Brain_State.STICK_TARGET);
                    }
                    
                    break;
				
				case mFormationManager.Position_Names.Midfielder_1:
					
                    //Cap running to try and tether them

                    HandleMovement(_Team.player_List[i]);

                    break;
				
				case mFormationManager.Position_Names.Midfielder_2:

                    //Cap running to try and tether them
                    HandleMovement(_Team.player_List[i]);

                    break;
				
				case mFormationManager.Position_Names.Midfielder_3:
                    //Cap running to try and tether them
                    HandleMovement(_Team.player_List[i]);

                    break;
				
				case mFormationManager.Position_Names.Defender_1:
                    if (ShouldChaseBallCarrier(_Team.player_List[i].GetObject()))
                    {
                        _Team.player_List[i].GetBrain().TryMoveTo(new Vector3(mBall.instance.owner.transform.position.x, 0, mBall.instance.owner.transform.position.z));
                    }
                    else
                    {
                        _Team.player_List[i].GetBrain().UseReactionBasedMovement(mAIBrain.Brain_State.STICK_TARGET);
                    }
                    break;
				
				case mFormationManager.Position_Names.Defender_2:
                    if (ShouldChaseBallCarrier(_Team.player_List[i].GetObject()))
                    {
                        _Team.player_List[i].GetBrain().TryMoveTo(new Vector3(mBall.instance.owner.transform.position.x, 0, mBall.instance.owner.transform.position.z));
                    }
                    else
                    {
                        _Team.player_List[i].GetBrain().UseReactionBasedMovement(mAIBrain.Brain_State.STICK_TARGET);
                    }
                    break;
				
				case mFormationManager.Position_Names.Defender_3:
                    if (ShouldChaseBallCarrier(_Team.player_List[i].GetObject()))
                    {
                        _Team.player_List[i].GetBrain().TryMoveTo(new Vector3(mBall.instance.owner.transform.position.x, 0, mBall.instance.owner.transform.position.z));
                    }
                    else
                    {
                        _Team.player_List[i].GetBrain().UseReactionBasedMovement(mAIBrain.Brain_State.STICK_TARGET);
                    }
                    break;
				
				case mFormationManager.Position_Names.Goalie:
					
                    _AI._Goalie_AI.RunAI();

                    break;
            }
        }
		
	}

    private bool ShouldChaseBallCarrier( mPlayerControl _Player)
    {
        Vector3 _Ball_Position;

        // && short-circuits, so CheckAvoidGoalieChase, which reads the owner, only runs when there
        // is one.
        if (mBall.instance.owner != null && CheckAvoidGoalieChase() == true)
        {
            _Ball_Position = new Vector3(mBall.instance.owner.transform.position.x, 0, mBall.instance.owner.transform.position.z);

        }
        else
        {
            return false;
        }

        // Distance from the tether centre to the ball itself, in 3D.
        float _My_Center_To_Kick = Vector3.Distance(_Player.GetTether()._Center, mBall.instance.transform.position);

        // A team 0 player tethered at positive x, or a team 1 player at negative x, also needs the
        // tether centre within 10 of the ball to chase.
        if ((_Player.GetTether()._Center.x > 0 && _Player.GetPlayer()._Team.GetID() == 0)
            || (_Player.GetTether()._Center.x < 0 && _Player.GetPlayer()._Team.GetID() == 1)) {
            if (_My_Center_To_Kick > 10) {
                return false;
            }
        }

        

        // Final test on the flat plane: a player 8 from the owner chases, one 12 away does not.
        float _Dist = Vector3.Distance(_Ball_Position, new Vector3(_Player.transform.position.x, 0, _Player.transform.position.z));
        

        if (_Dist > _ATTACKER_CHASE_DISTANCE)
        {
            return false;
        }

        return true;
    }

    bool CheckAvoidGoalieChase()
    {
        // Returns false, so no one chases, when the holder is within 5 of the net this team's own
        // AI shoots at: the visitor net for team 0, the local net for team 1.
        mPlayer _Ball_Holder = mBall.instance.owner.GetPlayer();

        Vector3 _Goal;

        if (_AI._Team.GetID() == 0)
        {
            _Goal = MatchController.instance.Visitor_Net.transform.position;
        }
        else
        {
            _Goal = MatchController.instance.Local_Net.transform.position;
        }

        if (Vector3.Distance(_Ball_Holder.GetObject().transform.position,_Goal) < 5) { 
            return false;
        }

        return true;
    }

    private void HandleMovement(mPlayer _Target)
    {
        // Within 8 of the owner, the midfielder sticks to its target; otherwise it holds a fixed x
        // and matches that target's z.
        if (isWithinRange(_Target) )
        {
            _Target.GetBrain().UseReactionBasedMovement(mAIBrain.Brain_State.STICK_TARGET);
        }
        else
        {

            // Assigns a target first if none is set, since GetAITarget is read below.
            if (_Target.GetBrain().GetAITarget() == null) {
                _Target.GetBrain().UseReactionBasedMovement(mAIBrain.Brain_State.STICK_TARGET);

            }

            //Just match Z
            Vector3 _Move_Target;

            // Team 0 holds x = 16 and team 1 x = -16, so a team 1 midfielder whose target is at z
            // = 4 moves to (-16, 0, 4).
            if (_AI._Team.GetID() == 0) {
                _Move_Target = new Vector3(16, 0, 0);
            } else {
                _Move_Target = new Vector3(-16, 0, 0);
            }

            _Move_Target = new Vector3(_Move_Target.x, 0, _Target.GetBrain().GetAITarget().GetObject().transform.position.z);

            _Target.GetBrain().TryMoveTo(_Move_Target);
        }
    }

    private bool isWithinRange(mPlayer _Target)
    {
        if (mBall.instance.owner == null)
        {
            return false;
        }

        // Flat-plane distance to the owner; more than 8 counts as out of range, and no owner also
        // counts as out of range.
        float _Dist = Vector3.Distance(new Vector3(_Target.GetObject().transform.position.x, 0, _Target.GetObject().transform.position.z), new Vector3(mBall.instance.owner.transform.position.x, 0, mBall.instance.owner.transform.position.z));
        if (_Dist > 8)
        {
            return false;
        }

        return true;
    }
}
