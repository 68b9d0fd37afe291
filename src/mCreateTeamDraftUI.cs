/*
 * Runs a ten-position team draft screen. Open clears the slot previews, generates three random
 * candidates for each position not yet flagged as created, saves them under keys made from the
 * draft prefix, the position name and 1–3, and then shows index 0. Showing an index reloads that
 * position's candidates from saved data into the cards, ranks their stats by color and highlights
 * the matching slot preview and any card already chosen for it. Clicking a card stores its player
 * in the team field for the current index, fills the preview and moves to the next index, staying
 * at 9.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class mCreateTeamDraftUI : MonoBehaviour
{
    /// <summary>
    /// Key prefix for saved candidates; a full key is the prefix, "_", the position's enum name,
    /// "_" and the slot number 1, 2 or 3, so each position owns three entries.
    /// </summary>
    public static string _TEAM_DRAFT_ID = "TEAM_DRAFT";

    public mUIDraftPositionPreview SLOT_ATK_1;
    public mUIDraftPositionPreview SLOT_ATK_2;
    public mUIDraftPositionPreview SLOT_ATK_3;

    public mUIDraftPositionPreview SLOT_MID_1;
    public mUIDraftPositionPreview SLOT_MID_2;
    public mUIDraftPositionPreview SLOT_MID_3;
   
    public mUIDraftPositionPreview SLOT_DEF_1;
    public mUIDraftPositionPreview SLOT_DEF_2;
    public mUIDraftPositionPreview SLOT_DEF_3;
    
    public mUIDraftPositionPreview SLOT_GOAL;
    /// <summary>
    /// Slot preview that is currently highlighted; OpenDataAtIndex unselects it before picking the
    /// next one, and ClickCard writes the chosen player into it.
    /// </summary>
    public mUIDraftPositionPreview SLOT_SELECTED;

    public mCardUI _Card_1;
    public mCardUI _Card_2;
    public mCardUI _Card_3;
    
    private mPlayerData _Slot_1;
    private mPlayerData _Slot_2;
    private mPlayerData _Slot_3;

    public static mCreateTeamDraftUI instance;
    public Sprite _Checkbox;
    public Sprite _Xbox;

    public Color _Top_Stat_Color;
    public Color _Second_Stat_Color;
    public Color _Third_Stat_Color;
    public Color _Last_Color;

    mFormationManager.Position_Names _Current_Position;

    /// <summary>
    /// Draft index 0–9 on screen; it picks both the slot preview in OpenDataAtIndex and the team
    /// field in ClickCard, so those two switches must keep the same order.
    /// </summary>
    int _Current_Index = 0;

    private void Awake()
    {
        instance = this;
    }

    public void Open()
    {
        ResetData();

        // Each index 0–9 is cast to the position enum; flagged positions are skipped, so their
        // saved candidates stay the same across openings.
        for (int p = 0; p < 10; p++)
        {
            mFormationManager.Position_Names _pos = ((mFormationManager.Position_Names)p);

            if (!mDataManager.instance.isDraftPositionCreated(_pos))
            {
                BuildDataSet(_pos, p);
                // Set only after BuildDataSet has saved all three entries, so the flag follows the
                // saved data.
                mDataManager.instance.SetDraftPositionCreated(_pos);
            }
        }

        // BuildDataSet leaves the cards showing the last position it built, so this reload from
        // saved data is what puts index 0's candidates on screen.
        OpenDataAtIndex(0);

        MainMenuController.instance._Control_Button.gameObject.SetActive(true);

        // Clearing first keeps repeated Open calls from stacking the same listener on the shared
        // control button.
        MainMenuController.instance._Control_Button.onClick.RemoveAllListeners();
        MainMenuController.instance._Control_Button.onClick.AddListener(mMenuTransitions.instance.FreshRosterToInfo);
    }

    public void ClickBack()
    {
        FreshLaunchController.instance.OpenTeamInfoPanel();
    }

    void OpenDataAtIndex(int index)
    {
        this._Current_Index = index;
        LoadDataSet((mFormationManager.Position_Names)this._Current_Index);

        if (SLOT_SELECTED != null)
            SLOT_SELECTED.SetSlotUnselected();

        // Index order: 0–2 midfield, 3–5 attack, 6–8 defence, 9 goalie; an index outside 0–9
        // matches no case and reselects the previous preview.
        switch (index)
        {
            case 0:
                SLOT_SELECTED = SLOT_MID_1;
                break;
            case 1:
                SLOT_SELECTED = SLOT_MID_2;
                break;
            case 2:
                SLOT_SELECTED = SLOT_MID_3;
                break;
            case 3:
                SLOT_SELECTED = SLOT_ATK_1;
                break;
            case 4:
                SLOT_SELECTED = SLOT_ATK_2;
                break;
            case 5:
                SLOT_SELECTED = SLOT_ATK_3;
                break;
            case 6:
                SLOT_SELECTED = SLOT_DEF_1;
                break;
            case 7:
                SLOT_SELECTED = SLOT_DEF_2;
                break;
            case 8:
                SLOT_SELECTED = SLOT_DEF_3;
                break;
            case 9:
                SLOT_SELECTED = SLOT_GOAL;
                break;
        }

        SLOT_SELECTED.SetSlotSelected();                  
        SLOT_SELECTED.gameObject.SetActive(true);
        HandleFourCardData(SLOT_SELECTED);

    }

    /// <summary>
    /// Generates three random players for the position, shows each on its card and saves it under
    /// keys ending 1, 2 and 3.
    /// </summary>
    void BuildDataSet(mFormationManager.Position_Names _pos, int index)
    {
        // BUILD DATA SET
        this._Slot_1 = mConstantStatGenerator.GenerateRandomPlayer(_pos, 0);
        this.PopulateCard(_Card_1, _Slot_1);
        _Slot_1.SavePlayerToDataEntry(_TEAM_DRAFT_ID + "_" + _pos.ToString() + "_" + 1);

        this._Slot_2 = mConstantStatGenerator.GenerateRandomPlayer(_pos, 0);
        this.PopulateCard(_Card_2, _Slot_2);
        _Slot_2.SavePlayerToDataEntry(_TEAM_DRAFT_ID + "_" + _pos.ToString() + "_" + 2);

        this._Slot_3 = mConstantStatGenerator.GenerateRandomPlayer(_pos, 0);
        this.PopulateCard(_Card_3, _Slot_3);
        _Slot_3.SavePlayerToDataEntry(_TEAM_DRAFT_ID + "_" + _pos.ToString() + "_" + 3);

        this.SetTextColors(_Card_1, _Card_2, _Card_3);

    }

    /// <summary>
    /// Loads the three saved candidates into new mPlayerData objects and shows them; it depends on
    /// Open having built and saved every position first.
    /// </summary>
    void LoadDataSet(mFormationManager.Position_Names _pos)
    {
        this._Slot_1 = new mPlayerData();
        this._Slot_1.LoadPlayerFromData(_TEAM_DRAFT_ID + "_" + _pos.ToString() + "_" + 1);
        this.PopulateCard(_Card_1, _Slot_1);

        this._Slot_2 = new mPlayerData();
        this._Slot_2.LoadPlayerFromData(_TEAM_DRAFT_ID + "_" + _pos.ToString() + "_" + 2);
        this.PopulateCard(_Card_2, _Slot_2);

        this._Slot_3 = new mPlayerData();
        this._Slot_3.LoadPlayerFromData(_TEAM_DRAFT_ID + "_" + _pos.ToString() + "_" + 3);
        this.PopulateCard(_Card_3, _Slot_3);

        this.SetTextColors(_Card_1, _Card_2, _Card_3);
    }

    /// <summary>
    /// For each of six stats, sorts the cards high to low and colors first, second and third place;
    /// e.g. speeds 70, 85, 60 give card 2 the top color, card 1 the second and card 3 the third.
    /// </summary>
    void SetTextColors(mCardUI card_1, mCardUI card_2, mCardUI card_3)
    {
        // STAT COLORING
        List<mCardUI> _Cards = new List<mCardUI>();
        _Cards.Add(_Card_1);
        _Cards.Add(_Card_2);
        _Cards.Add(_Card_3);

        // Comparing c2 to c1 reverses the default order; List.Sort is not stable, so tied cards
        // may take either tied color.
        _Cards.Sort((c1, c2) => c2._Data.SPEED.CompareTo(c1._Data.SPEED));
        _Cards[0]._Stat_Speed.color = this._Top_Stat_Color;        
        _Cards[1]._Stat_Speed.color = this._Second_Stat_Color;
        _Cards[2]._Stat_Speed.color = this._Third_Stat_Color;

        _Cards.Sort((c1, c2) => c2._Data.STRENGTH.CompareTo(c1._Data.STRENGTH));
        _Cards[0]._Stat_Strength.color = this._Top_Stat_Color;
        _Cards[1]._Stat_Strength.color = this._Second_Stat_Color;
        _Cards[2]._Stat_Strength.color = this._Third_Stat_Color;

        _Cards.Sort((c1, c2) => c2._Data.REACTION.CompareTo(c1._Data.REACTION));
        _Cards[0]._Stat_Reaction_Time.color = this._Top_Stat_Color;
        _Cards[1]._Stat_Reaction_Time.color = this._Second_Stat_Color;
        _Cards[2]._Stat_Reaction_Time.color = this._Third_Stat_Color;

        _Cards.Sort((c1, c2) => c2._Data.SHOOTING.CompareTo(c1._Data.SHOOTING));
        _Cards[0]._Stat_Shooting.color = this._Top_Stat_Color;
        _Cards[1]._Stat_Shooting.color = this._Second_Stat_Color;
        _Cards[2]._Stat_Shooting.color = this._Third_Stat_Color;

        _Cards.Sort((c1, c2) => c2._Data.PASSING.CompareTo(c1._Data.PASSING));
        _Cards[0]._Stat_Passing.color = this._Top_Stat_Color;
        _Cards[1]._Stat_Passing.color = this._Second_Stat_Color;
        _Cards[2]._Stat_Passing.color = this._Third_Stat_Color;

        _Cards.Sort((c1, c2) => c2._Data.HANDLES.CompareTo(c1._Data.HANDLES));
        _Cards[0]._Stat_Handles.color = this._Top_Stat_Color;
        _Cards[1]._Stat_Handles.color = this._Second_Stat_Color;
        _Cards[2]._Stat_Handles.color = this._Third_Stat_Color;
    }

    void ResetData()
    {
        SLOT_MID_1.ClearData();
        SLOT_MID_2.ClearData();
        SLOT_MID_3.ClearData();

        SLOT_ATK_1.ClearData();
        SLOT_ATK_2.ClearData();
        SLOT_ATK_3.ClearData();

        SLOT_DEF_1.ClearData();
        SLOT_DEF_2.ClearData();
        SLOT_DEF_3.ClearData();

        SLOT_GOAL.ClearData();
    }

    void PopulateCard(mCardUI _Card, mPlayerData _Data)
    {
        _Card.SetName(_Data._Name);
        _Card._Stat_Speed.text = "SPD " + _Data.SPEED;
        _Card._Stat_Strength.text = "STR " + _Data.STRENGTH;
        _Card._Stat_Reaction_Time.text = "RCT " + _Data.REACTION;
        _Card._Stat_Shooting.text = "SHO " + _Data.SHOOTING;
        _Card._Stat_Passing.text = "PAS " + _Data.PASSING;
        _Card._Stat_Handles.text = "HND " + _Data.HANDLES;
        _Card._Data = _Data;
        _Card._Headshot_Img.sprite = mHeadshotManager.instance.GetHead(_Data._Headshot_ID);

        Color _Hair_Color = mHeadshotManager.instance.GetHairColor(_Data._Hair_Color_ID);

        Sprite _Hair = mHeadshotManager.instance.GetHair(_Data._Hair_ID);
       
        // A null sprite means no hair, so the image is hidden rather than left showing the
        // previous candidate's sprite.
        if (_Hair != null)
        {
            _Card._Headshot_Hair.gameObject.SetActive(true);
            _Card._Headshot_Hair.sprite = _Hair;
            _Card._Headshot_Hair.color = _Hair_Color;
        }
        else
        {
            _Card._Headshot_Hair.gameObject.SetActive(false);
        }

        Sprite _Beard = mHeadshotManager.instance.GetBeard(_Data._Beard_ID);

        if (_Beard != null)
        {
            _Card._Headshot_Beard.gameObject.SetActive(true);
            _Card._Headshot_Beard.sprite = mHeadshotManager.instance.GetBeard(_Data._Beard_ID);
            _Card._Headshot_Beard.color = _Hair_Color;
        }
        else
        {
            _Card._Headshot_Beard.gameObject.SetActive(false);
        }

    }

    /// <summary>
    /// Stores the card's player object in the team field for the current index, shows it in the
    /// highlighted preview, then opens the next index.
    /// </summary>
    public void ClickCard(mCardUI _selected)
    {
        switch (_Current_Index)
        {
            case 0:
                GameController.instance._Team_Data.Middie_1 = _selected._Data;
                break;
            case 1:
                GameController.instance._Team_Data.Middie_2 = _selected._Data;
                break;
            case 2:
                GameController.instance._Team_Data.Middie_3 = _selected._Data;
                break;
            case 3:
                GameController.instance._Team_Data.Attacker_1 = _selected._Data;
                break;
            case 4:
                GameController.instance._Team_Data.Attacker_2 = _selected._Data;
                break;
            case 5:
                GameController.instance._Team_Data.Attacker_3 = _selected._Data;
                break;
            case 6:
                GameController.instance._Team_Data.Defender_1 = _selected._Data;
                break;
            case 7:
                GameController.instance._Team_Data.Defender_2 = _selected._Data;
                break;
            case 8:
                GameController.instance._Team_Data.Defender_3 = _selected._Data;
                break;
            case 9:
                GameController.instance._Team_Data.Goalie = _selected._Data;
                break;
        }

        SLOT_SELECTED.SetData(_selected._Data);


        // Example: a pick at index 4 opens index 5; at index 9 add stays 0, so the goalie reopens
        // and the picked card gets highlighted.
        int add = 1;
        if (_Current_Index == 9)
        {
            add = 0;
        }

        OpenDataAtIndex(_Current_Index + add);
        
    }

    public void ClickDraftSlot(int ID)
    {
        OpenDataAtIndex(ID);
    }

    /// <summary>
    /// Roster positions count from 1: index 1 opens draft index 0, index 10 the goalie.
    /// </summary>
    public void ClickRosterPosition(int index)
    {
        OpenDataAtIndex(index - 1);
    }

    /// <summary>
    /// Clears all highlights, then highlights the first card whose player name equals the
    /// preview's; names are compared, not objects.
    /// </summary>
    public void HandleFourCardData(mUIDraftPositionPreview _Draft_Data)
    {
        ResetCards();

        if (_Draft_Data._Data == null) return;

        if (_Draft_Data._Data._Name == _Card_1._Data._Name)
        {
            _Card_1.SetSelectionColor();
        }

        else if (_Draft_Data._Data._Name == _Card_2._Data._Name)
        {         
            _Card_2.SetSelectionColor();
        }

        else if (_Draft_Data._Data._Name == _Card_3._Data._Name)
        {            
            _Card_3.SetSelectionColor();
        }

    }

    public void ResetCards()
    {
        _Card_1.ClearSelectionColor();
        _Card_2.ClearSelectionColor();
        _Card_3.ClearSelectionColor();
    }
}
