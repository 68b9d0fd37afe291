/*
 * Renames a team. OpenUI loads the team's display name into the input and remembers the edit
 * button. CloseUI passes the upper-cased text to that button, saves through the AI-team or
 * player-team path and flushes PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.UI;

public class mUIChangeTeamNamePopup : MonoBehaviour
{
    public static mUIChangeTeamNamePopup instance;
    public GameObject _Obj;
    public InputField _Input;
    public Text _Name;
    public mTeamData _Data;
    mUITeamsEditInfoButton _Button;

    private void Awake()
    {
        instance = this;
        _Obj.SetActive(false);
    }
    public void OpenUI(mTeamData n_Data, mUITeamsEditInfoButton n_Button)
    {
        _Data = n_Data;
        _Input.text = _Data._Display_Name;
        _Obj.SetActive(true);
        _Button = n_Button;
    }
    public void CloseUI()
    {
        // _Button is set only by OpenUI, so CloseUI must follow an OpenUI call.
        _Button.UpdateInformation(_Input.text.ToUpper());
        _Obj.SetActive(false);
        if (!_Data.isPlayerTeam)
        {
            mDataManager.instance.SaveAITeamData(_Data);
        }
        else
        {
            mDataManager.instance.SaveTeamData();
            MainMenuController.instance._Team_Name.text = GameController.instance._Team_Data._Display_Name;
        }
        PlayerPrefs.Save();
    }
}
