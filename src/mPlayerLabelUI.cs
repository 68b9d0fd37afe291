/*
 * Shows one player as a row of position tag, name and rating, filled from an mPlayerData by
 * SetData. When tapped during the draft stage of team creation, it reports its slot number to the
 * draft UI.
 */
using UnityEngine;
using UnityEngine.UI;

public class mPlayerLabelUI : MonoBehaviour {

    public Text _Position;
    public Text _Player_Name;
    public Text _Rating;

    /// <summary>
    /// Slot number passed to the draft UI when this label is clicked.
    /// </summary>
    public int placement_ID;

    [HideInInspector]
    public mPlayerData _Data;

    public void SetPosition(string str)
    {
        _Position.text = str;
    }

    public void SetPlayerName(string str)
    {
        _Player_Name.text = str;
    }

    public void SetRating(string str)
    {
        _Rating.text = str;
    }

    /// <summary>
    /// Sets the name and position but not the rating, which still needs SetRating.
    /// </summary>
    public void SetData(mPlayerData t_Data)
    {
        _Data = t_Data;
        SetPlayerName(_Data._Display_Name);
        // Nine position values collapse into three tags, for example Attacker_2 shows "ATK". Any
        // value not listed leaves the previous position text unchanged.
        switch (_Data._Position)
        {
            case mFormationManager.Position_Names.Midfielder_1:
                SetPosition("MID");
                break;
            case mFormationManager.Position_Names.Midfielder_2:
                SetPosition("MID");
                break;
            case mFormationManager.Position_Names.Midfielder_3:
                SetPosition("MID");
                break;
            case mFormationManager.Position_Names.Attacker_1:
                SetPosition("ATK");
                break;
            case mFormationManager.Position_Names.Attacker_2:
                SetPosition("ATK");
                break;
            case mFormationManager.Position_Names.Attacker_3:
                SetPosition("ATK");
                break;
            case mFormationManager.Position_Names.Defender_1:
                SetPosition("DEF");
                break;
            case mFormationManager.Position_Names.Defender_2:
                SetPosition("DEF");
                break;
            case mFormationManager.Position_Names.Defender_3:
                SetPosition("DEF");
                break;
            case mFormationManager.Position_Names.Goalie:
                SetPosition("GOL");
                break;
            default:
                break;
        }
    }

    public void CLICK_LABEL()
    {
        // Clicks in any creation state other than Draft_Players are ignored.
        if(FreshLaunchController.instance.GetState() == FreshLaunchController._TEAM_CREATION_STATE.Draft_Players)
        {
            mCreateTeamDraftUI.instance.ClickDraftSlot(placement_ID);
        }
    }
}
