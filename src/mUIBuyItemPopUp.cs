/*
 * A single purchase pop-up shared by gear sets and logo icons. OpenUIJersey or OpenIcons fills it
 * and records the kind of item, its cost and either the set index or the icon and its tile.
 * ClickBuy reads that stored state, so one of the open methods must run first. A purchase needs
 * the game to be bought and enough coins: it deducts the cost, unlocks the set or icon, refreshes
 * the uniform screen or the icon tile, updates the main menu coin label and closes. With too few
 * coins nothing happens and the pop-up stays open.
 */
using UnityEngine;

using UnityEngine.UI;

/// <summary>
/// Description: Holds data for objects that are being purchased any sort of Cosmetics or Gear.
/// </summary>
public class mUIBuyItemPopUp : MonoBehaviour
{

    /// <summary>
    /// Kinds of purchase. ClickBuy has unlock steps for UPPER, LOWER, HELM, STICK and ICON.
    /// </summary>
    public enum _BUY_TYPE
    {
        COLOR,
        UPPER,
        LOWER,
        HELM,
        STICK,
        PLAYER,
        ICON
    }

    private mIconData _Data;
    private mTeamsButton _Active_Button;
    _BUY_TYPE _type;

    public GameObject _Obj;
    public GameObject _Icon_Obj;
    public GameObject _Sets_Obj;
    /// <summary>
    /// Assigned in Awake so that other scripts reach the pop-up through the static field. If
    /// several instances exist, the last one to wake is kept.
    /// </summary>
    public static mUIBuyItemPopUp instance;
    public Text _Discription_Field;
    public Text ICONS_Buy_Button_Cost;
    public Image _Image;

    public Text JERSEYS_BUY_BUTTON_ICON;

    [HideInInspector]
    public int _Active_Object_Cost;

   
    /// <summary>
    /// Index into the set list for the opened gear type. ClickBuy uses the same index to pick the
    /// set to unlock.
    /// </summary>
    int _Jersey_Set_Index;

    private void Awake()
    {
        instance = this;
        // Everything starts hidden; each open method turns on only the parts it needs.
        _Obj.SetActive(false);
        _Image.gameObject.SetActive(false);
        _Sets_Obj.SetActive(false);
        _Discription_Field.gameObject.SetActive(false);
    }

    public void OpenUIJersey(int _Texture_ID, _BUY_TYPE n_TYPE)
    {
        _Obj.SetActive(true);
        _Discription_Field.gameObject.SetActive(true);

        _Sets_Obj.SetActive(true);
        _Icon_Obj.gameObject.SetActive(false);

        _Jersey_Set_Index = _Texture_ID;

        string Text = string.Empty;
        // Adds a prefix word for each gear type; any other type leaves the prefix empty.
        if(n_TYPE == _BUY_TYPE.UPPER)
        {
            Text += "Shirt ";
        }
        else if (n_TYPE == _BUY_TYPE.LOWER)
        {
            Text += "Shorts ";
        }
        else if (n_TYPE == _BUY_TYPE.STICK)
        {
            Text += "Stick ";
        }
        else if (n_TYPE == _BUY_TYPE.HELM)
        {
            Text += "Helmet ";
        }

        // Picks the set list. LOWER, HELM and STICK have their own lists, and every other type,
        // UPPER included, falls back to the upper sets. For example, STICK with index 2 names and
        // prices _Stick_Sets[2], so the index must be within that list.
        System.Collections.Generic.List<mCustomizeSetData> _Sets = n_TYPE == _BUY_TYPE.LOWER ? mCustomizeDataManager.instance._Lower_Sets : n_TYPE == _BUY_TYPE.HELM ? mCustomizeDataManager.instance._Helmet_Sets : n_TYPE == _BUY_TYPE.STICK ? mCustomizeDataManager.instance._Stick_Sets : mCustomizeDataManager.instance._Upper_Sets;
        Text += _Sets[_Jersey_Set_Index]._Name + "\n";

        _Discription_Field.text = Text;

        _Active_Object_Cost = _Sets[_Texture_ID]._Cost;

        JERSEYS_BUY_BUTTON_ICON.text = _Active_Object_Cost.ToString();
        _type = n_TYPE;
    }

    public void OpenIcons(mIconData n_Data, mTeamsButton n_Active_Button)
    {
      // _Image is turned on only for icons; ClickClose turns it off again.
      _Image.gameObject.SetActive(true);

        _Icon_Obj.gameObject.SetActive(true);
        _Sets_Obj.gameObject.SetActive(false);
        _Data = n_Data;
        _Obj.SetActive(true);

        _type = _BUY_TYPE.ICON;

        _Image.sprite = _Data._Image;

        _Active_Button = n_Active_Button;

        _Active_Object_Cost = n_Data._Cost;

        ICONS_Buy_Button_Cost.text = _Active_Object_Cost.ToString();
        


    }

    public void OpenGearSets(int[] _Data)
    {
        

    }

  

    /// <summary>
    /// Hides the pop-up, image and description. _Icon_Obj and _Sets_Obj keep their state until the
    /// next open method sets them.
    /// </summary>
    public void ClickClose()
    {
        _Obj.SetActive(false);
        _Image.gameObject.SetActive(false);
        _Discription_Field.gameObject.SetActive(false);
    }

    public void ClickBuy()
    {
        if(mDataManager.instance.IsGameBought())
        {
            // An equal balance is enough: 500 coins buy a 500-cost item and leave 0.
            if (mDataManager.instance.GetCoins() >= _Active_Object_Cost)
            {
                // Coins are deducted before the unlock below, which uses the kind and index stored
                // when the pop-up was opened.
                mDataManager.instance.SetCoins(mDataManager.instance.GetCoins() - _Active_Object_Cost);

                //CUSTOMIZATIONS UNLOCK IF FOUND
                if (_type == _BUY_TYPE.UPPER)
                {
                    mCustomizeDataManager.instance._Upper_Sets[_Jersey_Set_Index].SetUnlocked(true);
                    mUIUniformManager.instance.RefreshAfterBuy();
                }
                else if (_type == _BUY_TYPE.LOWER)
                {
                    mCustomizeDataManager.instance._Lower_Sets[_Jersey_Set_Index].SetUnlocked(true);
                    mUIUniformManager.instance.RefreshAfterBuy();
                }
                else if (_type == _BUY_TYPE.HELM)
                {
                    mCustomizeDataManager.instance._Helmet_Sets[_Jersey_Set_Index].SetUnlocked(true);
                    mUIUniformManager.instance.RefreshAfterBuy();

                }
                else if (_type == _BUY_TYPE.STICK)
                {
                    mCustomizeDataManager.instance._Stick_Sets[_Jersey_Set_Index].SetUnlocked(true);
                    mUIUniformManager.instance.RefreshAfterBuy();
                }
                else if (_type == _BUY_TYPE.COLOR)
                {

                }
                else if (_type == _BUY_TYPE.PLAYER)
                {

                }
                else if (_type == _BUY_TYPE.ICON)
                {
                    // Unlocks the icon in the saved data and updates the tile passed to OpenIcons,
                    // so it shows as unlocked straight away.
                    mDataManager.instance.SetIconUnLocked(_Data._ID, true);
                    _Active_Button._Lock.gameObject.SetActive(false);
                    _Active_Button._Flag_SPR.color = new Color(1f, 1f, 1f, 1f);
                }

                // Refreshes the main menu coin label from the new total before closing.
                MainMenuController.instance._Coin_Field.text = mDataManager.instance.GetCoins().ToString();
                ClickClose();
            }
            else
            {
               
            }
        }
        else
        {
            mUIShop.instance.Open();
        }

    }
}
