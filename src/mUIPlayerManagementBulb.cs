/*
 * Fills one player card with a name, position code, jersey number, layered headshot, rarity frame,
 * stat lines and a rounded-down average rating. Several labels are optional: null label fields are
 * skipped, and whether _TXT_SPEED is set picks between the full card frames and the half-card
 * frames. Clicks go to mPlayerManagementUI, and the swap and sell buttons are enabled only for
 * roster players.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class mUIPlayerManagementBulb : MonoBehaviour
{
    public Image _Container, _Headshot_Img, _Headshot_Hair, _Headshot_Beard, _Object;
    public Text _Name_Label, _Player_Number, _Player_Position, _TXT_SPEED, _TEXT_STR, _TXT_RCT,
        _TXT_SHO, _TXT_PAS, _TXT_HND, _Total_Rating;

    public mUIPlayerManagementBulb _LAST_REF;

    public GameObject _Selection_Glow;

    private mPlayerData _Data;

    public bool isInRoster;

    /// <summary>
    /// Turns the card so its forward and up axes match the given transform's rotation, making it
    /// face the same way as that camera.
    /// </summary>
    public void SetFaceCamera(Transform _Transform)
    {
        transform.LookAt(transform.position + _Transform.rotation * Vector3.forward, _Transform.rotation * Vector3.up);
    }

    public mPlayerData GetData()
    {
        return _Data;
    }
    
    public void SetData(mPlayerData n_Data, bool truncate)
    {
        // _Data is stored before the early return, so GetData returns the player even when nothing
        // was drawn.
        _Data = n_Data;

        // If the data manager has not initialized. 
        if(!mDataManager.instance.isTeamCreated())
        {
            // Until a team exists, the labels, headshot and frame are left as they were.
            return;
        }

        // Name:
        if (truncate)
        {
            // The truncated form shortens the first name to an initial; see SetName.
            SetName(n_Data._Display_Name);
        }
        else
        {
            _Name_Label.text = _Data._Display_Name;
        }
        

        // Position: 
        string _Letter = string.Empty;
        // Each group has three enum slots; anything not matched as attacker, defender or
        // midfielder, including the goalie, falls through to GOL.
        if (_Data._Position == mFormationManager.Position_Names.Attacker_1 || _Data._Position == mFormationManager.Position_Names.Attacker_2 || _Data._Position == mFormationManager.Position_Names.Attacker_3)
        {
            _Letter = "ATK";
        }
        else if (_Data._Position == mFormationManager.Position_Names.Defender_1 || _Data._Position == mFormationManager.Position_Names.Defender_2 || _Data._Position == mFormationManager.Position_Names.Defender_3)
        {
            _Letter = "DEF";
        }
        else if (_Data._Position == mFormationManager.Position_Names.Midfielder_1 || _Data._Position == mFormationManager.Position_Names.Midfielder_2 || _Data._Position == mFormationManager.Position_Names.Midfielder_3)
        {
            _Letter = "MID";
        }
        else
        {
            _Letter = "GOL";
        }

        // Set the positions and Jersey Number. 
        if(_Player_Position != null)
            _Player_Position.text = _Letter;
        if (_Player_Number != null)
            _Player_Number.text = _Data._Jersey_Number.ToString();


        // Headshot.
        _Headshot_Img.sprite = mHeadshotManager.instance.GetHead(_Data._Headshot_ID);
        // One hair colour tints both the hair and beard layers.
        Color _Hair_Color = mHeadshotManager.instance.GetHairColor(_Data._Hair_Color_ID);

        // Hair. 
        Sprite _Hair = mHeadshotManager.instance.GetHair(_Data._Hair_ID);
        
        // A null sprite from the headshot manager means no hair, so the layer is hidden rather
        // than drawn empty.
        if (_Hair != null)
        {
            _Headshot_Hair.gameObject.SetActive(true);
            _Headshot_Hair.sprite = _Hair;
            _Headshot_Hair.color = _Hair_Color;
        }
        else
        {
            _Headshot_Hair.gameObject.SetActive(false);
        }

        // Beard. 
        Sprite _Beard = mHeadshotManager.instance.GetBeard(_Data._Beard_ID);
       
        if (_Beard != null)
        {
            _Headshot_Beard.gameObject.SetActive(true);
            _Headshot_Beard.sprite = mHeadshotManager.instance.GetBeard(_Data._Beard_ID);
            _Headshot_Beard.color = _Hair_Color;
        }
        else
        {
            _Headshot_Beard.gameObject.SetActive(false);
        }

        // Set the BULB animation. 
        if (_TXT_SPEED != null)
        {
            // Whenever _TXT_SPEED is set, the other five stat labels are written without checks,
            // so they must be set too.
            _TXT_SPEED.text = "SPD: " + _Data.SPEED;
            _TEXT_STR.text = "STR: " + _Data.STRENGTH;
            _TXT_RCT.text = "RCT: " + _Data.REACTION;
            _TXT_SHO.text = "SHO: " + _Data.SHOOTING;
            _TXT_PAS.text = "PAS: " + _Data.PASSING;
            _TXT_HND.text = "HND: " + _Data.HANDLES;

            // Rarity 0 to 3 picks bronze, silver, gold and platinum; any other value, including
            // negatives, shows diamond.
            if(_Data._Rarity == 0)
            {
                _Object.sprite = mHeadshotManager.instance._Bronze;
            }
            else if (_Data._Rarity == 1)
            {
                _Object.sprite = mHeadshotManager.instance._Silver;
            }
            else if (_Data._Rarity == 2)
            {
                _Object.sprite = mHeadshotManager.instance._Gold;
            }
            else if (_Data._Rarity == 3)
            {
                _Object.sprite = mHeadshotManager.instance._Platinum;
            }
            else
            {
                _Object.sprite = mHeadshotManager.instance._Diamond;
            }
        }
        else
        {
            if (_Data._Rarity == 0)
            {
                _Object.sprite = mHeadshotManager.instance.half_Bronze;
            }
            else if (_Data._Rarity == 1)
            {
                _Object.sprite = mHeadshotManager.instance.half_Silver;
            }
            else if (_Data._Rarity == 2)
            {
                _Object.sprite = mHeadshotManager.instance.half_Gold;
            }
            else if (_Data._Rarity == 3)
            {
                _Object.sprite = mHeadshotManager.instance.half_Platinum;
            }
            else
            {
                _Object.sprite = mHeadshotManager.instance.half_Diamond;
            }
        }

        // Total Rating. 
        if(_Total_Rating != null)
        {
            // Dividing by 6f averages in floating point, then the cast drops the fraction: stats
            // 70, 80, 65, 90, 75 and 60 sum to 440, giving 73.33 and a shown 73.
            int _Avg_Rating = (int)((_Data.SPEED + _Data.STRENGTH + _Data.REACTION + _Data.SHOOTING + _Data.PASSING + _Data.HANDLES) / 6f);
            _Total_Rating.text = _Avg_Rating.ToString();
        }
    }

    public void OnClick()
    {
        // Check if there is another player already selected. 
        mPlayerManagementUI.instance.ClickPlayerButton(this);

        // Swap and sell stay enabled only after a click on a card whose isInRoster is true; any
        // other card disables both.
        if(isInRoster)
        {
            mPlayerManagementUI.instance._Swap_Button.interactable = true;
            mPlayerManagementUI.instance._Sell_Button.interactable = true;
        }
        else
        {
            mPlayerManagementUI.instance._Swap_Button.interactable = false;
            mPlayerManagementUI.instance._Sell_Button.interactable = false;
        }
    }
    
    public void Select()
    {
        
    }

    public void Deselect()
    {
    }

    /// <summary>
    /// Keeps the first character as an upper-case initial with a dot, drops the rest of the first
    /// word and keeps everything after the first space: "john smith" becomes "J. smith", and "Pele"
    /// becomes "P. ". The name needs at least one character, since index 0 is read.
    /// </summary>
    public void SetName(string _Name)
    {
        bool _After_First_Space = false;
        char[] _Char_Array = _Name.ToCharArray();

        string _First_Initial = _Char_Array[0].ToString().ToUpper() + ".";
        string _Rest = string.Empty;

        for (int i = 1; i < _Char_Array.Length; i++)
        {
            if (!_After_First_Space)
            {
                if (_Char_Array[i].ToString() == " ")
                {
                    _After_First_Space = true;
                }
            }
            else
            {
                _Rest = _Rest + _Char_Array[i];
            }
        }

        _Name_Label.text = _First_Initial + " " + _Rest;
    }
}
