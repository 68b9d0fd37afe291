/*
 * Drives a team's off-ball movement while it clears the ball upfield in the Offensive_Clear_1
 * formation. MakeActive installs that formation, builds the clearing triangle around the ball
 * carrier, and resets movement states and screens. RunAI is then called repeatedly and rebuilds
 * the triangle whenever the carrier changes. RecalculateMovementGroup picks two midfielders to
 * support the carrier and, when a defender or the goalie carries, registers an offsides pair with
 * the manager. The support midfielders take triangle wings or trail the carrier, other midfielders
 * and defenders return to their tether centers, and attackers hold their formation slots.
 */
using System.Collections.Generic;
using UnityEngine;

public class mOffensiveClearAI {
    #region Fields
    mAIManager _AI;

    /// <summary>
    /// Triangle spread: the width is applied along z on both sides of the center, and the height
    /// along x, with its sign set by the team.
    /// </summary>
    static float _SPREAD_WIDTH = 10;
    static float _SPREAD_HEIGHT = 3.5f;
    /// <summary>
    /// The carrier's offset from its tether center. When the carrier is the goalie it is left
    /// unchanged, so it keeps its previous value.
    /// </summary>
    Vector3 _Player_Diff;
    /// <summary>
    /// The carrier's world position, which HandleGroupMovement uses when a support player trails
    /// the carrier.
    /// </summary>
    Vector3 _Player_Pos;

    /// <summary>
    /// The carrier the triangle was last built for; RunAI compares the current carrier against it
    /// to decide when to rebuild.
    /// </summary>
    mPlayerControl _Owner;
    /// <summary>
    /// The two midfielders chosen to support the carrier; DetermineMovement checks membership in
    /// this list.
    /// </summary>
    List<mPlayerControl> _Triangle_Players = new List<mPlayerControl>();
    #endregion
    #region Constructor
    public mOffensiveClearAI (mAIManager n_AI) {
        _AI = n_AI;
    }

    #endregion
    #region GameLoop
    public void MakeActive () {
        mFormation _Formation = new mFormation(mFormationManager.instance.GetFormation("Offensive_Clear_1"), _AI._Team);
        // The formation must be set before RecalculateMovementGroup runs, because that method
        // reads GetCurrentFormation for the triangle center.
        _AI.SetCurrentFormation(_Formation, true);
        RecalculateMovementGroup();

        // Each of the two offsides tethers is pointed at the other's player, so the held player
        // and the offsides player trade tether occupants.
        if (_AI.GetOffsidesHeldPlayer() != null && _AI.GetOffsidesPlayer() != null) {
            mFormationTether _Holder = _AI.GetOffsidesHeldPlayer().GetTether();
            mFormationTether _Sniper = _AI.GetOffsidesPlayer().GetTether();
            _Holder.SetCurrentPlayer(_AI.GetOffsidesPlayer().GetPlayer());
            _Sniper.SetCurrentPlayer(_AI.GetOffsidesHeldPlayer().GetPlayer());
        }

        // Attackers and midfielders get FOCUSED_ENDFILED as their default state; defenders keep
        // whatever state they already had.
        _AI._Team.Attacker_1.GetObject().movement_Manager.SetDefaultState(MovementStateManager.MOVE_STATE.FOCUSED_ENDFILED);
        _AI._Team.Attacker_2.GetObject().movement_Manager.SetDefaultState(MovementStateManager.MOVE_STATE.FOCUSED_ENDFILED);
        _AI._Team.Attacker_3.GetObject().movement_Manager.SetDefaultState(MovementStateManager.MOVE_STATE.FOCUSED_ENDFILED);
        _AI._Team.Midfielder_1.GetObject().movement_Manager.SetDefaultState(MovementStateManager.MOVE_STATE.FOCUSED_ENDFILED);
        _AI._Team.Midfielder_2.GetObject().movement_Manager.SetDefaultState(MovementStateManager.MOVE_STATE.FOCUSED_ENDFILED);
        _AI._Team.Midfielder_3.GetObject().movement_Manager.SetDefaultState(MovementStateManager.MOVE_STATE.FOCUSED_ENDFILED);

        // Any player who is currently screening ends the screen, so no block carries over into the
        // clear.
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
        // With no current owner, the last owner stands in as the carrier.
        if (mBall.instance.owner != null) {
            // A change of carrier rebuilds the triangle and the support pair before any positions
            // are read below.
            if (mBall.instance.owner != _Owner) { RecalculateMovementGroup(); }
            if (mBall.instance.owner.GetPlayer().GetFormationPosition() != mFormationManager.Position_Names.Goalie) {
                _Player_Diff = mBall.instance.owner.transform.position - mBall.instance.owner.GetTether()._Center;
            }
            _Player_Pos = mBall.instance.owner.transform.position;
        }
        else {
            if (mBall.instance.last_Owner != _Owner) { RecalculateMovementGroup(); }
            if (mBall.instance.last_Owner.GetPlayer().GetFormationPosition() != mFormationManager.Position_Names.Goalie) {
                _Player_Diff = mBall.instance.last_Owner.transform.position - mBall.instance.last_Owner.GetTether()._Center;
            }
            _Player_Pos = mBall.instance.last_Owner.transform.position;
        }

        for (int i = 0; i < _Team.player_List.Count; i++) {
            // The input player and the ball owner are not steered. Each writes its own position
            // into triangle point 1, so if both come up, the later one in player_List wins.
            if (MatchController.instance.GetInputPlayer() != null && _Team.player_List[i] == MatchController.instance.GetInputPlayer().GetPlayer()) {
                _AI._Clearing_Triangle.AdjustPosition1(_Team.player_List[i].GetObject().transform.position);
                continue;
            }

            if (_Team.player_List[i].GetObject() == mBall.instance.owner) {
                _AI._Clearing_Triangle.AdjustPosition1(_Team.player_List[i].GetObject().transform.position);
                continue;
            }
            
            // Players whose movement HandleOffsidesMovement takes over skip the role switch.
            if (_AI.HandleOffsidesMovement(_Team.player_List[i])) { continue; }
            switch (_Team.player_List[i].GetFormationPosition()) {
                // Attackers hold the first tether position of their own formation slot.
                case mFormationManager.Position_Names.Attacker_1:
                    _Team.player_List[i].GetBrain().TryMoveTo(_AI.GetCurrentFormation()._Attack_1.GetTetherPosition(0));
                    break;
                case mFormationManager.Position_Names.Attacker_2:
                    _Team.player_List[i].GetBrain().TryMoveTo(_AI.GetCurrentFormation()._Attack_2.GetTetherPosition(0));
                    break;
                case mFormationManager.Position_Names.Attacker_3:
                    _Team.player_List[i].GetBrain().TryMoveTo(_AI.GetCurrentFormation()._Attack_3.GetTetherPosition(0));
                    break;
                case mFormationManager.Position_Names.Midfielder_1:
                    DetermineMovement(_Team.player_List[i].GetObject());
                    break;
                case mFormationManager.Position_Names.Midfielder_2:
                    DetermineMovement(_Team.player_List[i].GetObject());
                    break;
                case mFormationManager.Position_Names.Midfielder_3:
                    DetermineMovement(_Team.player_List[i].GetObject());
                    break;
                case mFormationManager.Position_Names.Defender_1:
                    DetermineMovement(_Team.player_List[i].GetObject());
                    break;
                case mFormationManager.Position_Names.Defender_2:
                    DetermineMovement(_Team.player_List[i].GetObject());
                    break;
                case mFormationManager.Position_Names.Defender_3:
                    DetermineMovement(_Team.player_List[i].GetObject());
                    break;
                // The goalie's movement is handed to the goalie AI.
                case mFormationManager.Position_Names.Goalie:
                    _AI._Goalie_AI.RunAI();
                    break;
            }
        }
    }
    #endregion
    #region Functions
    /// <summary>
    /// Records the carrier, picks its two support midfielders from the carrier's formation slot,
    /// and builds the triangle around Midfielder_1's formation spot.
    /// </summary>
    void RecalculateMovementGroup () {
        // Clear Data
        _Triangle_Players.Clear();

        // Get Ball Owner Position
        mFormationManager.Position_Names _Position;
        if (mBall.instance.owner != null) {
            _Position = mBall.instance.owner.GetPlayer().GetFormationPosition();
            _Owner = mBall.instance.owner;
        }
        else {
            _Position = mBall.instance.last_Owner.GetPlayer().GetFormationPosition();
            _Owner = mBall.instance.last_Owner;
        }

        // A midfielder carrier gets the other two midfielders, and an attacker carrier gets two
        // midfielders chosen by its slot. A defender or goalie carrier also registers the
        // remaining midfielder as offsides-held and itself as the offsides player. For example,
        // when Defender_2 carries, Midfielder_1 and Midfielder_2 support and Midfielder_3 is held.
        switch (_Position) {
            case mFormationManager.Position_Names.Attacker_1:
                _Triangle_Players.Add(_AI._Team.Midfielder_3.GetObject());
                _Triangle_Players.Add(_AI._Team.Midfielder_2.GetObject());
                break;
            case mFormationManager.Position_Names.Attacker_2:
                _Triangle_Players.Add(_AI._Team.Midfielder_1.GetObject());
                _Triangle_Players.Add(_AI._Team.Midfielder_2.GetObject());
                break;
            case mFormationManager.Position_Names.Attacker_3:
                _Triangle_Players.Add(_AI._Team.Midfielder_3.GetObject());
                _Triangle_Players.Add(_AI._Team.Midfielder_1.GetObject());
                break;
            case mFormationManager.Position_Names.Defender_1:
                _Triangle_Players.Add(_AI._Team.Midfielder_3.GetObject());
                _Triangle_Players.Add(_AI._Team.Midfielder_2.GetObject());
                _AI.SetOffsidesHeldPlayer(_AI._Team.Midfielder_1.GetObject());
                _AI.SetOffsidesPlayer(_AI._Team.Defender_1.GetObject());
                break;
            case mFormationManager.Position_Names.Defender_2:
                _Triangle_Players.Add(_AI._Team.Midfielder_1.GetObject());
                _Triangle_Players.Add(_AI._Team.Midfielder_2.GetObject());
                _AI.SetOffsidesHeldPlayer(_AI._Team.Midfielder_3.GetObject());
                _AI.SetOffsidesPlayer(_AI._Team.Defender_2.GetObject());
                break;
            case mFormationManager.Position_Names.Defender_3:
                _Triangle_Players.Add(_AI._Team.Midfielder_3.GetObject());
                _Triangle_Players.Add(_AI._Team.Midfielder_1.GetObject());
                _AI.SetOffsidesHeldPlayer(_AI._Team.Midfielder_2.GetObject());
                _AI.SetOffsidesPlayer(_AI._Team.Defender_3.GetObject());
                break;
            case mFormationManager.Position_Names.Midfielder_1:
                _Triangle_Players.Add(_AI._Team.Midfielder_3.GetObject());
                _Triangle_Players.Add(_AI._Team.Midfielder_2.GetObject());
                break;
            case mFormationManager.Position_Names.Midfielder_2:
                _Triangle_Players.Add(_AI._Team.Midfielder_3.GetObject());
                _Triangle_Players.Add(_AI._Team.Midfielder_1.GetObject());
                break;
            case mFormationManager.Position_Names.Midfielder_3:
                _Triangle_Players.Add(_AI._Team.Midfielder_1.GetObject());
                _Triangle_Players.Add(_AI._Team.Midfielder_2.GetObject());
                break;
            case mFormationManager.Position_Names.Goalie:
                _Triangle_Players.Add(_AI._Team.Midfielder_3.GetObject());
                _Triangle_Players.Add(_AI._Team.Midfielder_2.GetObject());
                _AI.SetOffsidesHeldPlayer(_AI._Team.Midfielder_1.GetObject());
                _AI.SetOffsidesPlayer(_AI._Team.Goalie.GetObject());
                break;
        }

        // Determine Formation Triangle
        Vector3 _Center = _AI.GetCurrentFormation().GetTransformPosition(_AI._Team.Midfielder_1.GetFormationPosition(), _AI._Team.GetID());
        Vector3 _Left;
        Vector3 _Right;

        // Team 0 pulls both wing points 3.5 toward negative x, and team 1 pulls them toward
        // positive x. With center (0,0,0), team 0 gets left (-3.5,0,10) and right (-3.5,0,-10).
        if (_AI._Team.GetID() == 0) {
            _Left = _Center + new Vector3(-_SPREAD_HEIGHT, 0, _SPREAD_WIDTH);
            _Right = _Center + new Vector3(-_SPREAD_HEIGHT, 0, -_SPREAD_WIDTH);
        }
        else {
            _Left = _Center + new Vector3(_SPREAD_HEIGHT, 0, _SPREAD_WIDTH);
            _Right = _Center + new Vector3(_SPREAD_HEIGHT, 0, -_SPREAD_WIDTH);
        }

        _AI._Clearing_Triangle = new mFormationTriangle(_Center, _Left, _Right);
        // The carrier is passed first, then the two support midfielders in the order the switch
        // added them.
        _AI._Clearing_Triangle.SetPlayers(_Owner.GetPlayer(), _Triangle_Players[0].GetPlayer(), _Triangle_Players[1].GetPlayer());
    }

    /// <summary>
    /// Support midfielders follow the group rules; every other midfielder or defender walks back to
    /// its tether center.
    /// </summary>
    void DetermineMovement (mPlayerControl _Player) {
        if (_Triangle_Players.Contains(_Player)) {
            HandleGroupMovement(_Player);
        }
        else {
            _Player.GetPlayer().GetBrain().TryMoveTo(_Player.GetTether()._Center);
        }
    }

    void HandleGroupMovement (mPlayerControl _Player) {
        // && binds tighter than ||, so this reads: (team 0 and the carrier's x is at or below the
        // player's formation x) or (team 1 and the carrier's x is at or above it).
        if (_AI._Team.GetID() == 0 && _Owner.transform.position.x <= _AI.GetCurrentFormation().GetTransformPosition(_Player.GetPlayer().GetFormationPosition(), _AI._Team.GetID()).x ||
            _AI._Team.GetID() == 1 && _Owner.transform.position.x >= _AI.GetCurrentFormation().GetTransformPosition(_Player.GetPlayer().GetFormationPosition(), _AI._Team.GetID()).x) {
            // In that case the player takes a triangle wing: the player matching GetPlayers()[1]
            // goes to position 2, and the other goes to position 3.
            if (_Player.GetPlayer() == _AI._Clearing_Triangle.GetPlayers()[1]) {
                _Player.GetPlayer().GetBrain().TryMoveTo(_AI._Clearing_Triangle.GetPosition2());
            }
            else {
                _Player.GetPlayer().GetBrain().TryMoveTo(_AI._Clearing_Triangle.GetPosition3());
            }
        }
        else {
            // Otherwise the player's tether supplies a target point based on the carrier's
            // position.
            _Player.GetPlayer().GetBrain().TryMoveTo(_Player.GetTether().GetTetherPositionFromDistance(_Player_Pos));
        }
    }
    #endregion
}
