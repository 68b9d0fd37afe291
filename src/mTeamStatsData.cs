/*
 * Accumulates one team's match totals and keeps its list of per-player stat records. Each Add
 * method increments a team counter and forwards the same event to the acting player's stats
 * through mPlayerControl.GetPlayer()._Data._Stats. Passes and penalties are overwritten through
 * setters rather than counted. LoadData and SaveData store only the player records, the team names
 * and the local flag in PlayerPrefs; the team counters are not stored. SaveData takes its address
 * from mDataManager rather than from a parameter.
 */
using UnityEngine;

public class mTeamStatsData
{
    /// <summary>
    /// Saved as 1 or 0 under the "_Is_Local" suffix; LoadData treats any nonzero value as local.
    /// </summary>
    public bool isLocal;


    private int _Goals_Q1;
    private int _Goals_Q2;
    private int _Goals_Q3;
    private int _Goals_Q4;

    private int _Scores;
    private int _Penalties;

    private int _FaceOffs;
    private int _Shots;
    private int _Shots_On_Goal;
    private int _Turnovers;
    private int _GroundBalls;
    private int _Saves;
    private int _Passes;

    #region FACE OFFS
    /// <summary>
    /// Outside declaration, these are only cleared by ResetData here.
    /// </summary>
    public int _Face_Offs_Won;
    public int _Face_Offs_Lost;
    #endregion

    public string _Team_Name = "NONE";
    private System.Collections.Generic.List<mPlayerStatsData> _Player_Data_List = new System.Collections.Generic.List<mPlayerStatsData>();

    /// <summary>
    /// Default Constructor
    /// </summary>
    public mTeamStatsData()
    {

    }

    /// <summary>
    /// A record is added at most once, but SetTeam runs on every call, so re-adding a record still
    /// links it to this team.
    /// </summary>
    public void AddPlayer(mPlayerStatsData _Data)
    {
        if (!_Player_Data_List.Contains(_Data))
        {
            _Player_Data_List.Add(_Data);
        }
        _Data.SetTeam(this);
    }

    public void SetPasses(int n_Passes)
    {
        _Passes = n_Passes;
    }

    public int GetPasses()
    {
        return _Passes;
    }

    /// <summary>
    /// Get the list of player data stats associated with this team
    /// </summary>
    /// <returns></returns>
    public System.Collections.Generic.List<mPlayerStatsData> GetData()
    {
        return _Player_Data_List;
    }

    /// <summary>
    /// Scoring support
    /// </summary>
    #region SCORE

    public void AddScores(mPlayerControl _Shooter, mPlayerControl _Assist)
    {
        #region ADD QUARTER GOALS
        // The goal goes into the bucket for the current mMatchUI quarter. A quarter outside 1–4,
        // such as 5, still raises _Scores but no quarter bucket.
        if (mMatchUI.instance.QUARTER == 1)
        {
            _Goals_Q1++;
        }
        else if (mMatchUI.instance.QUARTER == 2)
        {
            _Goals_Q2++;
        }
        else if (mMatchUI.instance.QUARTER == 3)
        {
            _Goals_Q3++;
        }
        else if (mMatchUI.instance.QUARTER == 4)
        {
            _Goals_Q4++;
        }
        #endregion

        _Scores++;

        // The shooter must be non-null; the assist is optional and only credited when given.
        _Shooter.GetPlayer()._Data._Stats.AddGoals();
        if (_Assist != null)
        {
            _Assist.GetPlayer()._Data._Stats.AddAssist();
        }

    }

    public int GetScores()
    {
        return _Scores;
    }

    #endregion

    #region FACE_OFFS

    public void AddFaceOffs(mPlayerControl _Face_Offer)
    {
        _FaceOffs++;

        _Face_Offer.GetPlayer()._Data._Stats.AddFaceOffs();

    }

    public int GetFaceoffs()
    {
        return _FaceOffs;
    }
    #endregion

    #region SHOTS
    public void AddShots(mPlayerControl _Shooter)
    {
        _Shots++;

        _Shooter.GetPlayer()._Data._Stats.AddShots();
    }

    public int GetShots()
    {
        return _Shots;
    }

    /// <summary>
    /// The player passed in is credited with a shot on goal, so the caller supplies the goalie who
    /// faced it.
    /// </summary>
    public void AddShotsOnGoal(mPlayerControl _Goalie)
    {
        _Shots_On_Goal++;
        _Goalie.GetPlayer()._Data._Stats.AddShotsOnGoal();
    }

    public int GetShotsOnGoal()
    {
        return _Shots_On_Goal;
    }
    #endregion

    #region TURNOVERS
    public void AddTurnovers(mPlayerControl _Dropper)
    {
        _Turnovers++;
        _Dropper.GetPlayer()._Data._Stats.AddTurnOvers();
    }

    public int GetTurnovers()
    {
        return _Turnovers;
    }
    #endregion

    #region GROUNDBALLS
    public void AddGroundBalls(mPlayerControl _GroundBaller)
    {
        _GroundBalls++;
        _GroundBaller.GetPlayer()._Data._Stats.AddGroundBall();
    }

    public int GetGroundBalls()
    {
        return _GroundBalls;
    }
    #endregion

    #region SAVES
    public void AddSaves(mPlayerControl _Goalie)
    {
        _Saves++;
        _Goalie.GetPlayer()._Data._Stats.AddSaves();
    }

    public int GetSaves()
    {
        return _Saves;
    }

    #endregion

    #region PENALTIES
    public void SetPenalties(int penalties)
    {
        _Penalties = penalties;
    }

    public int GetPenallties()
    {
        return _Penalties;
    }

    #endregion

    #region DATA

    public void LoadData(string _Address)
    {
        // When no count is stored, nine records are loaded. Records are read from the address plus
        // "_0", "_1" and so on, and appended without clearing, so a second call adds a second set.
        int _COUNT = PlayerPrefs.GetInt(_Address + "_COUNT", 9);

        _Team_Name = PlayerPrefs.GetString(_Address + "_TEAM_NAME", "NONE");

        if(PlayerPrefs.GetInt(_Address + "_Is_Local",0) == 0)
        {
            isLocal = false;
        }
        else
        {
            isLocal = true;
        }

        for (int i = 0; i < _COUNT; ++i)
        {
            mPlayerStatsData _New = new mPlayerStatsData();
            _New.LoadData(_Address + "_" + i);

            _Player_Data_List.Add(_New);

        }
    }
    public void SaveData()
    {
        // The same address is used for every field written below.
        string _Team_Address = mDataManager.instance.GetStatsDataForCurrentGame();

        PlayerPrefs.SetInt(_Team_Address + "_COUNT", _Player_Data_List.Count);

        // The names come from the active interface's local and visitor teams, not from _Team_Name.
        // Each name is written only when that team's data is not null.
        if(GameController.instance.active_Interface.GetLocalTeam().GetData() != null)
        {
            PlayerPrefs.SetString(_Team_Address + "_TEAM_NAME", GameController.instance.active_Interface.GetLocalTeam().GetData()._Name);
        }

        if (GameController.instance.active_Interface.GetVisitorTeam().GetData() != null)
        {
            PlayerPrefs.SetString(_Team_Address + "_OTHER_TEAM_NAME", GameController.instance.active_Interface.GetVisitorTeam().GetData()._Name);
        }

        if(isLocal)
        {
            PlayerPrefs.SetInt(_Team_Address + "_Is_Local", 1);
        }
        else
        {
            PlayerPrefs.SetInt(_Team_Address + "_Is_Local", 0);
        }

        // Indexes match LoadData, so record i is saved under the address plus "_" plus i.
        for (int i = 0; i < _Player_Data_List.Count; ++i)
        {
            _Player_Data_List[i].SaveData(_Team_Address + "_" + i);
        }

    }

    /// <summary>
    /// Zeroes each player record and every counter, but keeps the list entries, _Team_Name and
    /// isLocal.
    /// </summary>
    public void ResetData()
    {
        for (int i = 0; i < _Player_Data_List.Count; ++i)
        {
            _Player_Data_List[i].ResetData();
        }

        _Goals_Q1 = _Goals_Q2 = _Goals_Q3 = _Goals_Q4 = _Scores = _Penalties = 0;
        _Face_Offs_Won = _Face_Offs_Lost = _Penalties = _FaceOffs = _Shots = _Shots_On_Goal = _Turnovers = _GroundBalls = _Saves = _Passes =0;
    }
    #endregion
}
