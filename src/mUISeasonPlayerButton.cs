/*
 * Fills a season roster row with a short formation code, the player's display name and the stored
 * average rating.
 */
using UnityEngine;
using UnityEngine.UI;

public class mUISeasonPlayerButton : MonoBehaviour
{
    public Text LBL_Formation_Position, LBL_Player_Name, LBL_Rating;

    private mPlayerData _Data;

    public void SetData(mPlayerData n_Data)
    {
        _Data = n_Data;

        // Setting the position. 
        string _Pos = string.Empty;
        // Each position maps to its group letter plus its slot number, so Midfielder_2 gives M2
        // and Goalie gives G; a value not listed leaves the label empty.
        switch(_Data._Position)
        {
            case mFormationManager.Position_Names.Attacker_1:
                _Pos = "A1";
                break;
            case mFormationManager.Position_Names.Attacker_2:
                _Pos = "A2";
                break;
            case mFormationManager.Position_Names.Attacker_3:
                _Pos = "A3";
                break;

            case mFormationManager.Position_Names.Midfielder_1:
                _Pos = "M1";
                break;
            case mFormationManager.Position_Names.Midfielder_2:
                _Pos = "M2";
                break;
            case mFormationManager.Position_Names.Midfielder_3:
                _Pos = "M3";
                break;

            case mFormationManager.Position_Names.Defender_1:
                _Pos = "D1";
                break;
            case mFormationManager.Position_Names.Defender_2:
                _Pos = "D2";
                break;
            case mFormationManager.Position_Names.Defender_3:
                _Pos = "D3";
                break;

            case mFormationManager.Position_Names.Goalie:
                _Pos = "G";
                break;
        }

        LBL_Formation_Position.text = _Pos;
        LBL_Player_Name.text = _Data._Display_Name;
        // The rating comes from the stored _AVG_Rating field; it is not recomputed from the stats
        // as the player card does.
        LBL_Rating.text = _Data._AVG_Rating.ToString();
    }
}
