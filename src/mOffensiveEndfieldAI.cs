/*
 * Positions a team's players while it attacks near the opposing net. MakeActive installs the
 * offensive formation, seeds the attacker triangle from its three attacker slots, swaps the
 * offsides pair's tether occupants, sets movement states and ends screens. Each RunAI call
 * measures how much farther the carrier is from the net than its tether center is. It then lets at
 * most one attacker or midfielder take over the carrier's tether. Finally it sends attackers and
 * midfielders to widened positions and defenders to their slots.
 */
using UnityEngine;

public class mOffensiveEndfieldAI {
    #region Fields
    mAIManager _AI;
    #endregion
    #region Constructor
    public mOffensiveEndfieldAI (mAIManager n_AI) {
        _AI = n_AI;
    }

    #endregion
    #region GameLoop
    public void MakeActive () {
        _AI.SetCurrentFormation(_AI.GetOffensiveFormation(), true);
        
        // The triangle points are this team's three attacker slot positions in the same offensive
        // formation that was just installed.
        _AI._Attacker_Triangle.SetTriangleData(
            _AI.GetOffensiveFormation().GetTransformPosition(mFormationManager.Position_Names.Attacker_1, _AI._Team.GetID()),
            _AI.GetOffensiveFormation().GetTransformPosition(mFormationManager.Position_Names.Attacker_2, _AI._Team.GetID()),
            _AI.GetOffensiveFormation().GetTransformPosition(mFormationManager.Position_Names.Attacker_3, _AI._Team.GetID())
        );

        if (_AI.GetOffsidesHeldPlayer() != null && _AI.GetOffsidesPlayer() != null) {
            mFormationTether _Holder = _AI.GetOffsidesHeldPlayer().GetTether();
            mFormationTether _Sniper = _AI.GetOffsidesPlayer().GetTether();
            _Holder.SetCurrentPlayer(_AI.GetOffsidesPlayer().GetPlayer());
            _Sniper.SetCurrentPlayer(_AI.GetOffsidesHeldPlayer().GetPlayer());
        }

        // Attackers and midfielders get FOCUSED_ENDFILED and defenders get STANDARD; the clear
        // state leaves defenders' states untouched.
        if (_AI._Team.Attacker_1 != null) {
            _AI._Team.Attacker_1.GetObject().movement_Manager.SetDefaultState(MovementStateManager.MOVE_STATE.FOCUSED_ENDFILED);
        }
        if (_AI._Team.Attacker_2 != null) {
            _AI._Team.Attacker_2.GetObject().movement_Manager.SetDefaultState(MovementStateManager.MOVE_STATE.FOCUSED_ENDFILED);
        }
        if (_AI._Team.Attacker_3 != null) {
            _AI._Team.Attacker_3.GetObject().movement_Manager.SetDefaultState(MovementStateManager.MOVE_STATE.FOCUSED_ENDFILED);
        }
        if (_AI._Team.Midfielder_1 != null) {
            _AI._Team.Midfielder_1.GetObject().movement_Manager.SetDefaultState(MovementStateManager.MOVE_STATE.FOCUSED_ENDFILED);
        }
        if (_AI._Team.Midfielder_2 != null) {
            _AI._Team.Midfielder_2.GetObject().movement_Manager.SetDefaultState(MovementStateManager.MOVE_STATE.FOCUSED_ENDFILED);
        }
        if (_AI._Team.Midfielder_3 != null) {
            _AI._Team.Midfielder_3.GetObject().movement_Manager.SetDefaultState(MovementStateManager.MOVE_STATE.FOCUSED_ENDFILED);
        }
        if (_AI._Team.Defender_1 != null) {
            _AI._Team.Defender_1.GetObject().movement_Manager.SetDefaultState(MovementStateManager.MOVE_STATE.STANDARD);
        }
        if (_AI._Team.Defender_2 != null) {
            _AI._Team.Defender_2.GetObject().movement_Manager.SetDefaultState(MovementStateManager.MOVE_STATE.STANDARD);
        }
        if (_AI._Team.Defender_3 != null) {
            _AI._Team.Defender_3.GetObject().movement_Manager.SetDefaultState(MovementStateManager.MOVE_STATE.STANDARD);
        }

        // Any player who is still screening ends the screen when the team switches into this
        // state.
        if (_AI._Team.Attacker_1 != null && _AI._Team.Attacker_1.GetObject().isBlocking) {
            _AI._Team.Attacker_1.GetObject().event_Manager.EndScreen();
        }
        if (_AI._Team.Attacker_2 != null && _AI._Team.Attacker_2.GetObject().isBlocking) {
            _AI._Team.Attacker_2.GetObject().event_Manager.EndScreen();
        }
        if (_AI._Team.Attacker_3 != null && _AI._Team.Attacker_3.GetObject().isBlocking) {
            _AI._Team.Attacker_3.GetObject().event_Manager.EndScreen();
        }
        if (_AI._Team.Midfielder_1 != null && _AI._Team.Midfielder_1.GetObject().isBlocking) {
            _AI._Team.Midfielder_1.GetObject().event_Manager.EndScreen();
        }
        if (_AI._Team.Midfielder_2 != null && _AI._Team.Midfielder_2.GetObject().isBlocking) {
            _AI._Team.Midfielder_2.GetObject().event_Manager.EndScreen();
        }
        if (_AI._Team.Midfielder_3 != null && _AI._Team.Midfielder_3.GetObject().isBlocking) {
            _AI._Team.Midfielder_3.GetObject().event_Manager.EndScreen();
        }
        if (_AI._Team.Defender_1 != null && _AI._Team.Defender_1.GetObject().isBlocking) {
            _AI._Team.Defender_1.GetObject().event_Manager.EndScreen();
        }
        if (_AI._Team.Defender_2 != null && _AI._Team.Defender_2.GetObject().isBlocking) {
            _AI._Team.Defender_2.GetObject().event_Manager.EndScreen();
        }
        if (_AI._Team.Defender_3 != null && _AI._Team.Defender_3.GetObject().isBlocking) {
            _AI._Team.Defender_3.GetObject().event_Manager.EndScreen();
        }
    }

    public void RunAI (mTeam _Team, Vector3 _Net) {
        Vector3 _Current_Pos;
        mFormationTether _Carrier_Tether;

        if (mBall.instance.owner != null) {
            // The carrier's position is flattened to y = 0; with no current owner, the last owner
            // is used.
            _Current_Pos = new Vector3(mBall.instance.owner.transform.position.x, 0, mBall.instance.owner.transform.position.z);
            _Carrier_Tether = mBall.instance.owner.GetTether();
        }
        else {
            _Current_Pos = new Vector3(mBall.instance.last_Owner.transform.position.x, 0, mBall.instance.last_Owner.transform.position.z);
            _Carrier_Tether = mBall.instance.last_Owner.GetTether();
        }
        
        float _Tether_Distance = Vector3.Distance(_Carrier_Tether._Center, _Net);
        float _Current_Distance = Vector3.Distance(_Current_Pos, _Net);
        // This is how much farther from the net the carrier is than its tether center, clamped to
        // 0..7. With the tether center 20 from the net, a carrier at 24 gives 4, at 30 gives 7,
        // and at 18 gives 0. HandleWiddening pushes centered players this far away from the net.
        float _Distance = _Current_Distance - _Tether_Distance;
        if (_Distance < 0) { _Distance = 0; }
        if (_Distance >= 7) { _Distance = 7; }

        // First pass: attackers and midfielders that have a tether and are neither the input
        // player nor the owner offer to take the carrier's tether. The break stops at the first
        // success, so at most one replacement happens per call.
        for (int i = 0; i < _Team.player_List.Count; i++) {
            if (MatchController.instance.GetInputPlayer() != null && _Team.player_List[i] == MatchController.instance.GetInputPlayer().GetPlayer()) {
                continue;
            }

            if (_Team.player_List[i].GetObject() == mBall.instance.owner) {
                continue;
            }

            if (_Team.player_List[i].GetFormationPosition() == mFormationManager.Position_Names.Defender_1 ||
                _Team.player_List[i].GetFormationPosition() == mFormationManager.Position_Names.Defender_2 ||
                _Team.player_List[i].GetFormationPosition() == mFormationManager.Position_Names.Defender_3 ||
                _Team.player_List[i].GetFormationPosition() == mFormationManager.Position_Names.Goalie) {
                    continue;
            }

            if (_Team.player_List[i].GetObject().GetTether() == null) { continue; }

            if (_Team.player_List[i].GetObject().GetTether().TryReplaceTether(_Carrier_Tether)) {
                break;
            }
        }

        for (int i = 0; i < _Team.player_List.Count; i++) {
            if (MatchController.instance.GetInputPlayer() != null && _Team.player_List[i] == MatchController.instance.GetInputPlayer().GetPlayer()) {
                continue;
            }
            if (_Team.player_List[i].GetObject() == mBall.instance.owner) {
                continue;
            }

            // Second pass steers every player who is not user-controlled, not holding the ball,
            // and not under offsides handling.
            if (_AI.HandleOffsidesMovement(_Team.player_List[i])) { continue; }
            Vector3 _Player_Pos = new Vector3(_Team.player_List[i].GetObject().transform.position.x, 0, _Team.player_List[i].GetObject().transform.position.z);
            Vector3 _Diff = _Player_Pos - _Current_Pos;
            switch (_Team.player_List[i].GetFormationPosition()) {
                // All attackers and midfielders go through HandleWiddening.
                case mFormationManager.Position_Names.Attacker_1:
                    HandleWiddening(_Team.player_List[i], _Carrier_Tether, _Distance, _Net);
                    break;
                case mFormationManager.Position_Names.Attacker_2:
                    HandleWiddening(_Team.player_List[i], _Carrier_Tether, _Distance, _Net);
                    break;
                case mFormationManager.Position_Names.Attacker_3:
                    HandleWiddening(_Team.player_List[i], _Carrier_Tether, _Distance, _Net);
                    break;
                case mFormationManager.Position_Names.Midfielder_1:
                    HandleWiddening(_Team.player_List[i], _Carrier_Tether, _Distance, _Net);
                    break;
                case mFormationManager.Position_Names.Midfielder_2:
                    HandleWiddening(_Team.player_List[i], _Carrier_Tether, _Distance, _Net);
                    break;
                case mFormationManager.Position_Names.Midfielder_3:
                    HandleWiddening(_Team.player_List[i], _Carrier_Tether, _Distance, _Net);
                    break;
                // Defenders hold the first tether position of their defense slot.
                case mFormationManager.Position_Names.Defender_1:
                    _Team.player_List[i].GetBrain().TryMoveTo(_AI.GetCurrentFormation()._Defense_1.GetTetherPosition(0));
                    break;
                case mFormationManager.Position_Names.Defender_2:
                    _Team.player_List[i].GetBrain().TryMoveTo(_AI.GetCurrentFormation()._Defense_2.GetTetherPosition(0));
                    break;
                case mFormationManager.Position_Names.Defender_3:
                    _Team.player_List[i].GetBrain().TryMoveTo(_AI.GetCurrentFormation()._Defense_3.GetTetherPosition(0));
                    break;
                case mFormationManager.Position_Names.Goalie:
                    _AI._Goalie_AI.RunAI();
                    break;
            }
        }
    }
    #endregion
    #region Functions
    /// <summary>
    /// Moves an attacker or midfielder relative to the carrier; a player without a tether is left
    /// where it is.
    /// </summary>
    void HandleWiddening (mPlayer _Player, mFormationTether carrier_Tether, float _Distance, Vector3 _Net) {
        if (_Player.GetObject().GetTether() == null) { return; }
        // The default target is the tether's perpendicular offense point, measured against the
        // carrier's tether.
        Vector3 _Position = _Player.GetObject().GetTether().GetPerpendicularOffense(carrier_Tether);

        // A centered tether instead starts from its center pushed _Distance away from the net. It
        // is then pulled toward the carrier's current player by 3 × (distance / 15), with a floor
        // of 0.3. A carrier 30 units away pulls 6 units, and one 1 unit away pulls 0.3.
        if (_Player.GetObject().GetTether().IsCentered()) {
            _Position = _Player.GetObject().GetTether()._Center + (_Player.GetObject().GetTether()._Center - _Net).normalized * _Distance;
            Vector3 _Diff = carrier_Tether._Current_Player.GetObject().transform.position - _Position;
            _Diff.Normalize();
            float _Player_Distance = Vector3.Distance(carrier_Tether._Current_Player.GetObject().transform.position, _Position);
            float _Offset = _Player_Distance / 15;
            if (_Offset < 0.1f) { _Offset = 0.1f; }
            _Position += (_Diff * (3f * _Offset));
        }

        _Player.GetBrain().TryMoveTo(_Position);
    }
    #endregion
}
