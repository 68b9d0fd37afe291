/*
 * Counts one player's match statistics and stores them in PlayerPrefs under keys built from a
 * caller-given prefix. SetData copies identity fields from the player data, and the Add methods
 * increment single counters during play. SaveData and LoadData use matching key suffixes, so both
 * must be called with the same prefix to round-trip.
 */
using UnityEngine;

public class mPlayerStatsData
{
    /*--------------------------------------------------------------------------
    This class is used to hold player statistics on each game session
    ----------------------------------------------------------------------------*/

    //---------------Vars---------------------------------
    public string _Pos = "A";
    public string _Name = "TEST NAME";
    /// <summary>
    /// Stays 99 until SetData, SetNumber or LoadData replaces it.
    /// </summary>
    private int _Number = 99;
    private int _Goals;
    private int _Assists;
    private int _Passes;
    private int _Shots;
    private int _GB;
    private int _TO;
    private int _CT;
    private int _FO;
    private int _PEN;
    private int _SOG;
    private int _Saves;
    /// <summary>
    /// Set through SetTeam but never read within this class.
    /// </summary>
    private mTeamStatsData _Team;

    //---------------Methods---------------------------------
    public mPlayerStatsData() { }
    //----------------setters---------------------
    public void SetData(mPlayerData _Data)
    {
        _Name = _Data._Display_Name;
        _Number = _Data._Jersey_Number;
        // Maps the nine field positions to a one-letter code and Goalie to "G". Sub matches no
        // branch, so _Pos keeps its previous value, which is "A" on a new object.
        if (_Data._Position == mFormationManager.Position_Names.Attacker_1
            || _Data._Position == mFormationManager.Position_Names.Attacker_2
            || _Data._Position == mFormationManager.Position_Names.Attacker_3) _Pos = "A";
        else if (_Data._Position == mFormationManager.Position_Names.Defender_1
            || _Data._Position == mFormationManager.Position_Names.Defender_2
            || _Data._Position == mFormationManager.Position_Names.Defender_3) _Pos = "D";
        else if (_Data._Position == mFormationManager.Position_Names.Midfielder_1
            || _Data._Position == mFormationManager.Position_Names.Midfielder_2
            || _Data._Position == mFormationManager.Position_Names.Midfielder_3) _Pos = "M";
        else if (_Data._Position == mFormationManager.Position_Names.Goalie) _Pos = "G";
    }

    public void SetTeam(mTeamStatsData _tm) { _Team = _tm; }

    public void SetNumber(int num) { _Number = num; }

    public int GetNumber() { return _Number; }

    public void AddGoals() { _Goals++; }

    public int GetGoals() { return _Goals; }

    public void AddAssist() { _Assists++; }

    public int GetAssists() { return _Assists; }

    /// <summary>
    /// Passes and penalties are set to a total, unlike the other counters, which are added one at a
    /// time.
    /// </summary>
    public void SetPasses(int passes) { _Passes = passes; }

    public int GetPasses() { return _Passes; }

    public void AddShots() { _Shots++; }

    public int GetShots() { return _Shots; }

    public void AddShotsOnGoal() { _SOG++; }

    public int GetShotsOnGoal() { return _SOG; }

    public void AddGroundBall() { _GB++; }

    public int GetGroundBalls() { return _GB; }

    public void AddTurnOvers() { _TO++; }

    public int GetTurnOvers() { return _TO; }

    public void AddCausedTurnovers() { _CT++; }

    public int GetCausedTurnOvers() { return _CT; }

    public void AddFaceOffs() { _FO++; }

    public int GetFaceOffWins() { return _FO; }

    public void SetPenalties(int pen) { _PEN = pen; }

    public int GetPenalties() { return _PEN; }

    public void AddSaves() { _Saves++; }

    public int GetSaves() { return _Saves; }

    public void SaveData(string _Address)
    {
        // For example, prefix "P1" writes keys such as "P1_GOALS" and "P1_SAVES". LoadData must
        // read these exact suffixes.
        PlayerPrefs.SetString(_Address + "_POSITION", _Pos);
        PlayerPrefs.SetString(_Address + "_NAME", _Name);
        PlayerPrefs.SetInt(_Address + "_NUMBER", _Number);
        PlayerPrefs.SetInt(_Address + "_GOALS", _Goals);
        PlayerPrefs.SetInt(_Address + "_ASSISTS", _Assists);
        PlayerPrefs.SetInt(_Address + "_PASSES", _Passes);
        PlayerPrefs.SetInt(_Address + "_SHOTS", _Shots);
        PlayerPrefs.SetInt(_Address + "_GROUND_BALLS", _GB);
        PlayerPrefs.SetInt(_Address + "_TURNOVERS", _TO);
        PlayerPrefs.SetInt(_Address + "_CAUSED_TURNOVERS", _CT);
        PlayerPrefs.SetInt(_Address + "_FACEOFF_WINS", _FO);
        PlayerPrefs.SetInt(_Address + "_PENALTIES", _PEN);
        PlayerPrefs.SetInt(_Address + "_SHOTS_ON_GOAL", _SOG);
        PlayerPrefs.SetInt(_Address + "_SAVES", _Saves);
    }

    public void LoadData(string _Address)
    {
        // A prefix with nothing saved yields "FAILED LOAD" for the text fields and 0 for every
        // number, including the jersey number.
        _Pos = PlayerPrefs.GetString(_Address + "_POSITION", "FAILED LOAD");
        _Name = PlayerPrefs.GetString(_Address + "_NAME", "FAILED LOAD");
        _Number = PlayerPrefs.GetInt(_Address + "_NUMBER", 0);
        _Goals = PlayerPrefs.GetInt(_Address + "_GOALS", 0);
        _Assists = PlayerPrefs.GetInt(_Address + "_ASSISTS", 0);
        _Passes = PlayerPrefs.GetInt(_Address + "_PASSES", 0);
        _Shots = PlayerPrefs.GetInt(_Address + "_SHOTS", 0);
        _GB = PlayerPrefs.GetInt(_Address + "_GROUND_BALLS", 0);
        _TO = PlayerPrefs.GetInt(_Address + "_TURNOVERS", 0);
        _CT = PlayerPrefs.GetInt(_Address + "_CAUSED_TURNOVERS", 0);
        _FO = PlayerPrefs.GetInt(_Address + "_FACEOFF_WINS", 0);
        _PEN = PlayerPrefs.GetInt(_Address + "_PENALTIES", 0);
        _SOG = PlayerPrefs.GetInt(_Address + "_SHOTS_ON_GOAL", 0);
        _Saves = PlayerPrefs.GetInt(_Address + "_SAVES", 0);
    }

    public void ResetData()
    {
        // Zeroes only the counters; position, name, number and team are kept, so the object can be
        // reused for a new match.
        _Goals = _Assists = _Passes = _Shots = _GB = _TO = _CT = _FO = _PEN = _SOG = _Saves = 0;
    }
}
