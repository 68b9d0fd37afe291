/*
 * Shows one player card. PopulateCard fills the name, six stat labels, headshot layers, rarity
 * frame and average rating from an mPlayerData, or blanks the card when given null. CLICK_CARD
 * sends a click to the team draft UI while team creation is in its draft step, and otherwise to
 * the recruitment manager if that popup is open. The selection methods tint the frame image to
 * mark a picked card.
 */
using UnityEngine;
using UnityEngine.UI;

public class mCardUI : MonoBehaviour
{
    public Text _Player_Name;
    public Text _Stat_Speed;
    public Text _Stat_Strength;
    public Text _Stat_Reaction_Time;
    public Text _Stat_Shooting;
    public Text _Stat_Passing;
    public Text _Stat_Handles;
    public mPlayerData _Data;

    public Image _Headshot_Img;

    public Image _Headshot_Hair;
    public Image _Headshot_Beard;

    public Image _Object;

    public Text _Total_Rating;

    public int BTN_ID = 1;

    public void CLICK_CARD ()
    {
        // The draft step takes priority: a click goes to recruitment only when creation is not
        // drafting and the recruitment popup is active, and otherwise it is ignored.
        if (FreshLaunchController.instance.GetState() == FreshLaunchController._TEAM_CREATION_STATE.Draft_Players)
        {
            mCreateTeamDraftUI.instance.ClickCard(this);
        }
        else if (mUIRecruitmentManager.instance._PopUp.activeSelf)
        {
            mUIRecruitmentManager.instance.ClickCard(this);
        }
    }

    public void SetName (string _Name)
    {
        // Turns a name into an initial plus an upper-cased surname made of everything after the
        // first space. For example, "mary ann lee" gives "M. ANN LEE", and a name with no space
        // gives "M. ". An empty string throws on the first character.
        bool isFirst = false;
        char[] _Name_Array = _Name.ToCharArray();

        string _First_Name = _Name_Array[0].ToString().ToUpper() + ".";
        string _Last_Name = string.Empty;

        for (int i = 1; i < _Name_Array.Length; i++)
        {
            if (!isFirst)
            {
                if (_Name_Array[i].ToString() == " ")
                {
                    isFirst = true;
                }
            }
            else
            {
                _Last_Name += _Name_Array[i];
            }
        }

        _Player_Name.text = _First_Name + " " + _Last_Name.ToUpper();
    }

    public void SetSpeed (int val)
    {
        _Stat_Speed.text = "SPD: " + val.ToString();
    }

    public void SetStrength (int val)
    {
        _Stat_Strength.text = "STR: " + val.ToString();
    }

    public void SetReactionTime (int val)
    {
        _Stat_Reaction_Time.text = "RCT: " + val.ToString();
    }

    public void SetShooting (int val)
    {
        _Stat_Shooting.text = "SHO: " + val.ToString();
    }

    public void SetPassing (int val)
    {
        _Stat_Passing.text = "PAS: " + val.ToString();
    }

    public void SetHandles (int val)
    {
        _Stat_Handles.text = "HND: " + val.ToString();
    }

    public void PopulateCard (mPlayerData n_Data)
    {
        if (n_Data != null)
        {
            _Headshot_Img.gameObject.SetActive(true);

            SetName(n_Data._Display_Name);
            SetSpeed(n_Data.SPEED);
            SetStrength(n_Data.STRENGTH);
            SetReactionTime(n_Data.REACTION);
            SetShooting(n_Data.SHOOTING);
            SetPassing(n_Data.PASSING);
            SetHandles(n_Data.HANDLES);

            _Data = n_Data;

            // Cards without a hair image stop here, so the rarity frame and total rating are not
            // refreshed.
            if (_Headshot_Hair == null)
            {
                return;
            }

            _Headshot_Img.sprite = mHeadshotManager.instance.GetHead(_Data._Headshot_ID);

            // Hair and beard are tinted with the same hair color, and each layer is hidden when
            // the manager returns no sprite for its ID.
            Color _Color = mHeadshotManager.instance.GetHairColor(_Data._Hair_Color_ID);
            Sprite _Temp_Hair = mHeadshotManager.instance.GetHair(_Data._Hair_ID);
            if(_Temp_Hair != null)
            {
                _Headshot_Hair.gameObject.SetActive(true);
                _Headshot_Hair.sprite = _Temp_Hair;
                _Headshot_Hair.color = _Color;
            }
            else
            {
                _Headshot_Hair.gameObject.SetActive(false);
            }

            Sprite _Temp_Beard = mHeadshotManager.instance.GetBeard(_Data._Beard_ID);
            if (_Temp_Beard != null)
            {
                _Headshot_Beard.gameObject.SetActive(true);
                _Headshot_Beard.sprite = mHeadshotManager.instance.GetBeard(_Data._Beard_ID);
                _Headshot_Beard.color = _Color;
            }
            else
            {
                _Headshot_Beard.gameObject.SetActive(false);
            }
        }
        else
        {
            // On null, the headshot is hidden and all text cleared, then the method returns before
            // the rarity block, so the frame keeps its previous sprite.
            _Headshot_Img.gameObject.SetActive(false);

            _Player_Name.text = string.Empty;
            _Stat_Speed.text = string.Empty;
            _Stat_Strength.text = string.Empty;
            _Stat_Reaction_Time.text = string.Empty;
            _Stat_Shooting.text = string.Empty;
            _Stat_Passing.text = string.Empty;
            _Stat_Handles.text = string.Empty;
            if (_Total_Rating != null)
            {
                _Total_Rating.text = string.Empty;
            }
            return;
        }

        // Rarity 0 to 3 maps to bronze, silver, gold and platinum, and any other value to diamond.
        if (_Data._Rarity == 0)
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

        if (_Total_Rating != null)
        {
            // Averages the six stats and truncates the result; for example, 80, 70, 90, 60, 75 and
            // 85 sum to 460, and 460 / 6 = 76.67 is shown as 76.
            int _Rating = (int)((_Data.SPEED + _Data.STRENGTH + _Data.REACTION + _Data.SHOOTING + _Data.PASSING + _Data.HANDLES) / 6.0f);
            _Total_Rating.text = _Rating.ToString();
        }
    }

    public void ClearSelectionColor ()
    {
        _Object.color = Color.white;
    }

    public void SetSelectionColor()
    {
        // Tints the frame orange (1, 0.5, 0) to mark selection; ClearSelectionColor restores
        // white.
        _Object.color = new Color(255.0f/255.0f, 128.0f/255.0f, 0.0f/255.0f);
    }
}
