/*
 * Shows one player entry in the player management list: a short formation code, the display name
 * and the average rating. Clicks go to the shared mPlayerManagementUI instance, and the entry
 * passes itself along. The isActive flag decides whether the click is reported through
 * ClickActivePlayer or ClickInactivePlayer, so whoever fills the list must set it for each entry.
 */
using UnityEngine;
using UnityEngine.UI;

public class mPlayerSwapBurb : MonoBehaviour {

    public Text LBL_Formation_Position;
    public Text LBL_Player_Name;
    public Text LBL_Rating;

    private mPlayerData _Data;

    public int _Index;
    public bool isActive;

    public void SetData(mPlayerData n_Data)
    {
        _Data = n_Data;

        // Starts empty, so a position that is not listed in the switch leaves the label blank.
        string Formation_Position_Display_ID = string.Empty;
        // Maps each of the ten named formation slots to a short code. Attackers, midfielders and
        // defenders get A, M or D plus the slot number, e.g. Midfielder_2 gives "M2", and the
        // goalie gets a plain "G".
        switch (_Data._Position)
        {
            case mFormationManager.Position_Names.Attacker_1:
                Formation_Position_Display_ID = "A1";
                break;
            case mFormationManager.Position_Names.Attacker_2:
                Formation_Position_Display_ID = "A2";
                break;
            case mFormationManager.Position_Names.Attacker_3:
                Formation_Position_Display_ID = "A3";
                break;

            case mFormationManager.Position_Names.Midfielder_1:
                Formation_Position_Display_ID = "M1";
                break;
            case mFormationManager.Position_Names.Midfielder_2:
                Formation_Position_Display_ID = "M2";
                break;
            case mFormationManager.Position_Names.Midfielder_3:
                Formation_Position_Display_ID = "M3";
                break;

            case mFormationManager.Position_Names.Defender_1:
                Formation_Position_Display_ID = "D1";
                break;
            case mFormationManager.Position_Names.Defender_2:
                Formation_Position_Display_ID = "D2";
                break;
            case mFormationManager.Position_Names.Defender_3:
                Formation_Position_Display_ID = "D3";
                break;

            case mFormationManager.Position_Names.Goalie:
                Formation_Position_Display_ID = "G";
                break;
        }


        LBL_Formation_Position.text = Formation_Position_Display_ID;
        LBL_Player_Name.text = _Data._Display_Name;
        LBL_Rating.text = _Data._AVG_Rating.ToString();
    }

    public void OnClickPlayerButton()
    {
        // isActive is never changed here; its value when the entry was set up picks the handler.
        if (isActive)
        {
            mPlayerManagementUI.instance.ClickActivePlayer(this);
        }
        else
        {
            mPlayerManagementUI.instance.ClickInactivePlayer(this);
        }
    }

}
