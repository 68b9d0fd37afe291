/*
 * Gives every computer-controlled player one fixed behaviour by formation slot each time `RunAI`
 * is called while play is in midfield. Attackers drop to defensive positions, midfielders hover at
 * the third, defenders stick to their targets and the goalie runs its own AI. `MakeActive` only
 * writes a log line and changes no formation or movement state.
 */
using UnityEngine;

public class mDefensiveMidfieldAI
{
    private mAIManager _AI;
    private mPlayer _Temp_Cover;
    private mPlayer _Temp_Cover_Default_Target;

    public mDefensiveMidfieldAI(mAIManager n_AI)
    {
        _AI = n_AI;
    }

    public void MakeActive()
    {
        Debug.Log("WAT");
    }

    public void RunAI(mTeam _Team, Vector3 _Net)
    {
        // No threat level or ball position is read, so every call gives each slot the same
        // behaviour; only the human-controlled player is skipped.
        for (int i = 0; i < _Team.player_List.Count; i++)
        {
            if (_Team.player_List[i].GetObject() == MatchController.instance.GetInputPlayer())
            {
                continue;
            }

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
                    _Team.player_List[i].GetBrain().HoverAtThird();
                    break;
                case mFormationManager.Position_Names.Midfielder_2:
                    _Team.player_List[i].GetBrain().HoverAtThird();
                    break;
                case mFormationManager.Position_Names.Midfielder_3:
                    _Team.player_List[i].GetBrain().HoverAtThird();
                    break;
                case mFormationManager.Position_Names.Defender_1:
                    _Team.player_List[i].GetBrain().UseReactionBasedMovement(mAIBrain.Brain_State.STICK_TARGET);
                    break;
                case mFormationManager.Position_Names.Defender_2:
                    _Team.player_List[i].GetBrain().UseReactionBasedMovement(mAIBrain.Brain_State.STICK_TARGET);
                    break;
                case mFormationManager.Position_Names.Defender_3:
                    _Team.player_List[i].GetBrain().UseReactionBasedMovement(mAIBrain.Brain_State.STICK_TARGET);
                    break;
                // The goalie's behaviour is delegated to the separate goalie AI for each goalie in
                // the list.
                case mFormationManager.Position_Names.Goalie:
                    _AI._Goalie_AI.RunAI();
                    break;
            }
        }
    }
}
