/*
 * Runs a player management screen. OpenUI fills the ten formation bulbs and a scrollable list of
 * substitute bulbs from GameController's team data, draws connector lines between positions and
 * selects a default player. Selecting a bulb with ClickPlayerButton copies its data into the side
 * panel and resets the six training buttons, whose state depends on whether the game is bought,
 * the player's training count and whether mTrainingManager already has a session running.
 * Training, rushing, cancelling and selling move coins through mDataManager, while selling and
 * swapping change the team data and save it. Substitute bulbs live in _Roster_List, and
 * ClearRoster destroys them before the list is built again.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class mPlayerManagementUI : MonoBehaviour
{
    /// <summary>
    /// Singleton reference set in Awake; the last instance to wake wins.
    /// </summary>
    public static mPlayerManagementUI instance;
    public GameObject _Canvas;
    public GameObject _World_Obj;
    public GameObject _UI_Obj;
    public GameObject _Swap_Panels;
    public GameObject _Button_Obj;
    public GameObject _Roster_Container;

    /// <summary>
    /// Swap buttons made by CreateActiveSwapButton; each button's _Index equals its position here,
    /// which SetPositionActive relies on to read the right name back.
    /// </summary>
    private List<GameObject> _Active_Characters = new List<GameObject>();
    private List<GameObject> _Inactive_Characters = new List<GameObject>();
    /// <summary>
    /// Used as the height of each connector line image in CalculateLines; the length comes from the
    /// distance between the two bulbs.
    /// </summary>
    private float _Line_Width = 8;

    public RectTransform _Field_Container;
    public RectTransform _LEFT_PANEL;
    public RectTransform _BOTTOM_PANEL;

    public mUIPlayerManagementBulb _Attacker_1;
    public mUIPlayerManagementBulb _Attacker_2;
    public mUIPlayerManagementBulb _Attacker_3;
    public mUIPlayerManagementBulb _Middie_1;
    public mUIPlayerManagementBulb _Middie_2;
    public mUIPlayerManagementBulb _Middie_3;
    public mUIPlayerManagementBulb _Defender_1;
    public mUIPlayerManagementBulb _Defender_2;
    public mUIPlayerManagementBulb _Defender_3;
    public mUIPlayerManagementBulb _Goalie;

    /// <summary>
    /// Bulbs made for the substitutes, kept in the same order as _Team_Data._Subs so that index i
    /// here shows _Subs[i]; OpenUI and ClickSellPlayerAccept rebuild it and ClearRoster empties it.
    /// </summary>
    private List<mUIPlayerManagementBulb> _Roster_List = new List<mUIPlayerManagementBulb>();

    public mTrainingButton _SPD_TRN_BTN;
    public mTrainingButton _STR_TRN_BTN;
    public mTrainingButton _RCT_TRN_BTN;
    public mTrainingButton _SHO_TRN_BTN;
    public mTrainingButton _PAS_TRN_BTN;
    public mTrainingButton _HND_TRN_BTN;

    /// <summary>
    /// Side panel bulb that mirrors the selected player; its _LAST_REF holds the selected bulb,
    /// which RefreshTrainingCost reads for the player's training counts.
    /// </summary>
    public mUIPlayerManagementBulb _Side_Panel_Selected;

    public List<Image> _Line_Objects = new List<Image>();
    /// <summary>
    /// Player chosen by Sell and read back by ClickSellPlayerAccept, so the accept handler expects
    /// Sell to have run first.
    /// </summary>
    private mPlayerData _Sell_Player;

    public GameObject Swap_Prefab;
    public ScrollRect scrollRect;

    public GameObject _Training_Obj;

    public Image image_Training_Timer;
    public Text text_Training_Timer;

    public Text _Player_Name;

    public GameObject _Swap_Active_Point;
    public GameObject _Active_Rect;

    public GameObject _Swap_Inactive_Point;
    public GameObject _Inactive_Rect;
    public Text _Position_Name;
    public Text _Player_1_Name;
    public Text _Player_2_Name;

    /// <summary>
    /// Index into _Active_Characters chosen by SetPositionActive; Inactive_Index below does the
    /// same for _Inactive_Characters.
    /// </summary>
    private int _Active_Index = 0;
    private int Inactive_Index = 0;

    private float _TIME_STAMP = 0;

    public mUIPlayerManagementBulb _Card_Prefab;

    public GameObject _Training_Button;
    public GameObject _Customize_Button;

    public Button _Swap_Button;
    public Button _Sell_Button;

    public mUIPlayerManagementBulb _FLOATING_BULB;

    public GameObject _Training_PopUp;

    public GameObject _Sell_Player_Popup;
    public Text _Sell_Player_Description;
    public Text _Sell_Player_Value;

    public Text _Training_Text;
    public Text _Rush_Cost;

    private void Awake()
    {
        // Every panel and popup starts hidden, so nothing shows until OpenUI is called.
        instance = this;
        _World_Obj.SetActive(false);
        _UI_Obj.SetActive(false);
        _Swap_Panels.SetActive(false);
        _Sell_Player_Popup.SetActive(false);
        _Training_PopUp.SetActive(false);
    }

    private void Update()
    {
        // The timer label and fill image update every frame only while a session runs; otherwise
        // they keep their last values.
        if(mTrainingManager.instance.isTraining())
        {
            text_Training_Timer.text = mTrainingManager.instance.GetFormatedTrainingTime();
            image_Training_Timer.fillAmount = mTrainingManager.instance.GetPercentComplete();
        }
    }

    /// <summary>
    /// Order matters here: bulbs must get their data before ClickPlayerButton reads it, and a
    /// selection must exist before RefreshTrainingCost runs inside it.
    /// </summary>
    public void OpenUI()
    {
        //  OPEN MAIN OBJ //
        _World_Obj.SetActive(true);
        _UI_Obj.SetActive(true);
        _Button_Obj.SetActive(true);

        //  GET TEAM DATA //
        _Attacker_1.SetData(GameController.instance._Team_Data.Attacker_1, true);
        _Attacker_2.SetData(GameController.instance._Team_Data.Attacker_2, true);
        _Attacker_3.SetData(GameController.instance._Team_Data.Attacker_3, true);

        _Middie_1.SetData(GameController.instance._Team_Data.Middie_1, true);
        _Middie_2.SetData(GameController.instance._Team_Data.Middie_2, true);
        _Middie_3.SetData(GameController.instance._Team_Data.Middie_3, true);

        _Defender_1.SetData(GameController.instance._Team_Data.Defender_1, true);
        _Defender_2.SetData(GameController.instance._Team_Data.Defender_2, true);
        _Defender_3.SetData(GameController.instance._Team_Data.Defender_3, true);

        _Goalie.SetData(GameController.instance._Team_Data.Goalie, true);

        //  SHOW SUBS //
        CalculateLines();

        // The loop indexes _Roster_List with i, so it expects the list to be empty on entry;
        // ClearRoster, called from OnClickBack, leaves it that way. With three subs the list ends
        // with bulbs 0, 1 and 2 matching _Subs[0] to _Subs[2].
        for (int i = 0; i < GameController.instance._Team_Data._Subs.Count; i++)
        {
            GameObject _Target = Instantiate(Swap_Prefab.gameObject) as GameObject;
            _Roster_List.Add(_Target.GetComponent<mUIPlayerManagementBulb>());
            _Roster_List[i].SetData(GameController.instance._Team_Data._Subs[i], true);
            _Target.transform.SetParent(_Roster_Container.transform);
            // Scale and position are reset after reparenting so the new bulb fits the container's
            // space; any layout on the container can then place it.
            _Target.transform.localScale = new Vector3(1, 1, 1);
            _Target.transform.localPosition = new Vector3(0, 0, 0);
            // The flag marks the bulb as a substitute rather than a formation slot.
            _Target.GetComponent<mUIPlayerManagementBulb>().isInRoster = true;
        }

        //  UPDATE MENU DISPLAY NAME //
        MainMenuController.instance._Menu_Label.text = "Player Management";
        MainMenuController.instance._Control_Button.gameObject.SetActive(true);
        // Old listeners are removed first so the shared back button calls only OnClickBack, and
        // repeat openings don't stack handlers.
        MainMenuController.instance._Control_Button.onClick.RemoveAllListeners();
        MainMenuController.instance._Control_Button.onClick.AddListener(OnClickBack);

        // Middie_1 is selected by default each time the screen opens, which also sets the training
        // buttons for that player.
        ClickPlayerButton(_Middie_1);

        // The session popup's visibility follows the training manager, so a session started
        // earlier is shown again when the screen reopens.
        if ((mTrainingManager.instance.isTraining()))
        {
            EnableTrainingPopup();
        }
        else
        {
            DisableTrainingPopup();
        }
    }

    public void ClickCancle()
    {
        // Without a running session there is nothing to cancel and no refund is given.
        if (mTrainingManager.instance.isTraining() == false)
        {
            return;
        }
        mTrainingManager.instance.CancleTraining();
        // The refund is current_Cost, the price charged by ConfirmTrainingPopUp, so a cancelled
        // session returns exactly what was paid.
        mDataManager.instance.SetCoins(mDataManager.instance.GetCoins() + mTrainingManager.instance.current_Cost);
        MainMenuController.instance.RefreshCoins();
    }

    /// <summary>
    /// Rushing needs a running session, enough coins and a bought game. Otherwise the click does
    /// nothing and gives no feedback.
    /// </summary>
    public void ClickRush()
    {
        if (mTrainingManager.instance.isTraining() == false)
        {
            return;
        }
        if (mDataManager.instance.GetCoins() >= mTrainingManager.instance.rush_Cost && mDataManager.instance.IsGameBought())
        {
            // Coins are taken before CompleteTraining runs, and the coin label is refreshed before
            // the session ends.
            mDataManager.instance.SetCoins(mDataManager.instance.GetCoins() - mTrainingManager.instance.rush_Cost);
            MainMenuController.instance.RefreshCoins();
            mTrainingManager.instance.CompleteTraining();
        }
    }

    /// <summary>
    /// Shows the session panel with the time left, the fill fraction, the trained player's display
    /// name and the rush price.
    /// </summary>
    public void EnableTrainingPopup()
    {
        _Training_Obj.SetActive(true);
        text_Training_Timer.text = mTrainingManager.instance.GetFormatedTrainingTime();
        image_Training_Timer.fillAmount = mTrainingManager.instance.GetPercentComplete();
        _Player_Name.text = mTrainingManager.instance.GetActiveData()._Display_Name;
        _Rush_Cost.text = mTrainingManager.instance.rush_Cost.ToString();
    }

    public void DisableTrainingPopup()
    {
        _Training_Obj.SetActive(false);
    }

    void OnClickBack()
    {
        // Team data is saved before the screen changes, then the substitute bulbs are destroyed so
        // the next OpenUI builds a new list.
        mDataManager.instance.SaveTeamData();
        mMenuTransitions.instance.PlayerManagementToTeam();
        ClearRoster();
    }

    public void ConfirmTrainingPopUp()
    {
        // All three checks must pass: enough coins for current_Cost, no session already running
        // and a bought game. If any fails, the click does nothing and gives no feedback.
        if(mDataManager.instance.GetCoins() >= mTrainingManager.instance.current_Cost && mTrainingManager.instance.isTraining()==false && mDataManager.instance.IsGameBought())
        {
            // Payment is taken before the manager starts the session, and EnableTrainingPopup then
            // reads the new session's time and player.
            mDataManager.instance.SetCoins(mDataManager.instance.GetCoins() - mTrainingManager.instance.current_Cost);
            MainMenuController.instance.RefreshCoins();
            mTrainingManager.instance.ConfirmTrainingPopUp();
            EnableTrainingPopup();
        }
    }

    public void CloseTrainingPopUp()
    {
        // This only hands off to the training manager and does not change any panel here.
        mTrainingManager.instance.CloseTrainingPopUp();
    }

    public void CloseUI()
    {
        // The formation and UI objects are hidden, and the swap buttons in both lists are
        // destroyed and their lists emptied; the substitute bulbs in _Roster_List are left for
        // ClearRoster.
        _World_Obj.SetActive(false);
        _UI_Obj.SetActive(false);
        _Swap_Panels.SetActive(false);

        for(int i = 0;i<_Active_Characters.Count; i++)
        {
            Destroy(_Active_Characters[i]);
        }

        _Active_Characters.Clear();

        for (int i = 0; i < _Inactive_Characters.Count; i++)
        {
            Destroy(_Inactive_Characters[i]);
        }

        _Inactive_Characters.Clear();
        _Training_PopUp.SetActive(false);
    }

    /// <summary>
    /// Draws 15 connector lines using _Line_Objects[0] to [14], so the list needs at least 15
    /// images. Each line joins two bulb containers: goalie to each defender, each defender to its
    /// middie, Middie_1 to Attacker_1, and the first of each row to the other two in that row.
    /// </summary>
    void CalculateLines()
    {
        //  GOALIE -> DEFENDER 1 //
        SetLinePositionData(_Line_Objects[0].rectTransform, _Goalie._Container.rectTransform.transform.localPosition, _Defender_1._Container.rectTransform.transform.localPosition, _Line_Width);
        _Line_Objects[0].gameObject.SetActive(true);
        // Every line is white at 0.8 alpha.
        _Line_Objects[0].color = new Color(1, 1, 1, 0.8f);

        //  DEFENDER 1 -> DEFENDER 2 //
        SetLinePositionData(_Line_Objects[1].rectTransform, _Defender_1._Container.rectTransform.transform.localPosition, _Defender_2._Container.rectTransform.transform.localPosition, _Line_Width);
        _Line_Objects[1].gameObject.SetActive(true);
        _Line_Objects[1].color = new Color(1, 1, 1, 0.8f);

        //  DEFENDER 1 -> DEFENDER 3 //
        SetLinePositionData(_Line_Objects[2].rectTransform, _Defender_1._Container.rectTransform.transform.localPosition, _Defender_3._Container.rectTransform.transform.localPosition, _Line_Width);
        _Line_Objects[2].gameObject.SetActive(true);
        _Line_Objects[2].color = new Color(1, 1, 1, 0.8f);

        //  DEFENDER 1 -> MIDDIE 1 //
        SetLinePositionData(_Line_Objects[3].rectTransform, _Defender_1._Container.rectTransform.transform.localPosition, _Middie_1._Container.rectTransform.transform.localPosition, _Line_Width);
        _Line_Objects[3].gameObject.SetActive(true);
        _Line_Objects[3].color = new Color(1, 1, 1, 0.8f);

        //  MIDDIE 1 -> MIDDIE 2 //
        SetLinePositionData(_Line_Objects[4].rectTransform, _Middie_1._Container.rectTransform.transform.localPosition, _Middie_2._Container.rectTransform.transform.localPosition, _Line_Width);
        _Line_Objects[4].gameObject.SetActive(true);
        _Line_Objects[4].color = new Color(1, 1, 1, 0.8f);

        //  MIDDIE 1 -> MIDDIE 3 //
        SetLinePositionData(_Line_Objects[5].rectTransform, _Middie_1._Container.rectTransform.transform.localPosition, _Middie_3._Container.rectTransform.transform.localPosition, _Line_Width);
        _Line_Objects[5].gameObject.SetActive(true);
        _Line_Objects[5].color = new Color(1, 1, 1, 0.8f);

        //  MIDDIE 1 -> ATTACKER 1 //
        SetLinePositionData(_Line_Objects[6].rectTransform, _Middie_1._Container.rectTransform.transform.localPosition, _Attacker_1._Container.rectTransform.transform.localPosition, _Line_Width);
        _Line_Objects[6].gameObject.SetActive(true);
        _Line_Objects[6].color = new Color(1, 1, 1, 0.8f);

        //  ATTACKER 1 -> ATTACKER 2 //
        SetLinePositionData(_Line_Objects[7].rectTransform, _Attacker_1._Container.rectTransform.transform.localPosition, _Attacker_2._Container.rectTransform.transform.localPosition, _Line_Width);
        _Line_Objects[7].gameObject.SetActive(true);
        _Line_Objects[7].color = new Color(1, 1, 1, 0.8f);

        //  ATTACKER 1 -> ATTACKER 3 //
        SetLinePositionData(_Line_Objects[8].rectTransform, _Attacker_1._Container.rectTransform.transform.localPosition, _Attacker_3._Container.rectTransform.transform.localPosition, _Line_Width);
        _Line_Objects[8].gameObject.SetActive(true);
        _Line_Objects[8].color = new Color(1, 1, 1, 0.8f);
        
        //  GOALIE TO DEFENDER 2 //
        SetLinePositionData(_Line_Objects[9].rectTransform, _Goalie._Container.rectTransform.transform.localPosition, _Defender_2._Container.rectTransform.transform.localPosition, _Line_Width);
        _Line_Objects[9].gameObject.SetActive(true);
        _Line_Objects[9].color = new Color(1, 1, 1, 0.8f);

        //  GOALIE TO DEFENDER 3 //
        SetLinePositionData(_Line_Objects[10].rectTransform, _Goalie._Container.rectTransform.transform.localPosition, _Defender_3._Container.rectTransform.transform.localPosition, _Line_Width);
        _Line_Objects[10].gameObject.SetActive(true);
        _Line_Objects[10].color = new Color(1, 1, 1, 0.8f);

        //  DEFNER 2 -> MIDDIE 2 //
        SetLinePositionData(_Line_Objects[11].rectTransform, _Defender_2._Container.rectTransform.transform.localPosition, _Middie_2._Container.rectTransform.transform.localPosition, _Line_Width);
        _Line_Objects[11].gameObject.SetActive(true);
        _Line_Objects[11].color = new Color(1, 1, 1, 0.8f);

        //  DEFENDER 3 -> MIDDIE 3 //
        SetLinePositionData(_Line_Objects[12].rectTransform, _Defender_3._Container.rectTransform.transform.localPosition, _Middie_3._Container.rectTransform.transform.localPosition, _Line_Width);
        _Line_Objects[12].gameObject.SetActive(true);
        _Line_Objects[12].color = new Color(1, 1, 1, 0.8f);

        //  MIDDIE 2 -> ATTACKER 2 //
        SetLinePositionData(_Line_Objects[13].rectTransform, _Middie_2._Container.rectTransform.transform.localPosition, _Attacker_2._Container.rectTransform.transform.localPosition, _Line_Width);
        _Line_Objects[13].gameObject.SetActive(true);
        _Line_Objects[13].color = new Color(1, 1, 1, 0.8f);

        //  MIDDIE 3 -> ATTACKER 3 //
        SetLinePositionData(_Line_Objects[14].rectTransform, _Middie_3._Container.rectTransform.transform.localPosition, _Attacker_3._Container.rectTransform.transform.localPosition, _Line_Width);
        _Line_Objects[14].gameObject.SetActive(true);
        _Line_Objects[14].color = new Color(1, 1, 1, 0.8f);
    }

    /// <summary>
    /// Stretches an image into a line from pointA to pointB. For example, with A at (0,0) and B at
    /// (30,40) the direction is (30,40), so the size becomes 50 by lineWidth and the angle
    /// atan2(40,30) is about 53.13 degrees.
    /// </summary>
    void SetLinePositionData(RectTransform imageRectTransform, Vector3 pointA, Vector3 pointB, float lineWidth)
    {
        Vector3 direction = pointB - pointA;

        imageRectTransform.sizeDelta = new Vector2(direction.magnitude, lineWidth);
        // A pivot at the left-middle edge makes pointA the line's start, so rotating about the
        // pivot swings the far end toward pointB.
        imageRectTransform.pivot = new Vector2(0, 0.5f);
        imageRectTransform.localPosition = pointA;

        float angle = Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg;
        // Only the z angle is used; the z part of the direction affects the length through
        // magnitude but not the rotation. This sets the world rotation, not the local one.
        imageRectTransform.rotation = Quaternion.Euler(0, 0, angle);
    }

    void CreateActiveSwapButton(mPlayerData _Player_Ref)
    {
        GameObject _Target = Instantiate(Swap_Prefab) as GameObject;
        _Target.transform.SetParent(_Swap_Active_Point.transform);
        _Target.transform.localScale = Vector3.one;
        _Target.GetComponent<mPlayerSwapBurb>().SetData(_Player_Ref);
        _Target.GetComponent<mPlayerSwapBurb>().isActive = true;
        // The index is the count before Add, so the first button gets 0, the second 1, and so on,
        // matching its slot in _Active_Characters.
        _Target.GetComponent<mPlayerSwapBurb>()._Index = _Active_Characters.Count;
        _Active_Characters.Add(_Target);
    }

    /// <summary>
    /// Index 0 to 9 maps to the attacker, middie, defender and goalie labels in that order. Other
    /// values leave the label unchanged, but the name lookup below still needs the index to be
    /// inside _Active_Characters.
    /// </summary>
    public void SetPositionActive(int _Index)
    {
        _Active_Index = _Index;

        switch(_Index)
        {
            case 0: _Position_Name.text = "Attacker 1";
                break;
            case 1: _Position_Name.text = "Attacker 2";
                break;
            case 2: _Position_Name.text = "Attacker 3";
                break;
            case 3: _Position_Name.text = "Middie 1";
                break;
            case 4: _Position_Name.text = "Middie 2";
                break;
            case 5: _Position_Name.text = "Middie 3";
                break;
            case 6: _Position_Name.text = "Defender 1";
                break;
            case 7: _Position_Name.text = "Defender 2";
                break;
            case 8: _Position_Name.text = "Defender 3";
                break;
            case 9: _Position_Name.text = "Goalie";
                break;
        }

        _Player_1_Name.text = _Active_Characters[_Active_Index].GetComponent<mPlayerSwapBurb>().LBL_Player_Name.text;
    }

    public void SetPositionInactive(int _Index)
    {
        Inactive_Index = _Index;
        // The index must be inside _Inactive_Characters; the name is copied from that swap
        // button's label.
        _Player_2_Name.text = _Inactive_Characters[Inactive_Index].GetComponent<mPlayerSwapBurb>().LBL_Player_Name.text;
    }

    public void ClickActivePlayer(mPlayerSwapBurb _Burb)
    {
        SetPositionActive(_Burb._Index);
    }

    public void ClickInactivePlayer(mPlayerSwapBurb _Burb)
    {
        SetPositionInactive(_Burb._Index);
    }

    public void ClickPlayerButton(mUIPlayerManagementBulb _Target)
    {
        // The old selection is deselected first so only one bulb shows as selected at a time.
        if (_Side_Panel_Selected._LAST_REF != null)
        {
            _Side_Panel_Selected._LAST_REF.Deselect();
        }

        // The side panel shows the same player data object the chosen bulb holds, and _LAST_REF
        // keeps the bulb so later cost checks read that player.
        _Side_Panel_Selected.SetData(_Target.GetData(), false);
        _Side_Panel_Selected._LAST_REF = _Target;
        _Side_Panel_Selected._LAST_REF.Select();

        RefreshTrainingCost();
    }

    /// <summary>
    /// Sets the six training buttons to the same text, cost and interactable state. The checks run
    /// in order: not bought, then max trainings reached, then session running, then the open case.
    /// </summary>
    public void RefreshTrainingCost()
    {
        // When the game is not bought, the buttons stay interactable but show LOCKED with a cost
        // of 0; ConfirmTrainingPopUp still refuses to start a session in this state.
        if (mDataManager.instance.IsGameBought() == false)
        {
            _SPD_TRN_BTN.GetComponent<Button>().interactable = true;
            _STR_TRN_BTN.GetComponent<Button>().interactable = true;
            _RCT_TRN_BTN.GetComponent<Button>().interactable = true;
            _SHO_TRN_BTN.GetComponent<Button>().interactable = true;
            _PAS_TRN_BTN.GetComponent<Button>().interactable = true;
            _HND_TRN_BTN.GetComponent<Button>().interactable = true;
            _SPD_TRN_BTN.SetCost("LOCKED", 0);
            _STR_TRN_BTN.SetCost("LOCKED", 0);
            _RCT_TRN_BTN.SetCost("LOCKED", 0);
            _SHO_TRN_BTN.SetCost("LOCKED", 0);
            _PAS_TRN_BTN.SetCost("LOCKED", 0);
            _HND_TRN_BTN.SetCost("LOCKED", 0);
        }
        else
        {
            // A player whose _Num_Trainings has reached _Max_Training gets disabled buttons
            // labelled Max; for example, 3 trainings with a max of 3 lands here.
            if (_Side_Panel_Selected._LAST_REF.GetData()._Num_Trainings >= _Side_Panel_Selected._LAST_REF.GetData()._Max_Training)
            {
                _SPD_TRN_BTN.GetComponent<Button>().interactable = false;
                _STR_TRN_BTN.GetComponent<Button>().interactable = false;
                _RCT_TRN_BTN.GetComponent<Button>().interactable = false;
                _SHO_TRN_BTN.GetComponent<Button>().interactable = false;
                _PAS_TRN_BTN.GetComponent<Button>().interactable = false;
                _HND_TRN_BTN.GetComponent<Button>().interactable = false;
                _SPD_TRN_BTN.SetCost("Max", 0);
                _STR_TRN_BTN.SetCost("Max", 0);
                _RCT_TRN_BTN.SetCost("Max", 0);
                _SHO_TRN_BTN.SetCost("Max", 0);
                _PAS_TRN_BTN.SetCost("Max", 0);
                _HND_TRN_BTN.SetCost("Max", 0);
            }
            else
            {
                // While a session runs, the buttons are disabled and show the running session's
                // current_Cost, not a price for the selected player.
                if (mTrainingManager.instance.isTraining())
                {
                    _SPD_TRN_BTN.GetComponent<Button>().interactable = false;
                    _STR_TRN_BTN.GetComponent<Button>().interactable = false;
                    _RCT_TRN_BTN.GetComponent<Button>().interactable = false;
                    _SHO_TRN_BTN.GetComponent<Button>().interactable = false;
                    _PAS_TRN_BTN.GetComponent<Button>().interactable = false;
                    _HND_TRN_BTN.GetComponent<Button>().interactable = false;
                    _SPD_TRN_BTN.SetCost(mTrainingManager.instance.current_Cost.ToString(), mTrainingManager.instance.current_Cost);
                    _STR_TRN_BTN.SetCost(mTrainingManager.instance.current_Cost.ToString(), mTrainingManager.instance.current_Cost);
                    _RCT_TRN_BTN.SetCost(mTrainingManager.instance.current_Cost.ToString(), mTrainingManager.instance.current_Cost);
                    _SHO_TRN_BTN.SetCost(mTrainingManager.instance.current_Cost.ToString(), mTrainingManager.instance.current_Cost);
                    _PAS_TRN_BTN.SetCost(mTrainingManager.instance.current_Cost.ToString(), mTrainingManager.instance.current_Cost);
                    _HND_TRN_BTN.SetCost(mTrainingManager.instance.current_Cost.ToString(), mTrainingManager.instance.current_Cost);

                }
                else
                {
                    // SetTrainingValues is called with the selected player before current_Cost is
                    // read, so the shown price is for that player, and the buttons are enabled
                    // last.
                    mTrainingManager.SetTrainingValues(_Side_Panel_Selected._LAST_REF.GetData());
                    _SPD_TRN_BTN.SetCost(mTrainingManager.instance.current_Cost.ToString(), mTrainingManager.instance.current_Cost);
                    _STR_TRN_BTN.SetCost(mTrainingManager.instance.current_Cost.ToString(), mTrainingManager.instance.current_Cost);
                    _RCT_TRN_BTN.SetCost(mTrainingManager.instance.current_Cost.ToString(), mTrainingManager.instance.current_Cost);
                    _SHO_TRN_BTN.SetCost(mTrainingManager.instance.current_Cost.ToString(), mTrainingManager.instance.current_Cost);
                    _PAS_TRN_BTN.SetCost(mTrainingManager.instance.current_Cost.ToString(), mTrainingManager.instance.current_Cost);
                    _HND_TRN_BTN.SetCost(mTrainingManager.instance.current_Cost.ToString(), mTrainingManager.instance.current_Cost);
                    _SPD_TRN_BTN.GetComponent<Button>().interactable = true;
                    _STR_TRN_BTN.GetComponent<Button>().interactable = true;
                    _RCT_TRN_BTN.GetComponent<Button>().interactable = true;
                    _SHO_TRN_BTN.GetComponent<Button>().interactable = true;
                    _PAS_TRN_BTN.GetComponent<Button>().interactable = true;
                    _HND_TRN_BTN.GetComponent<Button>().interactable = true;
                }
            }
        }
    }

    /// <summary>
    /// Only opens the confirm popup with the name and sell price; nothing changes until
    /// ClickSellPlayerAccept.
    /// </summary>
    public void Sell(mPlayerData _Sell)
    {
        _Sell_Player = _Sell;
        _Sell_Player_Popup.SetActive(true);
        _Sell_Player_Description.text = _Sell_Player._Display_Name;
        _Sell_Player_Value.text = _Sell_Player.CalculateSellPrice().ToString();
    }

    public void ClickSellPlayerClose()
    {
        _Sell_Player_Popup.SetActive(false);
    }

    public void ClickSellPlayerAccept()
    {
        // The player is removed from the substitutes, the sell price is added to the coins and the
        // team is saved before the list is rebuilt. The price is worked out again here, after
        // removal, not reused from the popup text.
        GameController.instance._Team_Data.RemoveSubFromRoster(_Sell_Player);
        mDataManager.instance.SetCoins(mDataManager.instance.GetCoins() + _Sell_Player.CalculateSellPrice());
        mDataManager.instance.SaveTeamData();
        MainMenuController.instance.RefreshCoins();

        _Sell_Player_Popup.SetActive(false);
        // The old bulbs are destroyed before the list is rebuilt, so the loop's index i lines up
        // with the new _Subs order.
        ClearRoster();
        //  SHOW SUBS //
        for (int i = 0; i < GameController.instance._Team_Data._Subs.Count; i++)
        {
            GameObject _Target = Instantiate(Swap_Prefab.gameObject) as GameObject;
            _Roster_List.Add(_Target.GetComponent<mUIPlayerManagementBulb>());
            _Roster_List[i].SetData(GameController.instance._Team_Data._Subs[i], true);
            _Target.transform.SetParent(_Roster_Container.transform);
            _Target.transform.localScale = new Vector3(1, 1, 1);
            _Target.transform.localPosition = new Vector3(0, 0, 0);
            _Target.GetComponent<mUIPlayerManagementBulb>().isInRoster = true;
        }

        // After a sale the first remaining substitute is selected; if none remain, the goalie is
        // selected so the side panel and training buttons always have a target.
        if(_Roster_List.Count>0)
        {
            ClickPlayerButton(_Roster_List[0]);
        }
        else
        {
            ClickPlayerButton(_Goalie);
        }
    }

    /// <summary>
    /// Destroys each substitute bulb's GameObject and empties the list, leaving it ready for the
    /// next rebuild.
    /// </summary>
    void ClearRoster()
    {
        for(int i = 0;i<_Roster_List.Count;i++)
        {
            Destroy(_Roster_List[i].gameObject);
        }
        _Roster_List.Clear();
    }

    /// <summary>
    /// Puts a substitute into the formation slot held by _Position_Player and moves that slot's
    /// player to the substitutes. The slot is chosen from the displaced player's _Position, and the
    /// incoming player's _Position is set to match.
    /// </summary>
    public void SwapPlayers(mUIPlayerManagementBulb _Roster_Player, mUIPlayerManagementBulb _Position_Player)
    {
        // The displaced player's data is saved first, because the bulb swap at the end needs it
        // after the slot has been reassigned.
        mPlayerData _TEMP_DATA = _Position_Player.GetData();

        // The incoming player leaves the substitutes before taking the slot, and the displaced
        // player is added after, so neither sits in both places.
        GameController.instance._Team_Data.RemoveSubFromRoster(_Roster_Player.GetData());
        switch (_TEMP_DATA._Position)
        {
            case mFormationManager.Position_Names.Attacker_1:
                {
                    GameController.instance._Team_Data.Attacker_1 = _Roster_Player.GetData(); _Roster_Player.GetData()._Position = mFormationManager.Position_Names.Attacker_1;
                    break;
                }
            case mFormationManager.Position_Names.Attacker_2:
                {
                    GameController.instance._Team_Data.Attacker_2 = _Roster_Player.GetData(); _Roster_Player.GetData()._Position = mFormationManager.Position_Names.Attacker_2;
                    break;
                }
            case mFormationManager.Position_Names.Attacker_3:
                {
                    GameController.instance._Team_Data.Attacker_3 = _Roster_Player.GetData(); _Roster_Player.GetData()._Position = mFormationManager.Position_Names.Attacker_3;
                    break;
                }
            case mFormationManager.Position_Names.Defender_1:
                {
                    GameController.instance._Team_Data.Defender_1 = _Roster_Player.GetData(); _Roster_Player.GetData()._Position = mFormationManager.Position_Names.Defender_1;
                    break;
                }
            case mFormationManager.Position_Names.Defender_2:
                {
                    GameController.instance._Team_Data.Defender_2 = _Roster_Player.GetData(); _Roster_Player.GetData()._Position = mFormationManager.Position_Names.Defender_2;
                    break;
                }
            case mFormationManager.Position_Names.Defender_3:
                {
                    GameController.instance._Team_Data.Defender_3 = _Roster_Player.GetData(); _Roster_Player.GetData()._Position = mFormationManager.Position_Names.Defender_3;
                    break;
                }
            case mFormationManager.Position_Names.Midfielder_1:
                {
                    GameController.instance._Team_Data.Middie_1 = _Roster_Player.GetData(); _Roster_Player.GetData()._Position = mFormationManager.Position_Names.Midfielder_1;
                    break;
                }
            case mFormationManager.Position_Names.Midfielder_2:
                {
                    GameController.instance._Team_Data.Middie_2 = _Roster_Player.GetData(); _Roster_Player.GetData()._Position = mFormationManager.Position_Names.Midfielder_2;
                    break;
                }
            case mFormationManager.Position_Names.Midfielder_3:
                {
                    GameController.instance._Team_Data.Middie_3 = _Roster_Player.GetData(); _Roster_Player.GetData()._Position = mFormationManager.Position_Names.Midfielder_3;
                    break;
                }
            case mFormationManager.Position_Names.Goalie:
                {
                    GameController.instance._Team_Data.Goalie = _Roster_Player.GetData(); _Roster_Player.GetData()._Position = mFormationManager.Position_Names.Goalie;
                    break;
                }
        }

        GameController.instance._Team_Data.AddSubToRoster(_Position_Player.GetData());

        // RefreshPlayerList is called after the team data has changed.
        GameController.instance._Team_Data.RefreshPlayerList();

        // The two bulbs trade data so the field shows the new starter and the roster entry shows
        // the displaced player, and the team is then saved.
        _Position_Player.SetData(_Roster_Player.GetData(), true);
        _Roster_Player.SetData(_TEMP_DATA, true);

        mDataManager.instance.SaveTeamData();
    }
}
