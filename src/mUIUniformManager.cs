/*
 * Drives the uniform customization screen around a preview player model. Start builds a palette of
 * color buttons from the unlocked colors. OpenUI copies the team's saved part IDs and colors onto
 * the model, the previews and four sliders, and points the menu's control button at
 * OnClickBackCustomize. Slider changes, the lock toggle and random picks move the four part
 * indices, and palette clicks recolor whichever channel ClickBase, ClickPrimary or ClickSecondary
 * last chose. The back handler commits everything to team data only when all four chosen parts are
 * unlocked; otherwise it shows the leave popup.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class mUIUniformManager : MonoBehaviour
{
    public static mUIUniformManager instance;
    public GameObject _Obj;
    public GameObject _Leave_Popup;
    public Transform _Uniform_View;
    /// <summary>
    /// Start fills this list in the order of the unlocked color list, so a button's position here
    /// equals the index passed to its SetData.
    /// </summary>
    public List<mUIColorButton> Color_Buttons = new List<mUIColorButton>();

    /// <summary>
    /// _Highlight marks the palette button of the active channel, and _Highlight_Base marks that
    /// channel's preview swatch; both are reparented and re-centered on each channel or color
    /// click.
    /// </summary>
    public RectTransform _Highlight;
    public RectTransform _Highlight_Base;

    public GameObject _Color_Panel;
    public GameObject _Color_Prefab;
    public GameObject _Unlock_1,_Unlock_2,_Unlock_3,_Unlock_4;
    public Text _Unlock_1_Text, _Unlock_2_Text, _Unlock_3_Text, _Unlock_4_Text;

    public mPlayerControl _Player_Object_1;
    UNIFORM_PART _Active_Part = UNIFORM_PART.UPPER;
    UNIFORM_CHANNEL _Active_Channel = UNIFORM_CHANNEL.BASE;

    /// <summary>
    /// The part indices index the mCustomizeDataManager set lists and must stay below each list's
    /// Count. The three color indices are palette positions that only ClickColor changes, so they
    /// start at 0.
    /// </summary>
    int upper_Index = 0, lower_Index = 0, head_Index = 0, stick_Index = 0,base_Index = 0, primary_Index = 0, secondary_Index = 0;

    public Image _Base_Preview, _Primary_Preview, _Secondary_Preivew;
    public Image _Slide_Lock_Img;
    public Sprite _Unlock_Image,_Lock_Image;

    public mCustomizeSlider _Upper_Slider, _Lower_Slider, _Head_Slider, _Stick_Slider;
    public GridLayoutGroup _Grid;
    float _Grid_Width, _Grid_Height;

    /// <summary>
    /// When true, changing any part copies its index to all four parts through SynchAllFields.
    /// </summary>
    bool isLocked;

    int _Color_Pallet_Index = 0;
    private void Awake()
    {
        instance = this;
        _Obj.SetActive(false);
        // Captured once so that CloseUI can restore this facing after the user drags the model.
        _Start_Rotation = _Player_Object_1.gameObject.transform.eulerAngles;
        _Leave_Popup.SetActive(false);
    }
    // Use this for initialization
    void Start()
    {
        // Start runs once per object, so the palette holds only the colors unlocked when the
        // screen first starts.
        List<mColorData> _Prefab_Color_List = GameController.instance._Color_Manager.GetUnlockedColors();
        _Grid_Width = (_Grid.gameObject.GetComponent<RectTransform>().rect.width / 4) - 4;
        _Grid_Height = _Grid_Width;
        for (int i = 0; i < _Prefab_Color_List.Count; i++)
        {
            GameObject _Obj_Clone = Instantiate(_Color_Prefab) as GameObject;
            mUIColorButton _Color_BTN = _Obj_Clone.GetComponent<mUIColorButton>();
            // SetParent keeps the world transform by default, so the clone's scale and position
            // are reset below to sit as a normal grid cell.
            _Color_BTN.gameObject.transform.SetParent(_Grid.gameObject.transform);
            // i becomes the button's _Index_ID, which ClickColor later uses to find the button in
            // Color_Buttons.
            _Color_BTN.SetData(_Prefab_Color_List[i], i);
            Color_Buttons.Add(_Color_BTN);
            _Obj_Clone.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
            _Obj_Clone.transform.localPosition = Vector3.zero;
        }
    }
    public void DragCharacter()
    {

        // Turns the model about Y against the horizontal mouse motion, scaled by frame time; for
        // example Mouse X 0.5 at 0.02 s turns it by -2 degrees.
        _Player_Object_1.gameObject.transform.Rotate(new Vector3(0.0f, -Input.GetAxis("Mouse X"), 0) * Time.deltaTime * 200);
    }
    public Vector3 _Start_Rotation;
    public void OpenUI()
    {

        _Obj.SetActive(true);

        _Player_Object_1.gameObject.SetActive(true);

        // A stick is added if missing, so the stick lines below always have an object to show and
        // scale.
        if (_Player_Object_1.GetStick() == null)
        {
            _Player_Object_1.AddStick("Stick");
        }
        _Player_Object_1.GetStick().gameObject.SetActive(true);
        _Player_Object_1.GetStick().gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
        // The model and the main camera move to the single-player render points, so the preview is
        // framed the same way each time.
        _Player_Object_1.transform.position = GameController.instance._Render_Player_Single.position;
        _Player_Object_1.transform.eulerAngles = GameController.instance._Render_Player_Single.eulerAngles;

        MainMenuController.instance._Menu_Label.text = "Customize Uniform";

        // Clearing first keeps handlers from earlier screens from also running on this button.
        MainMenuController.instance._Control_Button.onClick.RemoveAllListeners();
        MainMenuController.instance._Control_Button.onClick.AddListener(OnClickBackCustomize);
        Camera.main.transform.position = GameController.instance._Render_Camear_Single.position;
        Camera.main.transform.eulerAngles = GameController.instance._Render_Camear_Single.eulerAngles;

        // The saved IDs are used directly as list indices, so each must lie within its set's range
        // or the lookups below throw.
        upper_Index = GameController.instance._Team_Data._Upper_Uniform_ID;
        lower_Index = GameController.instance._Team_Data._Lower_Uniform_ID;
        head_Index = GameController.instance._Team_Data._Head_Uniform_ID;
        stick_Index = GameController.instance._Team_Data._Stick_Uniform_ID;

        _Base_Preview.color = mConstants.hexToColor(GameController.instance._Team_Data._Base_Hex);
        _Primary_Preview.color = mConstants.hexToColor(GameController.instance._Team_Data._Primary_Hex);
        _Secondary_Preivew.color = mConstants.hexToColor(GameController.instance._Team_Data._Secondary_Hex);

        _Player_Object_1.SetUpperMaterial(mCustomizeDataManager.instance._Upper_Sets[upper_Index].GetMaterial());
        _Player_Object_1.SetLowerMaterial(mCustomizeDataManager.instance._Lower_Sets[lower_Index].GetMaterial());
        _Player_Object_1.SetHeadMaterial(mCustomizeDataManager.instance._Helmet_Sets[head_Index].GetMaterial());
        _Player_Object_1.SetStickMaterial(mCustomizeDataManager.instance._Stick_Sets[stick_Index].GetMaterial());

        _Player_Object_1.SetBaseColor(_Base_Preview.color);
        _Player_Object_1.SetPrimaryColor(_Primary_Preview.color);
        _Player_Object_1.SetSecondaryColor(_Secondary_Preivew.color);

        // Each slider gets its position, the total count and the part's name; SetFunction below
        // then hands each slider its part's update method.
        _Upper_Slider.SetSlider(upper_Index, mCustomizeDataManager.instance._Upper_Sets.Count, mCustomizeDataManager.instance._Upper_Sets[upper_Index]._Name);
        _Lower_Slider.SetSlider(lower_Index, mCustomizeDataManager.instance._Lower_Sets.Count, mCustomizeDataManager.instance._Lower_Sets[lower_Index]._Name);
        _Head_Slider.SetSlider(head_Index, mCustomizeDataManager.instance._Helmet_Sets.Count, mCustomizeDataManager.instance._Helmet_Sets[head_Index]._Name);
        _Stick_Slider.SetSlider(stick_Index, mCustomizeDataManager.instance._Stick_Sets.Count, mCustomizeDataManager.instance._Stick_Sets[stick_Index]._Name);

        _Upper_Slider.SetFunction(UpdateUpperSlider);
        _Lower_Slider.SetFunction(UpdateLowerSlider);
        _Head_Slider.SetFunction(UpdateHeadSlider);
        _Stick_Slider.SetFunction(UpdateStickSlider);

        // ClickBase makes BASE the active channel; it indexes Color_Buttons, so the palette needs
        // at least one button. Its highlight is hidden again below.
        ClickBase();
        // The unlock badges start hidden even if a loaded part is locked; they update only when a
        // part changes.
        _Unlock_1.SetActive(false);
        _Unlock_2.SetActive(false);
        _Unlock_3.SetActive(false);
        _Unlock_4.SetActive(false);
        MainMenuController.instance.SetAnimationData();
        _Highlight.gameObject.SetActive(false);
    }
    /// <summary>
    /// Each buy button opens the buy popup for its part's current index if the game is bought, and
    /// opens the shop otherwise.
    /// </summary>
    public void ClickHeadBuy()
    {
        if (mDataManager.instance.IsGameBought())
        {
            mUIBuyItemPopUp.instance.OpenUIJersey(head_Index, mUIBuyItemPopUp._BUY_TYPE.HELM);
        }
        else
        {
            mUIShop.instance.Open();
        }
    }
    public void ClickUpperBuy()
    {
        if (mDataManager.instance.IsGameBought())
        {
            mUIBuyItemPopUp.instance.OpenUIJersey(upper_Index, mUIBuyItemPopUp._BUY_TYPE.UPPER);
        }
        else
        {
            mUIShop.instance.Open();
        }
    }
    public void ClickLowerBuy()
    {
        if (mDataManager.instance.IsGameBought())
        {
            mUIBuyItemPopUp.instance.OpenUIJersey(lower_Index, mUIBuyItemPopUp._BUY_TYPE.LOWER);
        }
        else
        {
            mUIShop.instance.Open();
        }
    }
    public void ClickStickBuy()
    {
        if (mDataManager.instance.IsGameBought())
        {
            mUIBuyItemPopUp.instance.OpenUIJersey(stick_Index, mUIBuyItemPopUp._BUY_TYPE.STICK);
        }
        else
        {
            mUIShop.instance.Open();
        }
    }
    public void ClickLockToggle()
    {
        isLocked = !isLocked;
        if(isLocked)
        {
            _Slide_Lock_Img.sprite = _Lock_Image;
            // Locking copies the helmet index to every part; for example head 2 and upper 5 both
            // become 2.
            SynchAllFields(head_Index);
        }
        else
        {
            _Slide_Lock_Img.sprite = _Unlock_Image;
        }
    }
    /// <summary>
    /// Reverts all four parts to the saved IDs before leaving; the lock is held off meanwhile, so
    /// each part gets its own saved ID.
    /// </summary>
    public void LeaveWithoutSaving()
    {
        bool locked = isLocked;
        isLocked = false;
        UpdateHeadSlider(GameController.instance._Team_Data._Head_Uniform_ID);
        UpdateUpperSlider(GameController.instance._Team_Data._Upper_Uniform_ID);
        UpdateLowerSlider(GameController.instance._Team_Data._Lower_Uniform_ID);
        UpdateStickSlider(GameController.instance._Team_Data._Stick_Uniform_ID);
        isLocked = locked;
        // Only part IDs are reverted; the preview colors stay and are committed by the back
        // handler. If a saved part is itself locked, the leave popup shows again.
        OnClickBackCustomize();
    }
    public void CloseBackPopUp()
    {
        _Leave_Popup.SetActive(false);
    }
    /// <summary>
    /// Commits the edited uniform and leaves the screen, but only if every chosen part is unlocked;
    /// otherwise it shows the leave popup and writes nothing.
    /// </summary>
    void OnClickBackCustomize()
    {
        //check if items are free;
        if(!mCustomizeDataManager.instance._Helmet_Sets[head_Index].isUnlocked() ||
            !mCustomizeDataManager.instance._Upper_Sets[upper_Index].isUnlocked() ||
            !mCustomizeDataManager.instance._Lower_Sets[lower_Index].isUnlocked() ||
            !mCustomizeDataManager.instance._Stick_Sets[stick_Index].isUnlocked())
        {
            _Leave_Popup.gameObject.SetActive(true);
            return;
        }
        // Part IDs and colors reach team data only here; ClickColor has already written the hex
        // strings, and they are written again from the previews below.
        GameController.instance._Team_Data._Head_Uniform_ID = head_Index;
        GameController.instance._Team_Data._Upper_Uniform_ID = upper_Index;
        GameController.instance._Team_Data._Lower_Uniform_ID = lower_Index;
        GameController.instance._Team_Data._Stick_Uniform_ID = stick_Index;

        GameController.instance._Team_Data._Base_Uniform_Color = _Base_Preview.color;
        GameController.instance._Team_Data._Primary_Uniform_Color = _Primary_Preview.color;
        GameController.instance._Team_Data._Secondary_Uniform_Color = _Secondary_Preivew.color;

        GameController.instance._Team_Data._Base_Hex = mConstants.colorToHex(_Base_Preview.color);
        GameController.instance._Team_Data._Primary_Hex = mConstants.colorToHex(_Primary_Preview.color);
        GameController.instance._Team_Data._Secondary_Hex = mConstants.colorToHex(_Secondary_Preivew.color);

        mMenuTransitions.instance.UniformManagementToTeam();
    }
    public void CloseUI()
    {
        _Obj.SetActive(false);
        _Leave_Popup.SetActive(false);
        _Player_Object_1.gameObject.SetActive(false);
        // Saves the team's logo data under mDataManager._TEAM_ID each time the screen closes.
        GameController.instance._Team_Data.SaveTeamLogoData(mDataManager._TEAM_ID);

        // The rotation is reset after the model is hidden, which undoes any DragCharacter turning
        // before the next OpenUI.
        _Player_Object_1.gameObject.transform.eulerAngles = _Start_Rotation;
    }
    /// <summary>
    /// Selects the color slot that a palette click fills; ClickBase, ClickPrimary and
    /// ClickSecondary set it.
    /// </summary>
    public enum UNIFORM_CHANNEL
    {
        BASE,PRIMARY,SECONDARY
    }
    /// <summary>
    /// Each channel click points the palette highlight at the color last chosen for that channel
    /// and the base highlight at its preview swatch; reparenting plus a zero local position centers
    /// each on its new parent.
    /// </summary>
    public void ClickPrimary()
    {
        _Active_Channel = UNIFORM_CHANNEL.PRIMARY;
        _Highlight.gameObject.transform.SetParent(Color_Buttons[primary_Index].gameObject.transform);
        _Highlight.localPosition = new Vector3(0f, 0f, 0f);
        _Highlight_Base.gameObject.transform.SetParent(_Primary_Preview.gameObject.transform);
        _Highlight_Base.localPosition = new Vector3(0f, 0f, 0f);
        _Highlight.gameObject.SetActive(true);
    }
    public void ClickSecondary()
    {
        _Active_Channel = UNIFORM_CHANNEL.SECONDARY;
        _Highlight.gameObject.transform.SetParent(Color_Buttons[secondary_Index].gameObject.transform);
        _Highlight.localPosition = new Vector3(0f, 0f, 0f);
        _Highlight_Base.gameObject.transform.SetParent(_Secondary_Preivew.gameObject.transform);
        _Highlight_Base.localPosition = new Vector3(0f, 0f, 0f);
        _Highlight.gameObject.SetActive(true);
    }
    public void ClickBase()
    {
        _Active_Channel = UNIFORM_CHANNEL.BASE;
        _Highlight.gameObject.transform.SetParent(Color_Buttons[base_Index].gameObject.transform);
        _Highlight.localPosition = new Vector3(0f, 0f, 0f);

        _Highlight_Base.gameObject.transform.SetParent(_Base_Preview.gameObject.transform);
        _Highlight_Base.localPosition = new Vector3(0f, 0f, 0f);
        _Highlight.gameObject.SetActive(true);
    }
    public void ClickColor(mUIColorButton _BTN)
    {
        // The active channel decides which slot the clicked color fills. Model, preview swatch and
        // team hex are set together, and the button's _Index_ID is kept so the highlight can find
        // that button again.
        switch (_Active_Channel)
        {
            case UNIFORM_CHANNEL.PRIMARY:
                _Player_Object_1.SetPrimaryColor(_BTN._Color._Color);
                _Primary_Preview.color = _BTN._Color._Color;
                GameController.instance._Team_Data._Primary_Hex = mConstants.colorToHex(_BTN._Color._Color);
                primary_Index = _BTN._Index_ID;
                _Highlight.gameObject.transform.SetParent(Color_Buttons[primary_Index].gameObject.transform);
                _Highlight.localPosition = new Vector3(0f, 0f, 0f);
                break;
            case UNIFORM_CHANNEL.SECONDARY:
                _Player_Object_1.SetSecondaryColor(_BTN._Color._Color);
                _Secondary_Preivew.color = _BTN._Color._Color;
                GameController.instance._Team_Data._Secondary_Hex = mConstants.colorToHex(_BTN._Color._Color);
                secondary_Index = _BTN._Index_ID;
                _Highlight.gameObject.transform.SetParent(Color_Buttons[secondary_Index].gameObject.transform);
                _Highlight.localPosition = new Vector3(0f, 0f, 0f);
                break;
            case UNIFORM_CHANNEL.BASE:
                _Player_Object_1.SetBaseColor(_BTN._Color._Color);
                _Base_Preview.color = _BTN._Color._Color;
                GameController.instance._Team_Data._Base_Hex = mConstants.colorToHex(_BTN._Color._Color);
                base_Index = _BTN._Index_ID;
                _Highlight.gameObject.transform.SetParent(Color_Buttons[base_Index].gameObject.transform);
                _Highlight.localPosition = new Vector3(0f, 0f, 0f);
                break;
        }
        // Shown here too because OpenUI hides the highlight until the first color click.
        _Highlight.gameObject.SetActive(true);
    }
    public void ClickRandom()
    {
        // Random.Range with int arguments excludes the upper bound, so each pick falls between 0
        // and Count - 1 of its own list.
        int _Rand_Helm = Random.Range(0, mCustomizeDataManager.instance._Helmet_Sets.Count);
        int _Rand_Upper = Random.Range(0, mCustomizeDataManager.instance._Upper_Sets.Count);
        int _Rand_Lower = Random.Range(0, mCustomizeDataManager.instance._Lower_Sets.Count);
        int _Rand_Stick = Random.Range(0, mCustomizeDataManager.instance._Stick_Sets.Count);

        // With the lock on, each call re-syncs all parts, so the stick's pick, applied last, ends
        // up on all four parts.
        UpdateHeadSlider(_Rand_Helm);
        UpdateUpperSlider(_Rand_Upper);
        UpdateLowerSlider(_Rand_Lower);
        UpdateStickSlider(_Rand_Stick);
    }
    /// <summary>
    /// All four part updates follow the same steps: store the index, swap the model's material,
    /// move the slider, show the unlock badge with the part's cost when it is locked or hide it
    /// otherwise, then sync all parts if the lock is on.
    /// </summary>
    public void UpdateUpperSlider(int val)
    {
        upper_Index = val;
        _Player_Object_1.SetUpperMaterial(mCustomizeDataManager.instance._Upper_Sets[upper_Index].GetMaterial());
        _Upper_Slider.SetSlider(upper_Index, mCustomizeDataManager.instance._Upper_Sets.Count, mCustomizeDataManager.instance._Upper_Sets[upper_Index]._Name);
        if (mCustomizeDataManager.instance._Upper_Sets[upper_Index].isUnlocked())
        {
            _Unlock_1.gameObject.SetActive(false);
        }
        else
        {
            _Unlock_1.gameObject.SetActive(true);
            // Cost text is written only in the per-part updates, never in SynchAllFields.
            _Unlock_1_Text.text = mCustomizeDataManager.instance._Upper_Sets[upper_Index]._Cost.ToString();
        }
        if (isLocked)
        {
            SynchAllFields(upper_Index);
        }
    }
    public void UpdateLowerSlider(int val)
    {
        lower_Index = val;
        _Player_Object_1.SetLowerMaterial(mCustomizeDataManager.instance._Lower_Sets[lower_Index].GetMaterial());
        _Lower_Slider.SetSlider(lower_Index, mCustomizeDataManager.instance._Lower_Sets.Count, mCustomizeDataManager.instance._Lower_Sets[lower_Index]._Name);
        if (mCustomizeDataManager.instance._Lower_Sets[lower_Index].isUnlocked())
        {
            _Unlock_2.gameObject.SetActive(false);
        }
        else
        {
            _Unlock_2.gameObject.SetActive(true);
            _Unlock_2_Text.text = mCustomizeDataManager.instance._Lower_Sets[lower_Index]._Cost.ToString();
        }
        if (isLocked)
        {
            SynchAllFields(lower_Index);
        }
    }
    public void UpdateHeadSlider(int val)
    {
        head_Index = val;
        _Player_Object_1.SetHeadMaterial(mCustomizeDataManager.instance._Helmet_Sets[head_Index].GetMaterial());
        _Head_Slider.SetSlider(head_Index, mCustomizeDataManager.instance._Helmet_Sets.Count, mCustomizeDataManager.instance._Helmet_Sets[head_Index]._Name);
        if (mCustomizeDataManager.instance._Helmet_Sets[head_Index].isUnlocked())
        {
            _Unlock_3.gameObject.SetActive(false);
        }
        else
        {
            _Unlock_3.gameObject.SetActive(true);
            _Unlock_3_Text.text = mCustomizeDataManager.instance._Helmet_Sets[head_Index]._Cost.ToString();
        }
        if (isLocked)
        {
            SynchAllFields(head_Index);
        }
    }
    public void UpdateStickSlider(int val)
    {
        stick_Index = val;
        _Player_Object_1.SetStickMaterial(mCustomizeDataManager.instance._Stick_Sets[stick_Index].GetMaterial());
        _Stick_Slider.SetSlider(stick_Index, mCustomizeDataManager.instance._Stick_Sets.Count, mCustomizeDataManager.instance._Stick_Sets[stick_Index]._Name);
        if(mCustomizeDataManager.instance._Stick_Sets[stick_Index].isUnlocked())
        {
            _Unlock_4.gameObject.SetActive(false);
        }
        else
        {
            _Unlock_4.gameObject.SetActive(true);
            _Unlock_4_Text.text = mCustomizeDataManager.instance._Stick_Sets[stick_Index]._Cost.ToString();
        }
        if (isLocked)
        {
            SynchAllFields(stick_Index);
        }
    }
    /// <summary>
    /// Each SetSlider that moves a slider fires its change event, which runs that part's own
    /// update, so the model materials and cost texts follow.
    /// </summary>
    public void SynchAllFields(int _VAL)
    {
        // Sets no materials and no cost text itself; it writes the shared index into all four
        // parts, then moves each slider and sets each unlock badge's visibility.
        stick_Index = lower_Index = upper_Index = head_Index = _VAL;
        _Head_Slider.SetSlider(head_Index, mCustomizeDataManager.instance._Helmet_Sets.Count, mCustomizeDataManager.instance._Helmet_Sets[head_Index]._Name);
        if (mCustomizeDataManager.instance._Helmet_Sets[head_Index].isUnlocked())
        {
            _Unlock_3.gameObject.SetActive(false);
        }
        else
        {
            _Unlock_3.gameObject.SetActive(true);
        }
        _Upper_Slider.SetSlider(upper_Index, mCustomizeDataManager.instance._Upper_Sets.Count, mCustomizeDataManager.instance._Upper_Sets[upper_Index]._Name);
        if (mCustomizeDataManager.instance._Upper_Sets[upper_Index].isUnlocked())
        {
            _Unlock_1.gameObject.SetActive(false);
        }
        else
        {
            _Unlock_1.gameObject.SetActive(true);
        }
        _Lower_Slider.SetSlider(lower_Index, mCustomizeDataManager.instance._Lower_Sets.Count, mCustomizeDataManager.instance._Lower_Sets[lower_Index]._Name);
        if (mCustomizeDataManager.instance._Lower_Sets[lower_Index].isUnlocked())
        {
            _Unlock_2.gameObject.SetActive(false);
        }
        else
        {
            _Unlock_2.gameObject.SetActive(true);
        }
        _Stick_Slider.SetSlider(stick_Index, mCustomizeDataManager.instance._Stick_Sets.Count, mCustomizeDataManager.instance._Stick_Sets[stick_Index]._Name);
        if (mCustomizeDataManager.instance._Stick_Sets[stick_Index].isUnlocked())
        {
            _Unlock_4.gameObject.SetActive(false);
        }
        else
        {
            _Unlock_4.gameObject.SetActive(true);
        }
    }
    public void RefreshAfterBuy()
    {
        // Re-runs each part update with its current index, so badges for items just bought are
        // hidden.
        UpdateHeadSlider(head_Index);
        UpdateUpperSlider(upper_Index);
        UpdateLowerSlider(lower_Index);
        UpdateStickSlider(stick_Index);
    }
    public enum UNIFORM_PART
    {
        HEAD, UPPER, LOWER, STICK
    }
}
