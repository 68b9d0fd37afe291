/*
 * Runs a two-step cloud sync dialog. OpenSaveMenu or OpenLoadMenu sets the isSave mode and shows
 * the menu, and ClickSyncSaveLoadButton then shows a confirmation worded for that mode.
 * ClickConfirmSync hides both panels and either starts a cloud save or runs the load-at-start
 * flow. Cancelling the confirmation returns to the menu with the mode kept.
 */
using UnityEngine;
using UnityEngine.UI;

public class mUISyncManager : MonoBehaviour
{
    public GameObject _PlayerSyncMenuObject;
    public GameObject _PlayerSynchConfirm;
    public Text _Synch_Popup_Text;
    public Text _PlayerSyncConfirmHeader, _Button_Text;
    /// <summary>
    /// Defaults to false, so a confirm before either Open call takes the load path.
    /// </summary>
    bool isSave = false;
    public GameObject _Load_Game_Obj;
    public Button Button_Icon;
    /// <summary>
    /// Also hides _Load_Game_Obj, which neither cancel handler touches.
    /// </summary>
    public void Close()
    {
        _PlayerSyncMenuObject.SetActive(false);
        _PlayerSynchConfirm.SetActive(false);
        _Load_Game_Obj.SetActive(false);
    }
    public void OpenSaveMenu()
    {
        _Button_Text.text = "Save Data";
        _PlayerSyncMenuObject.SetActive(true);
        _PlayerSynchConfirm.SetActive(false);
        isSave = true;
    }
    public void OpenLoadMenu()
    {
        _Button_Text.text = "Load Data";
        _PlayerSyncMenuObject.SetActive(true);
        _PlayerSynchConfirm.SetActive(false);
        isSave = false;
    }
    /// <summary>
    /// Sets only the popup message label; it does not change the save/load mode.
    /// </summary>
    public void SetMenuText(string _Info)
    {
        _Synch_Popup_Text.text = _Info;
    }
    public void ClickSyncSaveLoadButton()
    {
        _PlayerSynchConfirm.SetActive(true);
        if(isSave)
        {
            _PlayerSyncConfirmHeader.text = "Are you sure? \n Any old save will be overwritten.";
            _Button_Text.text = "Save Data";
        }
        else
        {
            _PlayerSyncConfirmHeader.text = "Load cloud data?";
            _Button_Text.text = "Load Data";
        }
    }
    public void ClickConfirmSync()
    {
        _PlayerSyncMenuObject.SetActive(false);
        _PlayerSynchConfirm.SetActive(false);
        if (isSave)
        {
            mPGSManager.instance.CloudSaveGame();
        }
        else
        {
            FreshLaunchController.instance.ClickLoadAtStart();
        }
    }
    public void ClickCancleSync()
    {
        _PlayerSyncMenuObject.SetActive(true);
        _PlayerSynchConfirm.SetActive(false);
    }
    public void ClickCanclePlayerSyncMenu()
    {
        _PlayerSyncMenuObject.SetActive(false);
        _PlayerSynchConfirm.SetActive(false);
    }
}
