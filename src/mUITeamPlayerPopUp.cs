/*
 * Shows a player's info card. OpenUI stores the player, fills the card and rewires the main menu's
 * control button so that pressing it closes this popup and then opens player management.
 * ClickEditName hands the same player to the name popup.
 */
using UnityEngine;
using UnityEngine.UI;
public class mUITeamPlayerPopUp : MonoBehaviour
{
    public static mUITeamPlayerPopUp instance;
    public GameObject _Obj;
    public mCardUI _Info_Card;
    mPlayerData _Data;
    public void OpenUI(mPlayerData n_Data)
    {
        // instance is set here rather than in Awake, so it stays null until the first OpenUI call.
        instance = this;
        _Data = n_Data;
        _Obj.SetActive(true);
        RefreshCardData();
        // Clearing first stops listeners left by earlier screens from also firing; the two added
        // listeners run in the order added.
        MainMenuController.instance._Control_Button.onClick.RemoveAllListeners();
        MainMenuController.instance._Control_Button.onClick.AddListener(CloseUI);
        MainMenuController.instance._Control_Button.onClick.AddListener(mPlayerManagementUI.instance.OpenUI);
    }
    public void RefreshCardData()
    {
        _Info_Card.PopulateCard(_Data);
    }
    public void CloseUI()
    {
        _Obj.SetActive(false);
    }
    public void ClickEditName()
    {
        mPlayerNameChangePopUp.instance.OpenUI(_Data);
    }
    public void ClickUpgradeSPD()
    {
        
    }
    public void ClickUpgradeEND()
    {
        
    }
    public void ClickUpgradeSTR()
    {
        
    }
    public void ClickUpgradeCHK()
    {
        
    }
    public void ClickUpgradeRCT()
    {
        
    }
    public void ClickUpgradeSHP()
    {
        
    }
    public void ClickUpgradeSHA()
    {
        
    }
    public void ClickUpgradePAS()
    {

    }
    public void ClickUpgradeSTP()
    {
        
    }
    public void ClickUpgradeHND()
    {
        
    }
}
