/*
 * Builds one team's formation by pairing editor-placed slot transforms with the team's players.
 * ResetFormationData creates a tether for each filled slot from that slot's position and player.
 * It then links some of those tethers to clockwise and counter-clockwise neighbours. The other
 * methods look up a player, a slot position or a slot rotation by position name. Positions and
 * rotations are mirrored for team 1 so that both sides can share one authored layout.
 * SetDefaultInputPlayer hands control of the formation's chosen player to the match controller.
 */
using UnityEngine;

public class mFormation
{
    /// <summary>
    /// Holds the authored slot transforms and the name that GetName returns; any slot may be null.
    /// </summary>
    private Formation_Data _Data;
    /// <summary>
    /// Supplies the player for each slot; the slot transforms themselves are never read from here.
    /// </summary>
    private mTeam _Team;

    /// <summary>
    /// Filled by ResetFormationData and null until then; outside code reads them directly.
    /// </summary>
    public mFormationTether _Attack_1;
    public mFormationTether _Attack_2;
    public mFormationTether _Attack_3;
    public mFormationTether _Mid_1;
    public mFormationTether _Mid_2;
    public mFormationTether _Mid_3;
    public mFormationTether _Defense_1;
    public mFormationTether _Defense_2;
    public mFormationTether _Defense_3;
    public mFormationTether _Goalie;
    //-----------------------------------------------------------------------------
    public mFormation(Formation_Data n_Data, mTeam n_Team)
    {
        _Data = n_Data;
        _Team = n_Team;
    }
    //-----------------------------------------------------------------------------
    public void ResetFormationData()
    {
        // Each tether takes the slot's position as it is at the moment of the call. A Vector3 is a
        // struct, so moving the transform later does not change the tether until this method runs
        // again. A slot whose transform is null is skipped, so its field keeps the tether from an
        // earlier call, or stays null on the first call.
        if (_Data.Attacker_1 != null) _Attack_1 = new mFormationTether(_Data.Attacker_1.position, _Team.Attacker_1);
        if (_Data.Attacker_2 != null) _Attack_2 = new mFormationTether(_Data.Attacker_2.position, _Team.Attacker_2);
        if (_Data.Attacker_3 != null) _Attack_3 = new mFormationTether(_Data.Attacker_3.position, _Team.Attacker_3);
        if (_Data.Midfielder_1 != null) _Mid_1 = new mFormationTether(_Data.Midfielder_1.position, _Team.Midfielder_1);
        if (_Data.Midfielder_2 != null) _Mid_2 = new mFormationTether(_Data.Midfielder_2.position, _Team.Midfielder_2);
        if (_Data.Midfielder_3 != null) _Mid_3 = new mFormationTether(_Data.Midfielder_3.position, _Team.Midfielder_3);
        if (_Data.Defender_1 != null) _Defense_1 = new mFormationTether(_Data.Defender_1.position, _Team.Defender_1);
        if (_Data.Defender_2 != null) _Defense_2 = new mFormationTether(_Data.Defender_2.position, _Team.Defender_2);
        if (_Data.Defender_3 != null) _Defense_3 = new mFormationTether(_Data.Defender_3.position, _Team.Defender_3);
        if (_Data.Goalie != null) _Goalie = new mFormationTether(_Data.Goalie.position, _Team.Goalie);

        //Setup Tethers--

        if (_Mid_1 != null)
        {
            // Each link is set only when both ends exist. Defenders are never linked. The chains
            // are Mid_1 to Mid_2 (counter-clockwise) and Mid_3 (clockwise), and Mid_2 to Attack_2
            // and Mid_1.
            if (_Mid_2 != null) _Mid_1._Counter_Clockwise_Tether = _Mid_2;
            if (_Mid_3 != null) _Mid_1._Clockwise_Tether = _Mid_3;
        }

        if (_Mid_2 != null)
        {
            if (_Attack_2 != null) _Mid_2._Counter_Clockwise_Tether = _Attack_2;
            if (_Mid_1 != null) _Mid_2._Clockwise_Tether = _Mid_1;
        }

        // Mid_3 points counter-clockwise to Mid_1 and clockwise to Attack_3.
        if (_Mid_3 != null)
        {
            if (_Mid_1 != null) _Mid_3._Counter_Clockwise_Tether = _Mid_1;
            if (_Attack_3 != null) _Mid_3._Clockwise_Tether = _Attack_3;
        }

        // Attack_1 points counter-clockwise to Attack_3 and clockwise to Attack_2. Attack_2 points
        // to Attack_3 and Mid_2, and Attack_3 points to Mid_3 and Attack_2.
        if (_Attack_1 != null)
        {
            if (_Attack_3 != null) _Attack_1._Counter_Clockwise_Tether = _Attack_3;
            if (_Attack_2 != null) _Attack_1._Clockwise_Tether = _Attack_2;
        }

        if (_Attack_2 != null)
        {
            if (_Attack_3 != null) _Attack_2._Counter_Clockwise_Tether = _Attack_3;
            if (_Mid_2 != null) _Attack_2._Clockwise_Tether = _Mid_2;
        }

        if (_Attack_3 != null)
        {
            if (_Mid_3 != null) _Attack_3._Counter_Clockwise_Tether = _Mid_3;
            if (_Attack_2 != null) _Attack_3._Clockwise_Tether = _Attack_2;
        }

        // The goalie has outgoing links only: counter-clockwise to Mid_2 and clockwise to
        // Attack_1. No other tether links back to it.
        if (_Goalie != null)
        {
            if (_Mid_2 != null) _Goalie._Counter_Clockwise_Tether = _Mid_2;
            if (_Attack_1 != null) _Goalie._Clockwise_Tether = _Attack_1;
        }
    }
    //-----------------------------------------------------------------------------
    public string GetName() { return _Data._Name; }
    //-----------------------------------------------------------------------------
    public mPlayer GetPlayer(mFormationManager.Position_Names _Position)
    {
        // Reads from the team, not from the tethers, so it works before ResetFormationData has
        // run. Sub, or any unlisted value, returns null.
        switch (_Position)
        {
            case mFormationManager.Position_Names.Defender_1:
                return _Team.Defender_1;
            case mFormationManager.Position_Names.Defender_2:
                return _Team.Defender_2;
            case mFormationManager.Position_Names.Defender_3:
                return _Team.Defender_3;
            case mFormationManager.Position_Names.Midfielder_1:
                return _Team.Midfielder_1;
            case mFormationManager.Position_Names.Midfielder_2:
                return _Team.Midfielder_2;
            case mFormationManager.Position_Names.Midfielder_3:
                return _Team.Midfielder_3;
            case mFormationManager.Position_Names.Attacker_1:
                return _Team.Attacker_1;
            case mFormationManager.Position_Names.Attacker_2:
                return _Team.Attacker_2;
            case mFormationManager.Position_Names.Attacker_3:
                return _Team.Attacker_3;
            case mFormationManager.Position_Names.Goalie:
                return _Team.Goalie;
            default:
                return null;
        }
    }
    //-----------------------------------------------------------------------------
    public void SetDefaultInputPlayer()
    {
        // Requires MatchController.instance to be set and the chosen team player to be non-null,
        // because GetObject is called on it.
        switch (_Data._Player_Position)
        {
            case mFormationManager.Position_Names.Defender_1:
                MatchController.instance.SetInputPlayer(_Team.Defender_1.GetObject());
                break;
            case mFormationManager.Position_Names.Defender_2:
                MatchController.instance.SetInputPlayer(_Team.Defender_2.GetObject());
                break;
            case mFormationManager.Position_Names.Defender_3:
                MatchController.instance.SetInputPlayer(_Team.Defender_3.GetObject());
                break;
            case mFormationManager.Position_Names.Midfielder_1:
                MatchController.instance.SetInputPlayer(_Team.Midfielder_1.GetObject());
                break;
            case mFormationManager.Position_Names.Midfielder_2:
                MatchController.instance.SetInputPlayer(_Team.Midfielder_2.GetObject());
                break;
            case mFormationManager.Position_Names.Midfielder_3:
                MatchController.instance.SetInputPlayer(_Team.Midfielder_3.GetObject());
                break;
            case mFormationManager.Position_Names.Attacker_1:
                MatchController.instance.SetInputPlayer(_Team.Attacker_1.GetObject());
                break;
            case mFormationManager.Position_Names.Attacker_2:
                MatchController.instance.SetInputPlayer(_Team.Attacker_2.GetObject());
                break;
            case mFormationManager.Position_Names.Attacker_3:
                MatchController.instance.SetInputPlayer(_Team.Attacker_3.GetObject());
                break;
            case mFormationManager.Position_Names.Goalie:
                MatchController.instance.SetInputPlayer(_Team.Goalie.GetObject());
                break;
            default:
                // Sub, or any unlisted value, falls back to Attacker_3.
                MatchController.instance.SetInputPlayer(_Team.Attacker_3.GetObject());
                break;

        }
    }
    //-----------------------------------------------------------------------------
    public Vector3 GetTransformPosition(mFormationManager.Position_Names _Position, int teamID)
    {
        Transform _t = null;

        // Sub returns Vector3.zero, as does a slot with no transform. A caller cannot tell these
        // cases apart from a real slot placed at the origin.
        switch (_Position)
        {
            case mFormationManager.Position_Names.Defender_1:
                if (_Data.Defender_1 != null) _t = _Data.Defender_1;
                break;
            case mFormationManager.Position_Names.Defender_2:
                if (_Data.Defender_2 != null) _t = _Data.Defender_2;
                break;
            case mFormationManager.Position_Names.Defender_3:
                if (_Data.Defender_3 != null) _t = _Data.Defender_3;
                break;
            case mFormationManager.Position_Names.Midfielder_1:
                if (_Data.Midfielder_1 != null) _t = _Data.Midfielder_1;
                break;
            case mFormationManager.Position_Names.Midfielder_2:
                if (_Data.Midfielder_2 != null) _t = _Data.Midfielder_2;
                break;
            case mFormationManager.Position_Names.Midfielder_3:
                if (_Data.Midfielder_3 != null) _t = _Data.Midfielder_3;
                break;
            case mFormationManager.Position_Names.Attacker_1:
                if (_Data.Attacker_1 != null) _t = _Data.Attacker_1;
                break;
            case mFormationManager.Position_Names.Attacker_2:
                if (_Data.Attacker_2 != null) _t = _Data.Attacker_2;
                break;
            case mFormationManager.Position_Names.Attacker_3:
                if (_Data.Attacker_3 != null) _t = _Data.Attacker_3;
                break;
            case mFormationManager.Position_Names.Goalie:
                if (_Data.Goalie != null) _t = _Data.Goalie;
                break;
            default:
                return Vector3.zero;
        }

        if (_t == null) return Vector3.zero;   //there is NO transform

        Vector3 _ret = Vector3.zero;

        if (_t != null) _ret = _t.position;
        else
            return Vector3.zero;

        // Team 1 mirrors across the x = 0 plane. For example, a slot at (5, 0, -3) is returned as
        // (-5, 0, -3) for team 1 and unchanged for any other teamID.
        if (teamID == 1) _ret = new Vector3(-_t.position.x, _t.position.y, _t.position.z);

        return _ret;
    }
    //-----------------------------------------------------------------------------
    public Vector3 GetTransformEulars(mFormationManager.Position_Names _Position, int teamID)
    {
        // Unlike GetTransformPosition, a missing slot or Sub returns zero angles rather than a
        // position.
        Transform _t = null;

        switch (_Position)
        {
            case mFormationManager.Position_Names.Defender_1:
                _t = _Data.Defender_1;
                break;
            case mFormationManager.Position_Names.Defender_2:
                _t = _Data.Defender_2;
                break;
            case mFormationManager.Position_Names.Defender_3:
                _t = _Data.Defender_3;
                break;
            case mFormationManager.Position_Names.Midfielder_1:
                _t = _Data.Midfielder_1;
                break;
            case mFormationManager.Position_Names.Midfielder_2:
                _t = _Data.Midfielder_2;
                break;
            case mFormationManager.Position_Names.Midfielder_3:
                _t = _Data.Midfielder_3;
                break;
            case mFormationManager.Position_Names.Attacker_1:
                _t = _Data.Attacker_1;
                break;
            case mFormationManager.Position_Names.Attacker_2:
                _t = _Data.Attacker_2;
                break;
            case mFormationManager.Position_Names.Attacker_3:
                _t = _Data.Attacker_3;
                break;
            case mFormationManager.Position_Names.Goalie:
                _t = _Data.Goalie;
                break;
            default:
                return Vector3.zero;
        }

        if (_t == null) return Vector3.zero;

        // These are world rotations, so any rotation on the parent transforms is included.
        Vector3 _ret = _t.eulerAngles;

        // Team 1 turns to face the other way. For example, a yaw of 90 becomes -90; the value is
        // not wrapped back into 0 to 360.
        if (teamID == 1) _ret = new Vector3(_ret.x, _ret.y - 180f, _ret.z); ;


        return _ret;
    }

}
