/*
 * Drives the in-app shop window. Open shows either the full-game offer or the coin packs,
 * depending on whether the game is bought, and each buy button passes a fixed product ID to
 * IAPManager. SetResponseMessage shows a processing popup. ClickProcessing dismisses it by
 * refreshing whichever other screens are open, and it closes the shop when a main menu exists.
 * Close hides every panel and brings back the main menu's shop button.
 */
using UnityEngine.Purchasing;
using UnityEngine.UI;
using UnityEngine;


public class mUIShop : MonoBehaviour
{
    public static mUIShop instance;

    public GameObject _Obj, _FG_Obj, _Consumables_Obj, _Processing_Popup;
    public Button _RestoreButton;

    public Text _Header, _Processing_Text, _Restore_Text;

    private void Awake()
    {
        instance = this;
        _Obj.SetActive(false);
        _Processing_Popup.SetActive(false);
    }

    public void Open()
    {
        _Obj.SetActive(true);
        // The main menu's shop button stays hidden while the shop is open; Close shows it again.
        MainMenuController.instance._Shop_Button.SetActive(false);
        RefreshPanel();

        if(mDataManager.instance.IsGameBought())
        {
            // If full pack has been bought. 
            OpenConsumables();
        }
        else
        {
           // If they have not bought. 
           OpenPurchaseGame();
        }


        
    }

    public void RefreshPanel()
    {
        // Once the game is owned, restore is disabled and labelled as done; otherwise it stays
        // enabled.
        if(mDataManager.instance.IsGameBought())
        {
            _RestoreButton.interactable = false;
            _Restore_Text.text = "ALREADY RESTORED";
        }
        else
        {
            _Restore_Text.text = "RESTORE";
            _RestoreButton.interactable = true;
        }
    }

    private void OpenPurchaseGame()
    {
        _FG_Obj.SetActive(true);
        _Consumables_Obj.SetActive(false);

        _Header.text = "Purchase Game";


    }

    private void OpenConsumables()
    {
        _Consumables_Obj.SetActive(true);
        _FG_Obj.SetActive(false);

        _Header.text = "Purchase Coins";
    }

    #region At Each Purchase IAP

    public void ClickBuyGame()
    {
        IAPManager.instance.BuyProductID("fullgame");
    }

    public void Click_Coin_1()
    {
        IAPManager.instance.BuyProductID("coinpack1");
    }
    public void Click_Coin_2()
    {
        IAPManager.instance.BuyProductID("coinpack2");
    }
    public void Click_Coin_3()
    {
        IAPManager.instance.BuyProductID("coinpack3");
    }
    public void Click_Coin_4()
    {
        IAPManager.instance.BuyProductID("coinpack4");
    }

    #endregion

    public void SetResponseMessage(string str)
    {
        _Processing_Popup.SetActive(true);
        _Processing_Text.text = str;
    }

    public void ClickProcessing()
    {
        // Restore state is refreshed first so that it reflects a purchase just reported.
        RefreshPanel();

        if (MainMenuController.instance != null)
        {
            // Only when a main menu exists are its coin and block refreshes called and the shop
            // closed.
            MainMenuController.instance.AddCoinsOverTime();
            MainMenuController.instance.RefreshBlock();
            instance.Close();
        }
        if (mUIRecruitmentManager.instance != null)
        {
            // Open screens are refreshed so that buttons depending on coins or the full-game
            // purchase show the new state.
            if(mUIRecruitmentManager.instance._Obj.activeSelf)
                mUIRecruitmentManager.instance.Refresh();
        }
        if(mUILogoManager.instance != null)
        {
            if (mUILogoManager.instance._Object.activeSelf)
            {
            }
                
        }
            
        if(mPlayerManagementUI.instance != null)
        {
            if(mPlayerManagementUI.instance._UI_Obj.activeSelf)
                mPlayerManagementUI.instance.RefreshTrainingCost();
        }
        
    }
    public void Close()
    {
        _Obj.SetActive(false);
        _Consumables_Obj.SetActive(false);
        _FG_Obj.SetActive(false);
        _Processing_Popup.SetActive(false);

        MainMenuController.instance._Shop_Button.SetActive(true);
    }
}
