/*
 * Fills one row of a player statistics table. SetData keeps the given mPlayerStatsData and copies
 * its position and name, then each counted stat, into the matching Text labels, turning the
 * numbers into strings.
 */
using UnityEngine;
using UnityEngine.UI;

public class mPlayerStatBlub : MonoBehaviour {

    public Text _Pos;
    public Text _Number;
    public Text _Player_Name;
    public Text _Goal;
    public Text _Assist;
    public Text _Pass;
    public Text _Shots;
    public Text _GB;
    public Text _TO;
    public Text _CT;
    public Text _FO;
    public Text _PEN;

    private mPlayerStatsData _Data;

    public Image _Background;

    public void SetData(mPlayerStatsData n_Data)
    {
        // Every label is written on each call, so calling SetData again with another record fully
        // overwrites the row.
        _Data = n_Data;
        _Pos.text = _Data._Pos;
        _Number.text = _Data.GetNumber().ToString();
        _Player_Name.text = _Data._Name;
        _Goal.text = _Data.GetGoals().ToString();
        _Pass.text = _Data.GetPasses().ToString(); ;
        _Assist.text = _Data.GetAssists().ToString(); ;
        _Shots.text = _Data.GetShots().ToString();
        _GB.text = _Data.GetGroundBalls().ToString();
        _TO.text = _Data.GetTurnOvers().ToString();
        _CT.text = _Data.GetCausedTurnOvers().ToString();
        _FO.text = _Data.GetFaceOffWins().ToString();
        _PEN.text = _Data.GetPenalties().ToString();
    }

}
