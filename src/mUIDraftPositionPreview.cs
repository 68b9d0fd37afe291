/*
 * A draft slot preview that shows a player's portrait with optional hair and beard layers, a name
 * made of an initial plus an upper-case surname, and a selection tint on two backgrounds. Clicks
 * report the slot _ID to mCreateTeamDraftUI only while a player is set. ClearData empties the slot
 * and hides its portrait, stars and number.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Description: 4 Graphics Elements that Represent the 2 players that a slot is holding.
/// </summary>
public class mUIDraftPositionPreview : MonoBehaviour {

    public Image _Background_Top;
    public Image _Background_Bot;
    public Image _Portrait;
    public Image _Portrait_Hair;
    public Image _Portrait_Beard;
    public Image _Stars;
    public mPlayerData _Data;
    public Text _Name;
    public Text _Number;
    public int _ID;

    /// <summary>
    /// Red by default; SetSlotUnselected always sets both backgrounds back to white.
    /// </summary>
    public Color _Selected_Color = Color.red;

    public void SetSlotSelected()
    {
        _Background_Top.color = _Selected_Color;
        _Background_Bot.color = _Selected_Color;
    }

    public void SetSlotUnselected()
    {
        _Background_Top.color = Color.white;
        _Background_Bot.color = Color.white;
    }
    
    public void SetData(mPlayerData nData)
    {
        _Data = nData;
        
        // Turns the portrait back on after a ClearData, but leaves the stars and number hidden.
        _Portrait.gameObject.SetActive(true);
        _Portrait.sprite = mHeadshotManager.instance.GetHead(_Data._Headshot_ID);

        // A single hair color tints both the hair layer and the beard layer.
        Color n_Color = mHeadshotManager.instance.GetHairColor(_Data._Hair_Color_ID);
        Sprite n_Hair = mHeadshotManager.instance.GetHair(_Data._Hair_ID);

        // A null sprite means there is no hair layer, so its object is hidden instead of showing
        // an empty image.
        if (n_Hair != null)
        {
            _Portrait_Hair.gameObject.SetActive(true);
            _Portrait_Hair.sprite = n_Hair;
            _Portrait_Hair.color = n_Color;
        }
        else
        {
            _Portrait_Hair.gameObject.SetActive(false);
        }


        Sprite n_Beard = mHeadshotManager.instance.GetBeard(_Data._Beard_ID);
        if (n_Beard != null)
        {
            _Portrait_Beard.gameObject.SetActive(true);
            _Portrait_Beard.sprite = mHeadshotManager.instance.GetBeard(_Data._Beard_ID);
            _Portrait_Beard.color = n_Color;
        }
        else
        {
            _Portrait_Beard.gameObject.SetActive(false);
        }

        SetName(_Data._Display_Name);
    }

    public void ClearData()
    {
        _Data = null;
        _Name.text = string.Empty;
        _Portrait.gameObject.SetActive(false);
        _Stars.gameObject.SetActive(false);
        if(_Number != null)
        {
            _Number.gameObject.SetActive(false);
        }
    }

   /// <summary>
   /// Builds "X. SURNAME" from a full name. The first character is upper-cased and followed by a
   /// dot, and everything after the first space is upper-cased. "john smith" gives "J. SMITH" and
   /// "mary ann lee" gives "M. ANN LEE". A name without a space gives "J. " with no surname, and an
   /// empty string fails at index 0.
   /// </summary>
   public  void SetName(string _NAME_DATA)
    {
        bool IsLast = false;
        char[] n_NAme = _NAME_DATA.ToCharArray();

        string first_Name = n_NAme[0].ToString().ToUpper() + ".";
        string s_Name = string.Empty;

        for (int I = 1; I < n_NAme.Length; I++)
        {
            if (IsLast)
            {

                s_Name += n_NAme[I];
            }
            else
            {
                if (n_NAme[I].ToString() == " ")
                {
                    IsLast = true;
                }
            }
        }

        _Name.text = first_Name + " " + s_Name.ToUpper();
    }

    public void OnClickPreview()
    {
        // Empty slots ignore clicks.
        if (_Data != null)
        {
            mCreateTeamDraftUI.instance.ClickDraftSlot(_ID);
        }
    }

}
