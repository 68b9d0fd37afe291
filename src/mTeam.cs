/*
 * Represents one side of a match: ten positional player slots, a flat list of created players,
 * uniform piece IDs and colors, match stats, and an AI manager created with the team. The
 * constructor links the team and its data and copies uniform settings from that data. BuildPlayers
 * then creates a player at each position the current formation provides, dresses it through
 * SetUniform, and, for networked objects, sends the team's name and uniform to other clients in
 * one buffered Photon RPC. SetPlayerData and SetData are the other way in: SetPlayerData wraps an
 * existing player control, and SetData reapplies uniforms to every listed player.
 * MoveToFormationPosition, SetDefaultAITargets, SetDefaultInputPlayer and BuildPlayers all read
 * the AI manager's current formation without checking it, so a formation must exist before they
 * run.
 */
using System.Collections.Generic;
using UnityEngine;

public class mTeam  {

	/// <summary>
	/// Positional slots stay null until BuildPlayers or SetPlayerData fills them, and a slot whose
	/// formation position is Vector3.zero is never built; MoveToFormationPosition skips null slots.
	/// </summary>
	public mPlayer Defender_1;							// Left
	public mPlayer Defender_2;							// Right
	public mPlayer Defender_3;							// Back
	public mPlayer Midfielder_1;
	public mPlayer Midfielder_2;						// Middle
	public mPlayer Midfielder_3;
	public mPlayer Attacker_1;							// Left
	public mPlayer Attacker_2;							// Right
	public mPlayer Attacker_3;							// Back
	/// <summary>
	/// Unlike the other slots, Goalie is given an unbuilt placeholder in the constructor, so it is
	/// non-null from construction even if the formation has no goalie position.
	/// </summary>
	public mPlayer Goalie;								// Goalie
	
	/// <summary>
	/// Created in the constructor with a back-reference to this team; its current formation
	/// supplies every position and rotation used by the build, move and targeting methods.
	/// </summary>
	private mAIManager _AI;								// AI Manager
	/// <summary>
	/// ID 0 marks the team as local in the stats; the ID is also passed to every formation lookup
	/// so each team gets the positions for its own side.
	/// </summary>
	private int _ID;                                    // Teams ID
	/// <summary>
	/// Never null once the constructor returns, because a missing data object is replaced with a
	/// new mTeamData.
	/// </summary>
	private mTeamData _Data;
	/// <summary>
	/// The four uniform IDs index the matching material sets in mCustomizeDataManager; SetData
	/// rewrites them together with the copies in _Data so both stay equal.
	/// </summary>
	private int _Upper_ID;                              // uniform Upper ID
	private int _Lower_ID;                              // uniform Lower ID
	private int _Head_ID;                               // uniform Head ID
	private int _Stick_ID;                              // uniform Stick ID

    /// <summary>
    /// Filled in build order (defenders, midfielders, attackers, goalie) by BuildPlayers, or by
    /// SetPlayerData; element 0 carries the Photon view used for the team RPC.
    /// </summary>
    public List<mPlayer> player_List = new List<mPlayer>();

    public Color Team_1_Color = Color.blue;
    public Color Team_2_Color = Color.red;
	
    // Player color data
    private Color _Primary_Color = Color.white;
    private Color _Secondary_Color = Color.white;
    private Color _Base_Color = Color.white;
	
    /// <summary>
    /// Chooses the SetUniform branch (material setters and invert flag), so it should be set before
    /// BuildPlayers or SetData dress the players.
    /// </summary>
    public bool isPlayerTeam;
    /// <summary>
    /// Name and locality are set in the constructor; BuildPlayers registers each built player's
    /// stats here.
    /// </summary>
    public mTeamStatsData _Team_Stats = new mTeamStatsData();
	/// <summary>
	/// Wires the team and its data to each other and copies uniform settings; players are not built
	/// here, which is left to BuildPlayers or SetPlayerData.
	/// </summary>
	public mTeam( int n_ID, mTeamData n_Data)
	{
		_ID = n_ID;
		_AI = new mAIManager(this);
		// Placeholder goalie so the Goalie slot is never null; BuildPlayers or SetPlayerData
		// replace it.
		Goalie = new mPlayer(this);

        _Data = n_Data;
        // Back-link so the data object can reach the team it belongs to.
        if(_Data != null)
            _Data._Team = this;

        // For example, ID 0 gives isLocal true, while ID 1 or any other value gives false.
        if (_ID == 0)
        {
            _Team_Stats.isLocal = true;
        }
        else
        {
            _Team_Stats.isLocal = false;
        }
        if (_Data != null)
        {
            _Team_Stats._Team_Name = _Data._Name;
            // The hex strings are parsed into private colors; SetUniform instead colors players
            // from _Data's *_Uniform_Color fields.
            _Base_Color = mConstants.hexToColor(_Data._Base_Hex);
            _Primary_Color = mConstants.hexToColor(_Data._Primary_Hex);
            _Secondary_Color = mConstants.hexToColor(_Data._Secondary_Hex);
            _Upper_ID = _Data._Upper_Uniform_ID;
            _Lower_ID = _Data._Lower_Uniform_ID;
            _Head_ID = _Data._Head_Uniform_ID;
            _Stick_ID = _Data._Stick_Uniform_ID;
        }
        else
        {
            // Fallback data keeps later accesses from hitting null; the uniform IDs stay 0 and the
            // colors stay white because the copy above was skipped.
            _Data = new mTeamData();
        }

	}

    public int GetID()
    {
        return _ID;
    }

    public mTeamData GetData()
    {
        return _Data;
    }
	
	/// <summary>
	/// Skips the AI update while no formation is set, so it can be called every frame before setup
	/// finishes.
	/// </summary>
	public void UpdateAI()
	{
		if(_AI.GetCurrentFormation() != null)
		{
			_AI.Update();
		}
	}
	
	/// <summary>
	/// Has no formation null check, unlike UpdateAI.
	/// </summary>
	public void SetDefaultInputPlayer()
	{
		_AI.GetCurrentFormation().SetDefaultInputPlayer();
	}
		
	public mAIManager GetAI()
	{
		return _AI;
	}
	
	/// <summary>
	/// Looks up four materials by the stored uniform IDs, then applies three colors from _Data,
	/// each optionally inverted. The player team uses the material setters that also apply color
	/// and its own invert flag; the other team uses the WithoutColor setters and the opponent flag.
	/// The player's object must already be built, since every call goes through GetObject.
	/// </summary>
	private void SetUniform(mPlayer _P)
	{
        if (isPlayerTeam) {
			_P.GetObject().SetUpperMaterial(mCustomizeDataManager.instance._Upper_Sets[_Upper_ID].GetMaterial());
			_P.GetObject().SetLowerMaterial(mCustomizeDataManager.instance._Lower_Sets[_Lower_ID].GetMaterial());
			_P.GetObject().SetHeadMaterial(mCustomizeDataManager.instance._Helmet_Sets[_Head_ID].GetMaterial());
			_P.GetObject().SetStickMaterial(mCustomizeDataManager.instance._Stick_Sets[_Stick_ID].GetMaterial());

			Color _Art = _Data._Base_Uniform_Color;
			Color _P_C = _Data._Primary_Uniform_Color;
			Color _S_C = _Data._Secondary_Uniform_Color;

			if (GameController.instance._Match_Player_Color_Invert) {
				// Inversion subtracts each channel from 1, so (0.2, 0.6, 1.0) becomes (0.8, 0.4,
				// 0.0); the three-argument Color constructor sets alpha to 1.
				_Art = new Color(1 - _Art.r, 1 - _Art.g, 1 - _Art.b);
				_P_C = new Color(1 - _P_C.r, 1 - _P_C.g, 1 - _P_C.b);
				_S_C = new Color(1 - _S_C.r, 1 - _S_C.g, 1 - _S_C.b);
			}

			_P.GetObject().SetBaseColor(_Art);
			_P.GetObject().SetPrimaryColor(_P_C);
			_P.GetObject().SetSecondaryColor(_S_C);
		} else {
			// Same lookup as the player branch, using the setters that leave color to the
			// SetBaseColor, SetPrimaryColor and SetSecondaryColor calls below.
			_P.GetObject().SetUpperMaterialWithoutColor(mCustomizeDataManager.instance._Upper_Sets[_Upper_ID].GetMaterial());
			_P.GetObject().SetLowerMaterialWithoutColor(mCustomizeDataManager.instance._Lower_Sets[_Lower_ID].GetMaterial());
			_P.GetObject().SetHeadMaterialWithoutColor(mCustomizeDataManager.instance._Helmet_Sets[_Head_ID].GetMaterial());
			_P.GetObject().SetStickMaterialWithoutColor(mCustomizeDataManager.instance._Stick_Sets[_Stick_ID].GetMaterial());

			Color _Art = _Data._Base_Uniform_Color;
			Color _P_C = _Data._Primary_Uniform_Color;
			Color _S_C = _Data._Secondary_Uniform_Color;

			if (GameController.instance._Match_Opponnet_Color_Invert) {
				_Art = new Color(1 - _Art.r, 1 - _Art.g, 1 - _Art.b);
				_P_C = new Color(1 - _P_C.r, 1 - _P_C.g, 1 - _P_C.b);
				_S_C = new Color(1 - _S_C.r, 1 - _S_C.g, 1 - _S_C.b);
			}

			_P.GetObject().SetBaseColor(_Art);
			_P.GetObject().SetPrimaryColor(_P_C);
			_P.GetObject().SetSecondaryColor(_S_C);
		}
	}
	
	public void MoveToFormationPosition()
	{
			// position transform of all the players based on there formation position
			// we run this function after world goal in order to start off in correct formation
		if(Defender_1 != null)
		{
			// Each slot takes the same four steps: teleport to the formation position, reset the
			// movement manager's last position right after the jump, apply the formation rotation,
			// and point the NavMesh agent at the new spot so it holds there instead of heading
			// back to an earlier destination.
			Defender_1.GetObject().transform.position  = _AI.GetCurrentFormation().GetTransformPosition(mFormationManager.Position_Names.Defender_1,GetID());
			Defender_1.GetObject().movement_Manager.ResetLastPosition();
			Defender_1.GetObject().transform.eulerAngles  = _AI.GetCurrentFormation().GetTransformEulars(mFormationManager.Position_Names.Defender_1,GetID());
			Defender_1.GetObject().NM_Agent.SetDestination(Defender_1.GetObject().transform.position);
		}
		
		if(Defender_2 != null)
		{
			Defender_2.GetObject().transform.position  = _AI.GetCurrentFormation().GetTransformPosition(mFormationManager.Position_Names.Defender_2,GetID());
			Defender_2.GetObject().movement_Manager.ResetLastPosition();
			Defender_2.GetObject().transform.eulerAngles  = _AI.GetCurrentFormation().GetTransformEulars(mFormationManager.Position_Names.Defender_2,GetID());
			Defender_2.GetObject().NM_Agent.SetDestination(Defender_2.GetObject().transform.position);
		}
		
		if(Defender_3 != null)
		{
			Defender_3.GetObject().transform.position  = _AI.GetCurrentFormation().GetTransformPosition(mFormationManager.Position_Names.Defender_3,GetID());
			Defender_3.GetObject().movement_Manager.ResetLastPosition();
			Defender_3.GetObject().transform.eulerAngles  = _AI.GetCurrentFormation().GetTransformEulars(mFormationManager.Position_Names.Defender_3,GetID());
			Defender_3.GetObject().NM_Agent.SetDestination(Defender_3.GetObject().transform.position);
		}
		
		if(Midfielder_1 != null)
		{
			Midfielder_1.GetObject().transform.position  = _AI.GetCurrentFormation().GetTransformPosition(mFormationManager.Position_Names.Midfielder_1,GetID());
			Midfielder_1.GetObject().movement_Manager.ResetLastPosition();
			Midfielder_1.GetObject().transform.eulerAngles  = _AI.GetCurrentFormation().GetTransformEulars(mFormationManager.Position_Names.Midfielder_1,GetID());
			Midfielder_1.GetObject().NM_Agent.SetDestination(Midfielder_1.GetObject().transform.position);
		}
		
		if(Midfielder_2 != null)
		{
			Midfielder_2.GetObject().transform.position  = _AI.GetCurrentFormation().GetTransformPosition(mFormationManager.Position_Names.Midfielder_2,GetID());
			Midfielder_2.GetObject().movement_Manager.ResetLastPosition();
			Midfielder_2.GetObject().transform.eulerAngles  = _AI.GetCurrentFormation().GetTransformEulars(mFormationManager.Position_Names.Midfielder_2,GetID());
			Midfielder_2.GetObject().NM_Agent.SetDestination(Midfielder_2.GetObject().transform.position);
		}
		
		if(Midfielder_3 != null)
		{
			Midfielder_3.GetObject().transform.position  = _AI.GetCurrentFormation().GetTransformPosition(mFormationManager.Position_Names.Midfielder_3,GetID());
			Midfielder_3.GetObject().movement_Manager.ResetLastPosition();
			Midfielder_3.GetObject().transform.eulerAngles  = _AI.GetCurrentFormation().GetTransformEulars(mFormationManager.Position_Names.Midfielder_3,GetID());
			Midfielder_3.GetObject().NM_Agent.SetDestination(Midfielder_3.GetObject().transform.position);
		}
		
		if(Attacker_1 != null)
		{
			Attacker_1.GetObject().transform.position  = _AI.GetCurrentFormation().GetTransformPosition(mFormationManager.Position_Names.Attacker_1,GetID());
			Attacker_1.GetObject().movement_Manager.ResetLastPosition();
			Attacker_1.GetObject().transform.eulerAngles  = _AI.GetCurrentFormation().GetTransformEulars(mFormationManager.Position_Names.Attacker_1,GetID());
			Attacker_1.GetObject().NM_Agent.SetDestination(Attacker_1.GetObject().transform.position);
		}
		
		
		if(Attacker_2 != null)
		{
			Attacker_2.GetObject().transform.position  = _AI.GetCurrentFormation().GetTransformPosition(mFormationManager.Position_Names.Attacker_2,GetID());
			Attacker_2.GetObject().movement_Manager.ResetLastPosition();
			Attacker_2.GetObject().transform.eulerAngles  = _AI.GetCurrentFormation().GetTransformEulars(mFormationManager.Position_Names.Attacker_2,GetID());
			Attacker_2.GetObject().NM_Agent.SetDestination(Attacker_2.GetObject().transform.position);
		}
		
		if(Attacker_3 != null)
		{
			Attacker_3.GetObject().transform.position  = _AI.GetCurrentFormation().GetTransformPosition(mFormationManager.Position_Names.Attacker_3,GetID());
			Attacker_3.GetObject().movement_Manager.ResetLastPosition();
			Attacker_3.GetObject().transform.eulerAngles  = _AI.GetCurrentFormation().GetTransformEulars(mFormationManager.Position_Names.Attacker_3,GetID());
			Attacker_3.GetObject().NM_Agent.SetDestination(Attacker_3.GetObject().transform.position);
		}
		
		// Goalie is non-null from construction, so this block runs even when BuildPlayers never
		// replaced the placeholder.
		if(Goalie != null)
		{
			Goalie.GetObject().transform.position  = _AI.GetCurrentFormation().GetTransformPosition(mFormationManager.Position_Names.Goalie,GetID());
			Goalie.GetObject().movement_Manager.ResetLastPosition();
			Goalie.GetObject().transform.eulerAngles  = _AI.GetCurrentFormation().GetTransformEulars(mFormationManager.Position_Names.Goalie,GetID());
			Goalie.GetObject().NM_Agent.SetDestination(Goalie.GetObject().transform.position);
		}
	}

    /// <summary>
    /// Removes the player only from player_List; any positional slot that points at it keeps its
    /// reference.
    /// </summary>
    public void RemovePlayer(mPlayerControl p_Control) {
        player_List.Remove(p_Control.GetPlayer());
    }
	
	/// <summary>
	/// Calls Destroy(false) on each listed player, then empties the list; the positional slots
	/// still hold their old references.
	/// </summary>
	public void DestroyPlayers()
	{
		for(int x = 0; x < player_List.Count; x++)
		{
			player_List[x].Destroy(false); 
		}

		player_List.Clear();
	}

    /// <summary>
    /// Creates a player from a name and a stats array, attaches it to an existing control, stores
    /// it in the slot named by _Pos with that role's stick, then registers and gives a brain to
    /// whatever player the control reports. _Stats needs at least six entries. A _Pos outside the
    /// switch fills no slot, but the control's player is still listed and given a brain.
    /// </summary>
    public void SetPlayerData(mPlayerControl p_Control, string _Name, int[] _Stats, mFormationManager.Position_Names _Pos) {

        mPlayer n_Player = new mPlayer(this);
        n_Player._Name = _Name;
        n_Player._Data = new mPlayerData();
        // Stats are read by index, so {7, 4, 5, 6, 3, 8} gives SPEED 7, STRENGTH 4, REACTION 5,
        // SHOOTING 6, PASSING 3, HANDLES 8.
        n_Player._Data.SPEED = _Stats[0];
        n_Player._Data.STRENGTH = _Stats[1];
        n_Player._Data.REACTION = _Stats[2];
        n_Player._Data.SHOOTING = _Stats[3];
        n_Player._Data.PASSING = _Stats[4];
        n_Player._Data.HANDLES = _Stats[5];
        // The name sets both the internal and the display name of the player data.
        n_Player._Data._Name = n_Player._Data._Display_Name = _Name;
        n_Player.SetObject(p_Control);

        switch (_Pos) {
            // Attackers and midfielders get the short stick enum and the "Stick" object; defenders
            // get the long enum with "Long_Stick", and the goalie gets the long enum with
            // "Goalie_Stick".
            case mFormationManager.Position_Names.Attacker_1:
                Attacker_1 = n_Player;
                Attacker_1.SetObject(p_Control);
                Attacker_1.stick_size = mPlayer.STICK_SIZE.SHORT_STICK;
                Attacker_1.SetFormationPosition(mFormationManager.Position_Names.Attacker_1);
                Attacker_1.SetObject(p_Control);
                Attacker_1.GetObject().AddStick("Stick");
                break;

            case mFormationManager.Position_Names.Attacker_2:
                Attacker_2 = n_Player;
                Attacker_2.SetObject(p_Control);
                Attacker_2.stick_size = mPlayer.STICK_SIZE.SHORT_STICK;
                Attacker_2.SetFormationPosition(mFormationManager.Position_Names.Attacker_2);
                Attacker_2.SetObject(p_Control);
                Attacker_2.GetObject().AddStick("Stick");
            
                break;

            case mFormationManager.Position_Names.Attacker_3:
                Attacker_3 = n_Player;
                Attacker_3.SetObject(p_Control);
            Attacker_3.stick_size = mPlayer.STICK_SIZE.SHORT_STICK;
                Attacker_3.SetFormationPosition(mFormationManager.Position_Names.Attacker_3);
                Attacker_3.SetObject(p_Control);
            Attacker_3.GetObject().AddStick("Stick");
            
                break;

            case mFormationManager.Position_Names.Midfielder_1:
                Midfielder_1= n_Player;
                Midfielder_1.SetObject(p_Control);
            Midfielder_1.stick_size = mPlayer.STICK_SIZE.SHORT_STICK;
                Midfielder_1.SetFormationPosition(mFormationManager.Position_Names.Midfielder_1);
                Midfielder_1.SetObject(p_Control);
                Midfielder_1.GetObject().AddStick("Stick");

                break;

            case mFormationManager.Position_Names.Midfielder_2:
                Midfielder_2 = n_Player;
                Midfielder_2.SetObject(p_Control);
            Midfielder_2.stick_size = mPlayer.STICK_SIZE.SHORT_STICK;
                Midfielder_2.SetFormationPosition(mFormationManager.Position_Names.Midfielder_2);
                Midfielder_2.SetObject(p_Control);
                Midfielder_2.GetObject().AddStick("Stick");
            
                break;

            case mFormationManager.Position_Names.Midfielder_3:
                Midfielder_3 = n_Player;
                Midfielder_3.SetObject(p_Control);
            Midfielder_3.stick_size = mPlayer.STICK_SIZE.SHORT_STICK;
                Midfielder_3.SetFormationPosition(mFormationManager.Position_Names.Midfielder_3);
                Midfielder_3.SetObject(p_Control);
            Midfielder_3.GetObject().AddStick("Stick");
            
                break;

            case mFormationManager.Position_Names.Defender_1:
                Defender_1 = n_Player;
                Defender_1.SetObject(p_Control);
                Defender_1.stick_size = mPlayer.STICK_SIZE.LONG_STICK;
                Defender_1.SetFormationPosition(mFormationManager.Position_Names.Defender_1);
                Defender_1.SetObject(p_Control);
                Defender_1.GetObject().AddStick("Long_Stick");
            
                break;

            case mFormationManager.Position_Names.Defender_2:
                Defender_2 = n_Player;
                Defender_2.SetObject(p_Control);
                Defender_2.stick_size = mPlayer.STICK_SIZE.LONG_STICK;
                Defender_2.SetFormationPosition(mFormationManager.Position_Names.Defender_2);
                Defender_2.SetObject(p_Control);
                Defender_2.GetObject().AddStick("Long_Stick");
            
                break;

            case mFormationManager.Position_Names.Defender_3:
                Defender_3 = n_Player;
                Defender_3.SetObject(p_Control);
                        Defender_3.stick_size = mPlayer.STICK_SIZE.LONG_STICK;
                Defender_3.SetFormationPosition(mFormationManager.Position_Names.Defender_3);
                Defender_3.SetObject(p_Control);
                Defender_3.GetObject().AddStick("Long_Stick");
            
                break;

            case mFormationManager.Position_Names.Goalie:
                Goalie = n_Player;
                Goalie.SetObject(p_Control);
                        Goalie.stick_size = mPlayer.STICK_SIZE.LONG_STICK;
                Goalie.SetFormationPosition(mFormationManager.Position_Names.Goalie);
                Goalie.SetObject(p_Control);
                Goalie.GetObject().AddStick("Goalie_Stick");
            break;
        }

        // The list entry and the new brain use p_Control.GetPlayer(), the player the control
        // reports after the SetObject calls above, not the n_Player variable itself.
        player_List.Add(p_Control.GetPlayer());
        p_Control.GetPlayer().SetBrain(new mAIBrain(p_Control.GetPlayer()));
    }

    /// <summary>
    /// Applies a team look, with parameters in the same order as the SetTeamData RPC arguments sent
    /// by BuildPlayers. Each color array needs at least three entries read as r, g, b, and alpha
    /// becomes 1. The IDs go into both _Data and the private fields before the loop, so SetUniform
    /// dresses every listed player with the new pieces. The name, abbreviation and flag are stored
    /// only after the uniforms are applied.
    /// </summary>
    public void SetData(string _Name, string _Abrev, string _Flag_ID, int _Head_Pattern, int _Upper_Pattern, int _Lower_Pattern, int _Stick_Pattern, float[] primaryColor, float[] secondaryColor, float[] baseColor)
    {
        _Data._Primary_Uniform_Color = new Color(primaryColor[0], primaryColor[1], primaryColor[2]);
        _Data._Secondary_Uniform_Color = new Color(secondaryColor[0], secondaryColor[1], secondaryColor[2]);
        _Data._Base_Uniform_Color = new Color(baseColor[0], baseColor[1], baseColor[2]);

        _Data._Head_Uniform_ID = _Head_Pattern;
        _Data._Upper_Uniform_ID = _Upper_Pattern;
        _Data._Lower_Uniform_ID = _Lower_Pattern;
        _Data._Stick_Uniform_ID = _Stick_Pattern;

        _Upper_ID = _Upper_Pattern;
        _Lower_ID = _Lower_Pattern;
        _Head_ID = _Head_Pattern;
        _Stick_ID = _Stick_Pattern;


        for (int i = 0; i < player_List.Count; i++)
        {
            SetUniform(player_List[i]);
        }

        _Data._Abbrevation = _Abrev;
        // Sets the display name and the internal name to the same string.
        _Data._Display_Name = _Data._Name = _Name;
        _Data._Team_Flag_ID = _Flag_ID;
    }

	/// <summary>
	/// Visits the ten positions in a fixed order and builds a player only where the formation
	/// returns a non-zero position. Each built player is listed, given its slot and per-position
	/// data, registered with team stats, built at the formation transform, given a stick and then
	/// dressed. Calling this twice appends a second set of players to player_List and _Team_Stats.
	/// </summary>
	public void BuildPlayers(bool isNetWorkObject)
	{
        Vector3 _P = _AI.GetCurrentFormation().GetTransformPosition(mFormationManager.Position_Names.Defender_1,GetID());

		// Vector3.zero is read as "no such position"; for example, if the formation has no
		// Defender_1, the slot keeps its earlier value (null on a fresh team) and nothing is
		// listed.
		if(_P != Vector3.zero)
		{
            Defender_1 = new mPlayer(this);
            player_List.Add(Defender_1);
            Defender_1.stick_size = mPlayer.STICK_SIZE.LONG_STICK;
            Defender_1.SetFormationPosition(mFormationManager.Position_Names.Defender_1);
            if (_Data != null)
            {
                Defender_1._Data = _Data.Defender_1;
                // Fills the player's stats object from its own data before the stats are added to
                // the team totals.
                Defender_1._Data._Stats.SetData(Defender_1._Data);
                _Team_Stats.AddPlayer(Defender_1._Data._Stats);
            }
            // Build creates the scene object, so AddStick and SetUniform must come after it; both
            // reach the player through GetObject.
            Defender_1.Build(_P, _AI.GetCurrentFormation().GetTransformEulars(mFormationManager.Position_Names.Defender_1, GetID()), isNetWorkObject);
            Defender_1.GetObject().AddStick("Long_Stick");
            SetUniform(Defender_1);
		}
		
		_P = _AI.GetCurrentFormation().GetTransformPosition(mFormationManager.Position_Names.Defender_2,GetID());

        if(_P != Vector3.zero)
		{
            Defender_2 = new mPlayer(this);
            player_List.Add(Defender_2);
            Defender_2.stick_size = mPlayer.STICK_SIZE.LONG_STICK;
            Defender_2.SetFormationPosition(mFormationManager.Position_Names.Defender_2);
            if (_Data != null)
            {
                Defender_2._Data = _Data.Defender_2;
                Defender_2._Data._Stats.SetData(Defender_2._Data);
                _Team_Stats.AddPlayer(Defender_2._Data._Stats);
            }
            Defender_2.Build(_P, _AI.GetCurrentFormation().GetTransformEulars(mFormationManager.Position_Names.Defender_2, GetID()), isNetWorkObject);
            Defender_2.GetObject().AddStick("Long_Stick");
            SetUniform(Defender_2);
		}
		
		_P = _AI.GetCurrentFormation().GetTransformPosition(mFormationManager.Position_Names.Defender_3,GetID());

        if(_P != Vector3.zero)
		{
            Defender_3 = new mPlayer(this);
            player_List.Add(Defender_3);
            Defender_3.stick_size = mPlayer.STICK_SIZE.LONG_STICK;
            Defender_3.SetFormationPosition(mFormationManager.Position_Names.Defender_3);
            if (_Data != null)
            {
                Defender_3._Data = _Data.Defender_3;
                Defender_3._Data._Stats.SetData(Defender_3._Data);
                _Team_Stats.AddPlayer(Defender_3._Data._Stats);
            }
            Defender_3.Build(_P, _AI.GetCurrentFormation().GetTransformEulars(mFormationManager.Position_Names.Defender_3, GetID()), isNetWorkObject);
            Defender_3.GetObject().AddStick("Long_Stick");
            SetUniform(Defender_3);
		}
		
		_P = _AI.GetCurrentFormation().GetTransformPosition(mFormationManager.Position_Names.Midfielder_1,GetID());

        if(_P != Vector3.zero)
		{
            // Midfielders and attackers never set stick_size here and keep mPlayer's default,
            // while defenders are set to the long stick.
            Midfielder_1 = new mPlayer(this);
            player_List.Add(Midfielder_1);
            Midfielder_1.SetFormationPosition(mFormationManager.Position_Names.Midfielder_1);
            if (_Data != null)
            {
                // Midfielders read the Middie_* fields of the team data.
                Midfielder_1._Data = _Data.Middie_1;
                Midfielder_1._Data._Stats.SetData(Midfielder_1._Data);
                _Team_Stats.AddPlayer(Midfielder_1._Data._Stats);
            }
            Midfielder_1.Build(_P, _AI.GetCurrentFormation().GetTransformEulars(mFormationManager.Position_Names.Midfielder_1, GetID()), isNetWorkObject);
            Midfielder_1.GetObject().AddStick("Stick");
            SetUniform(Midfielder_1);
		}
		
		_P = _AI.GetCurrentFormation().GetTransformPosition(mFormationManager.Position_Names.Midfielder_2,GetID());

        if(_P != Vector3.zero)
		{
            Midfielder_2 = new mPlayer(this);
            player_List.Add(Midfielder_2);
            Midfielder_2.SetFormationPosition(mFormationManager.Position_Names.Midfielder_2);
            if (_Data != null)
            {
                Midfielder_2._Data = _Data.Middie_2;
                Midfielder_2._Data._Stats.SetData(Midfielder_2._Data);
                _Team_Stats.AddPlayer(Midfielder_2._Data._Stats);
            }
            Midfielder_2.Build(_P, _AI.GetCurrentFormation().GetTransformEulars(mFormationManager.Position_Names.Midfielder_2, GetID()), isNetWorkObject);
            Midfielder_2.GetObject().AddStick("Stick");
            SetUniform(Midfielder_2);
		}
		
		_P = _AI.GetCurrentFormation().GetTransformPosition(mFormationManager.Position_Names.Midfielder_3,GetID());

        if(_P != Vector3.zero)
		{
            Midfielder_3 = new mPlayer(this);
            player_List.Add(Midfielder_3);
            Midfielder_3.SetFormationPosition(mFormationManager.Position_Names.Midfielder_3);
            if (_Data != null)
            {
                Midfielder_3._Data = _Data.Middie_3;
                Midfielder_3._Data._Stats.SetData(Midfielder_3._Data);
                _Team_Stats.AddPlayer(Midfielder_3._Data._Stats);
            }
            Midfielder_3.Build(_P, _AI.GetCurrentFormation().GetTransformEulars(mFormationManager.Position_Names.Midfielder_3, GetID()), isNetWorkObject);
            Midfielder_3.GetObject().AddStick("Stick");
            SetUniform(Midfielder_3);
		}
		
		_P = _AI.GetCurrentFormation().GetTransformPosition(mFormationManager.Position_Names.Attacker_1,GetID());

        if(_P != Vector3.zero)
		{
            Attacker_1 = new mPlayer(this);
            player_List.Add(Attacker_1);
            Attacker_1.SetFormationPosition(mFormationManager.Position_Names.Attacker_1);
            if (_Data != null)
            {
                Attacker_1._Data = _Data.Attacker_1;
                Attacker_1._Data._Stats.SetData(Attacker_1._Data);
                _Team_Stats.AddPlayer(Attacker_1._Data._Stats);
            }
            Attacker_1.Build(_P, _AI.GetCurrentFormation().GetTransformEulars(mFormationManager.Position_Names.Attacker_1, GetID()), isNetWorkObject);
            Attacker_1.GetObject().AddStick("Stick");
            SetUniform(Attacker_1);
		}
		
		_P = _AI.GetCurrentFormation().GetTransformPosition(mFormationManager.Position_Names.Attacker_2,GetID());

        if(_P != Vector3.zero)
		{
            Attacker_2 = new mPlayer(this);
            player_List.Add(Attacker_2);
            Attacker_2.SetFormationPosition(mFormationManager.Position_Names.Attacker_2);
            if (_Data != null)
            {
                Attacker_2._Data = _Data.Attacker_2;
                Attacker_2._Data._Stats.SetData(Attacker_2._Data);
                _Team_Stats.AddPlayer(Attacker_2._Data._Stats);
            }
            Attacker_2.Build(_P, _AI.GetCurrentFormation().GetTransformEulars(mFormationManager.Position_Names.Attacker_2, GetID()), isNetWorkObject);
            Attacker_2.GetObject().AddStick("Stick");
            SetUniform(Attacker_2);
		}
		
		_P = _AI.GetCurrentFormation().GetTransformPosition(mFormationManager.Position_Names.Attacker_3,GetID());

        if(_P != Vector3.zero)
		{
            Attacker_3 = new mPlayer(this);
            player_List.Add(Attacker_3);
            Attacker_3.SetFormationPosition(mFormationManager.Position_Names.Attacker_3);
            if (_Data != null)
            {
                Attacker_3._Data = _Data.Attacker_3;
                Attacker_3._Data._Stats.SetData(Attacker_3._Data);
                _Team_Stats.AddPlayer(Attacker_3._Data._Stats);
            }
            Attacker_3.Build(_P, _AI.GetCurrentFormation().GetTransformEulars(mFormationManager.Position_Names.Attacker_3, GetID()), isNetWorkObject);
            Attacker_3.GetObject().AddStick("Stick");
            SetUniform(Attacker_3);
		}
		
		_P = _AI.GetCurrentFormation().GetTransformPosition(mFormationManager.Position_Names.Goalie,GetID());
        if(_P != Vector3.zero)
		{
            // Replaces the constructor's placeholder only when the formation has a goalie
            // position.
            Goalie = new mPlayer(this);
            player_List.Add(Goalie);
            Goalie.SetFormationPosition(mFormationManager.Position_Names.Goalie);
            if (_Data != null)
            {
                Goalie._Data = _Data.Goalie;
                Goalie._Data._Stats.SetData(Goalie._Data);
                _Team_Stats.AddPlayer(Goalie._Data._Stats);
            }
            Goalie.Build(_P, _AI.GetCurrentFormation().GetTransformEulars(mFormationManager.Position_Names.Goalie, GetID()), isNetWorkObject);
            Goalie.GetObject().AddStick("Goalie_Stick");
            SetUniform(Goalie);
            // The goalie alone is flagged on its object, switched to goalie movement and renamed
            // "GOALIE" in the scene.
            Goalie.GetObject().isGoalie = true;
            Goalie.GetObject().movement_Manager.SetToGoalie();
            Goalie.GetObject().transform.name = "GOALIE";
        }

        // Async RPC
        if (isNetWorkObject && player_List.Count > 0) {
            // Colors are flattened to r, g, b float arrays that match SetData's float[]
            // parameters, so alpha is not sent.
            float[] _P_C = new float[] { _Data._Primary_Uniform_Color.r
                                    , _Data._Primary_Uniform_Color.g
                                    , _Data._Primary_Uniform_Color.b
            };

            float[] _S_C = new float[] { _Data._Secondary_Uniform_Color.r
                                    , _Data._Secondary_Uniform_Color.g
                                    , _Data._Secondary_Uniform_Color.b
            };

            float[] _B_C = new float[] { _Data._Base_Uniform_Color.r
                                    , _Data._Base_Uniform_Color.g
                                    , _Data._Base_Uniform_Color.b
            };

            int _Head = _Data._Head_Uniform_ID;
            int _Upper = _Data._Upper_Uniform_ID;
            int _Lower = _Data._Lower_Uniform_ID;
            int _Stick = _Data._Stick_Uniform_ID;

            // Sent once for the whole team through the first built player's Photon view. With
            // PhotonTargets.OthersBuffered the call goes to the other clients and is buffered for
            // clients that join later.
            player_List[0].GetObject()._Photon_View.RPC("SetTeamData", PhotonTargets.OthersBuffered, new object[] { _Data._Display_Name, _Data._Abbrevation, _Data._Team_Flag_ID,_Head,_Upper,_Lower,_Stick,_P_C,_S_C,_B_C });
        }
    }

    /// <summary>
    /// Sets up one-to-one marking: defenders follow the enemy attackers with the same number,
    /// midfielders follow midfielders, and attackers follow defenders; the goalie gets no target.
    /// The own-side test repeats BuildPlayers' non-zero position check instead of testing the slot
    /// for null, so call it after BuildPlayers with the same formation. Each matched player must
    /// have a brain, since GetBrain is used with no check.
    /// </summary>
    public void SetDefaultAITargets(mTeam _Enemy_Team)
    {
        if (_AI.GetCurrentFormation().GetTransformPosition(mFormationManager.Position_Names.Defender_1, GetID()) != Vector3.zero && _Enemy_Team.Attacker_1 != null)
        {
            Defender_1.GetBrain().SetAITarget(_Enemy_Team.Attacker_1);
        }
        if (_AI.GetCurrentFormation().GetTransformPosition(mFormationManager.Position_Names.Defender_2, GetID()) != Vector3.zero && _Enemy_Team.Attacker_2 != null)
        {
            Defender_2.GetBrain().SetAITarget(_Enemy_Team.Attacker_2);
        }
        if (_AI.GetCurrentFormation().GetTransformPosition(mFormationManager.Position_Names.Defender_3, GetID()) != Vector3.zero && _Enemy_Team.Attacker_3 != null)
        {
            Defender_3.GetBrain().SetAITarget(_Enemy_Team.Attacker_3);
        }
        if (_AI.GetCurrentFormation().GetTransformPosition(mFormationManager.Position_Names.Midfielder_1, GetID()) != Vector3.zero && _Enemy_Team.Midfielder_1 != null)
        {
            Midfielder_1.GetBrain().SetAITarget(_Enemy_Team.Midfielder_1);
        }
        if (_AI.GetCurrentFormation().GetTransformPosition(mFormationManager.Position_Names.Midfielder_2, GetID()) != Vector3.zero && _Enemy_Team.Midfielder_2 != null)
        {
            Midfielder_2.GetBrain().SetAITarget(_Enemy_Team.Midfielder_2);
        }
        if (_AI.GetCurrentFormation().GetTransformPosition(mFormationManager.Position_Names.Midfielder_3, GetID()) != Vector3.zero && _Enemy_Team.Midfielder_3 != null)
        {
            Midfielder_3.GetBrain().SetAITarget(_Enemy_Team.Midfielder_3);
        }
        if (_AI.GetCurrentFormation().GetTransformPosition(mFormationManager.Position_Names.Attacker_1, GetID()) != Vector3.zero && _Enemy_Team.Defender_1 != null)
        {
            Attacker_1.GetBrain().SetAITarget(_Enemy_Team.Defender_1);
        }
        if (_AI.GetCurrentFormation().GetTransformPosition(mFormationManager.Position_Names.Attacker_2, GetID()) != Vector3.zero && _Enemy_Team.Defender_2 != null)
        {
            Attacker_2.GetBrain().SetAITarget(_Enemy_Team.Defender_2);
        }
        if (_AI.GetCurrentFormation().GetTransformPosition(mFormationManager.Position_Names.Attacker_3, GetID()) != Vector3.zero && _Enemy_Team.Defender_3 != null)
        {
            Attacker_3.GetBrain().SetAITarget(_Enemy_Team.Defender_3);
        }
    }
}
