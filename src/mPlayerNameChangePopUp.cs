/*
 * Lets the user edit a player's display name and jersey number in a popup. Either opener copies
 * the player's current values into the two input fields and shows the panel. CloseUI writes the
 * fields back, saves team data and refreshes the selected side panel and its linked entry.
 */
using UnityEngine;
using UnityEngine.UI;

public class mPlayerNameChangePopUp : MonoBehaviour
{
    public static mPlayerNameChangePopUp instance;
    public GameObject _Obj;
    public InputField _Input;
    public InputField _Input_Number;
    public Text _Name;
    public mPlayerData _Data;
    private void Awake()
    {
        instance = this;
        _Obj.SetActive(false);
    }
    public void OpenUIFromTraining()
    {
        _Obj.SetActive(true);
        // Unlike OpenUI, the player here comes from whichever side panel mPlayerManagementUI has
        // selected.
        _Data = mPlayerManagementUI.instance._Side_Panel_Selected.GetData();
        _Input.text = _Data._Display_Name;
        _Input_Number.text = _Data._Jersey_Number.ToString();
    }
    public void OpenUI(mPlayerData n_Data)
    {
        _Data = n_Data;
        _Input.text = _Data._Display_Name;
        _Input_Number.text = _Data._Jersey_Number.ToString();
        _Obj.SetActive(true);
    }
    public void CloseUI()
    {
        _Data._Display_Name = _Input.text;
        _Obj.SetActive(false);
        // An empty name field falls back to _Name, so clearing the field restores the player's
        // base name.
        if (_Input.text == string.Empty)
        {
            _Data._Display_Name = _Data._Name;
        }
        // An empty number field keeps the old number; text that int.Parse cannot read throws here,
        // before the save below runs.
        if(_Input_Number.text != string.Empty)
        {
            _Data._Jersey_Number = int.Parse(_Input_Number.text);
        }
        // The panel is refreshed with the edited data, then the team is saved, then the linked
        // reference is refreshed with the flag set to true.
        mPlayerManagementUI.instance._Side_Panel_Selected.SetData(_Data,false);
        mDataManager.instance.SaveTeamData();
        mPlayerManagementUI.instance._Side_Panel_Selected._LAST_REF.SetData(_Data,true);
    }
}
