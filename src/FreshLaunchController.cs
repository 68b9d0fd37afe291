/*
 * Runs the first-launch team creation flow, from naming the team and choosing its colors, through
 * the player draft, to a saved team handed to the main menu. StartNewTeam seeds the three color
 * indices from the color manager's defaults and opens the team info panel. That panel dresses a 3D
 * preview player and fills a grid with one button per unlocked color. The Click*Color methods
 * choose which swatch a later ClickColor writes, and ConfirmTeamInformation moves on to the draft
 * panel. ConfirmCreation writes colors, default uniforms, the first icon and unique jersey numbers
 * into the shared team data, saves, and opens the main menu. ClickLoadAtStart ends the same flow
 * from a successful cloud load, and _State records the current step so card clicks elsewhere can
 * be routed.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class FreshLaunchController : MonoBehaviour
{
    /// <summary>
    /// Selects which swatch ClickColor edits; any value other than BASE or PRIMARY is handled as
    /// SECONDARY.
    /// </summary>
    public enum COLOR_TYPE
    {
        BASE,
        PRIMARY,
        SECONDARY,
    }

    /// <summary>
    /// Step values kept in _State and exposed by GetState; mCardUI.CLICK_CARD checks for
    /// Draft_Players to send card clicks to the draft UI.
    /// </summary>
    public enum _TEAM_CREATION_STATE
    {
        Enter_Name,
        Draft_Players,
        Confirm_Draft,
        COMPLETE,
    }

    /// <summary>
    /// Assigned in Awake; other components reach this controller through it, so it is null until
    /// that Awake has run.
    /// </summary>
    public static FreshLaunchController instance;

    public Text _Team_Name;
    public Text _Team_Abbrevation;
    public GameObject _Team_Info_Obj;
    public GameObject _Draft_Obj;
    public Image _Color_Primary;
    public Image _Color_Secondary;
    public Image _Color_Base;
    public Image _Highlight;
    /// <summary>
    /// These are indices into the list from GetUnlockedColors, not into a full palette.
    /// StartNewTeam seeds them and ClickColor updates them.
    /// </summary>
    public int _Primary_Index;
    public int _Secondary_Index;
    public int _Base_Index;
    public GridLayoutGroup _Grid;
    private float _Grid_Width;
    private float _Grid_Height;
    public COLOR_TYPE _Color_Type;
    /// <summary>
    /// OpenTeamInfoPanel appends one button per unlocked color each time it runs.
    /// </summary>
    private List<mUIColorButton> _Color_Buttons = new List<mUIColorButton> ();
    public mPlayerControl _Player_Object_1;
    public GameObject _Color_Panel;
    public GameObject _Color_Prefab;

    /// <summary>
    /// Set true once the team info panel is built, and false when creation finishes through
    /// ConfirmCreation or a successful ClickLoadAtStart.
    /// </summary>
    public bool isFreshLaunchOpen;

    /// <summary>
    /// Holds Enter_Name, the first enum member, until a panel method assigns it.
    /// </summary>
    private _TEAM_CREATION_STATE _State;

	// Use this for initialization
	void Awake ()
    {
        instance = this;

        // Both creation panels start hidden and only appear through OpenTeamInfoPanel or
        // OpenDraftPlayerPanel.
        HideAllWindows();
	}

    public void StartNewTeam ()
    {
        // OpenTeamInfoPanel indexes the unlocked-color list with these, so each default must be
        // below that list's Count.
        _Primary_Index = GameController.instance._Color_Manager._Default_Primary;
        _Secondary_Index = GameController.instance._Color_Manager._Default_Secondary;
        _Base_Index = GameController.instance._Color_Manager._Default_Base;

        OpenTeamInfoPanel();

        // Shows the shop button and turns the sync widget into a "Load" button, so a player on the
        // creation screen can pull an existing save instead of building a team.
        MainMenuController.instance._Shop_Button.SetActive(true);

        MainMenuController.instance._Sync_Info._Load_Game_Obj.SetActive(true);
        MainMenuController.instance._Sync_Info.SetMenuText("Load");
        MainMenuController.instance._Sync_Info.Button_Icon.gameObject.SetActive(true);
    }

    public void ConfirmTeamInformation ()
    {
        // The display name starts out equal to the typed name. The abbreviation is copied as
        // typed, with no length check in this method.
        GameController.instance._Team_Data._Name = _Team_Name.text;
        GameController.instance._Team_Data._Display_Name = _Team_Name.text;
        GameController.instance._Team_Data._Abbrevation = _Team_Abbrevation.text;

        OpenDraftPlayerPanel();
    }

    /// <summary>
    /// Proceeds only when all ten roster slots (three attackers, three defenders, three middies and
    /// a goalie) have non-empty names. It then sets the rating to 500, rebuilds the player list and
    /// saves; with any name empty it changes nothing.
    /// </summary>
    public void ConfirmPlayerDraft ()
    {
        // Check if there are 10 players here
        if (GameController.instance._Team_Data.Attacker_1._Name.Length == 0 ||
            GameController.instance._Team_Data.Defender_1._Name.Length == 0 ||
            GameController.instance._Team_Data.Middie_1._Name.Length == 0 ||
            GameController.instance._Team_Data.Attacker_2._Name.Length == 0 ||
            GameController.instance._Team_Data.Defender_2._Name.Length == 0 ||
            GameController.instance._Team_Data.Middie_2._Name.Length == 0 ||
            GameController.instance._Team_Data.Attacker_3._Name.Length == 0 ||
            GameController.instance._Team_Data.Defender_3._Name.Length == 0 ||
            GameController.instance._Team_Data.Middie_3._Name.Length == 0 ||
            GameController.instance._Team_Data.Goalie._Name.Length == 0)
        {
        }
        else
        {
            GameController.instance._Team_Data._Rating = 500;
            GameController.instance._Team_Data.RefreshPlayerList();
            mDataManager.instance.SaveTeamData();
        }
    }

    public _TEAM_CREATION_STATE GetState ()
    {
        return _State;
    }

    public void ConfirmCreation ()
    {
        // The team is saved once here with rating 0, and again at the end after colors, uniforms,
        // icon and jerseys are applied and positions updated.
        GameController.instance._Team_Data._Rating = 0;
        GameController.instance._Team_Data.RefreshPlayerList();
        mDataManager.instance.SaveTeamData();

        // The stored colors come from the swatch Images rather than the indices, so whatever
        // ClickColor last showed is what gets saved, together with its hex text from colorToHex.
        GameController.instance._Team_Data._Base_Uniform_Color = _Color_Base.color;
        GameController.instance._Team_Data._Base_Hex = mConstants.colorToHex(GameController.instance._Team_Data._Base_Uniform_Color);

        GameController.instance._Team_Data._Primary_Uniform_Color = _Color_Primary.color;
        GameController.instance._Team_Data._Primary_Hex = mConstants.colorToHex(GameController.instance._Team_Data._Primary_Uniform_Color);

        GameController.instance._Team_Data._Secondary_Uniform_Color = _Color_Secondary.color;
        GameController.instance._Team_Data._Secondary_Hex = mConstants.colorToHex(GameController.instance._Team_Data._Secondary_Uniform_Color);

        // Uniforms
        GameController.instance._Team_Data._Upper_Uniform_ID = mCustomizeDataManager.instance._DEFAULT_SET;
        GameController.instance._Team_Data._Lower_Uniform_ID = mCustomizeDataManager.instance._DEFAULT_SET;
        GameController.instance._Team_Data._Head_Uniform_ID = mCustomizeDataManager.instance._DEFAULT_SET;
        GameController.instance._Team_Data._Stick_Uniform_ID = mCustomizeDataManager.instance._DEFAULT_SET;

        // Player Icon
        GameController.instance._Team_Data._Team_Flag_ID = mDataManager.instance.GetAllIcons()[0]._ID;
        // The flag is the first entry of GetAllIcons, so that list must not be empty. The same ID
        // is assigned again inside the call and marked unlocked.
        mDataManager.instance.SetIconUnLocked(GameController.instance._Team_Data._Team_Flag_ID = mDataManager.instance.GetAllIcons()[0]._ID, true);

        mDataManager.instance.SetTeamCreated();

        // Jersey
        List<int> _Num = new List<int>();
        // Draws ten distinct numbers in 0 to 99, since the integer Random.Range excludes its upper
        // bound. A repeat decrements i so that slot is drawn again; for example, draws of 7, 42
        // and 7 leave [7, 42] and the third slot is retried.
        for (int i = 0; i < 10; i++)
        {
            int _Candidate = Random.Range(0, 100);

            // If already contained, re iterate
            if (_Num.Contains(_Candidate))
            {
                i--;
            }
            else
            {
                _Num.Add(_Candidate);
            }
        }

        // List positions map to roster order: 0 to 2 are the first attacker, defender and middie,
        // 3 to 5 the second group, 6 to 8 the third, and 9 the goalie.
        GameController.instance._Team_Data.Attacker_1._Jersey_Number = _Num[0];
        GameController.instance._Team_Data.Defender_1._Jersey_Number = _Num[1];
        GameController.instance._Team_Data.Middie_1._Jersey_Number = _Num[2];

        GameController.instance._Team_Data.Attacker_2._Jersey_Number = _Num[3];
        GameController.instance._Team_Data.Defender_2._Jersey_Number = _Num[4];
        GameController.instance._Team_Data.Middie_2._Jersey_Number = _Num[5];

        GameController.instance._Team_Data.Attacker_3._Jersey_Number = _Num[6];
        GameController.instance._Team_Data.Defender_3._Jersey_Number = _Num[7];
        GameController.instance._Team_Data.Middie_3._Jersey_Number = _Num[8];

        GameController.instance._Team_Data.Goalie._Jersey_Number = _Num[9];

        mDataManager.instance.UpdateTeamPositions();
        mDataManager.instance.SaveTeamData();
        
        // Hides the preview player and both panels, then sets COMPLETE so later card clicks no
        // longer go to the draft UI.
        _Player_Object_1.gameObject.SetActive(false);

        isFreshLaunchOpen = false;

        MainMenuController.instance.OpenUI();

        HideAllWindows();

        _State = _TEAM_CREATION_STATE.COMPLETE;
    }

    public void ClickLoadAtStart ()
    {
        // Only after the load reports success through _Last_Load_Status does this close creation
        // the way ConfirmCreation does; otherwise the creation screens stay open.
        mPGSManager.instance.CloudLoadGame();

        if (mPGSManager.instance._Last_Load_Status)
        {
            mDataManager.instance.SaveTeamData();
            mDataManager.instance.UpdateTeamPositions();

            _Player_Object_1.gameObject.SetActive(false);

            isFreshLaunchOpen = false;

            MainMenuController.instance.OpenUI();

            HideAllWindows();

            _State = _TEAM_CREATION_STATE.COMPLETE;
            mDataManager.instance.SetTeamCreated();
        }
    }

    public void OpenTeamInfoPanel ()
    {
        HideAllWindows();

        // Hides the menu background and control button so only this panel and the 3D preview are
        // visible.
        MainMenuController.instance._Background.SetActive(false);
        MainMenuController.instance._Control_Button.gameObject.SetActive(false);
        

        _State = _TEAM_CREATION_STATE.Enter_Name;

        _Team_Info_Obj.SetActive(true);

        // Add a starting stick
        if (_Player_Object_1.GetStick() == null)
        {
            // The stick is added only when none exists, and its scale is reset to one, so
            // reopening the panel does not add a second stick.
            _Player_Object_1.AddStick("Stick");
            _Player_Object_1.GetStick().gameObject.transform.localScale = new Vector3(1, 1, 1);
        }

        // Set Data
        List<mColorData> _Unlocked = GameController.instance._Color_Manager.GetUnlockedColors();

        // Indexes the unlocked list directly, which throws if a stored index is at or past its
        // Count.
        _Color_Primary.color = _Unlocked[_Primary_Index]._Color;
        _Color_Secondary.color = _Unlocked[_Secondary_Index]._Color;
        _Color_Base.color = _Unlocked[_Base_Index]._Color;

        _Player_Object_1.SetPrimaryColor(_Unlocked[_Primary_Index]._Color);
        _Player_Object_1.SetSecondaryColor(_Unlocked[_Secondary_Index]._Color);
        _Player_Object_1.SetBaseColor(_Unlocked[_Base_Index]._Color);

        // Frames the preview player from the single-render anchor; OpenDraftPlayerPanel later
        // moves the camera to the card-select anchor.
        Camera.main.transform.position = GameController.instance._Render_Camear_Single.position;
        Camera.main.transform.eulerAngles = GameController.instance._Render_Camear_Single.eulerAngles;

        _Player_Object_1.gameObject.SetActive(true);

        // Dresses the preview with the same default set index that ConfirmCreation stores as the
        // uniform IDs.
        _Player_Object_1.SetHeadMaterial(mCustomizeDataManager.instance._Helmet_Sets[mCustomizeDataManager.instance._DEFAULT_SET].GetMaterial());
        _Player_Object_1.SetUpperMaterial(mCustomizeDataManager.instance._Upper_Sets[mCustomizeDataManager.instance._DEFAULT_SET].GetMaterial());
        _Player_Object_1.SetLowerMaterial(mCustomizeDataManager.instance._Lower_Sets[mCustomizeDataManager.instance._DEFAULT_SET].GetMaterial());
        _Player_Object_1.SetStickMaterial(mCustomizeDataManager.instance._Stick_Sets[mCustomizeDataManager.instance._DEFAULT_SET].GetMaterial());

        for (int i = 0; i < _Unlocked.Count; i++)
        {
            // Each button is parented under the grid and given index i, which ClickColor uses to
            // index the same unlocked list. Scale and local z are reset after SetParent.
            GameObject _Color = Instantiate(_Color_Prefab);
            mUIColorButton _Button = _Color.GetComponent<mUIColorButton>();
            _Button.SetData(_Unlocked[i], i);

            _Color_Buttons.Add(_Button);

            _Button.transform.SetParent(_Grid.gameObject.transform);
            _Button.transform.localScale = Vector3.one;
            _Button.transform.localPosition = new Vector3(_Button.transform.localPosition.x, _Button.transform.localPosition.y, 0);
            _Button._Index_ID = i;
        }

        isFreshLaunchOpen = true;

        // Base is the slot selected when the panel opens, with the highlight placed on its swatch.
        ClickBaseColor();

        MainMenuController.instance.SetAnimationData();
    }

    public void OpenDraftPlayerPanel ()
    {
        HideAllWindows();

        // The draft shows cards rather than the preview player, so the camera moves to the card
        // anchor and the player is hidden.
        Camera.main.transform.position = GameController.instance._Render_Card_Select.position;
        Camera.main.transform.eulerAngles = GameController.instance._Render_Card_Select.eulerAngles;

        _State = _TEAM_CREATION_STATE.Draft_Players;

        // Opened while _State is Draft_Players, the value that mCardUI checks to route card clicks
        // here.
        mCreateTeamDraftUI.instance.Open();

        _Player_Object_1.gameObject.SetActive(false);

        _Draft_Obj.SetActive(true);
    }

    public void HideAllWindows ()
    {
        _Team_Info_Obj.SetActive(false);
        _Draft_Obj.SetActive(false);
    }

    public void ClickColor (mUIColorButton _ButtonClicked)
    {
        // Writes the clicked button's index into the slot chosen by _Color_Type, then refreshes
        // that swatch and recolors the preview. For example, with PRIMARY selected, clicking
        // button 4 sets _Primary_Index to 4 and the primary swatch to entry 4 of the unlocked
        // list.
        List<mColorData> _Unlocked = GameController.instance._Color_Manager.GetUnlockedColors();

        if (_Color_Type == COLOR_TYPE.BASE)
        {
            _Base_Index = _ButtonClicked._Index_ID;
            _Color_Base.color = _Unlocked[_Base_Index]._Color;
            _Player_Object_1.SetBaseColor(_Color_Base.color); 
        }
        else if (_Color_Type == COLOR_TYPE.PRIMARY)
        {
            _Primary_Index = _ButtonClicked._Index_ID;
            _Color_Primary.color = _Unlocked[_Primary_Index]._Color;
            _Player_Object_1.SetPrimaryColor(_Color_Primary.color);
        }
        else
        {
            _Secondary_Index = _ButtonClicked._Index_ID;
            _Color_Secondary.color = _Unlocked[_Secondary_Index]._Color;
            _Player_Object_1.SetSecondaryColor(_Color_Secondary.color);
        }
    }

    public void ClickBaseColor ()
    {
        // The three Click*Color methods only change the target slot and move the highlight onto
        // its swatch. No color changes until ClickColor runs.
        _Color_Type = COLOR_TYPE.BASE;
        _Highlight.transform.position = _Color_Base.transform.position;
    }

    public void ClickPrimaryColor ()
    {
        _Color_Type = COLOR_TYPE.PRIMARY;
        _Highlight.transform.position = _Color_Primary.transform.position;
    }
    
    public void ClickSecondaryColor ()
    {
        _Color_Type = COLOR_TYPE.SECONDARY;
        _Highlight.transform.position = _Color_Secondary.transform.position;
    }
}
