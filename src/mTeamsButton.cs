/*
 * A reusable team or logo tile that can show a team's name, abbreviation, rating, rank, season
 * score and flag, or just a logo icon; each text label may be left unassigned. The click handler
 * routes by which screen is open. The season creation panel gets active or inactive list clicks,
 * and the current season panel ignores them. The logo screen either applies an unlocked icon to
 * the player's team and saves it, or opens the buy pop-up or the shop. Clear blanks the tile, and
 * SetClaimed and SetUnclaimed dim or restore the flag while tracking isClaimed.
 */
using UnityEngine;
using UnityEngine.UI;

public class mTeamsButton : MonoBehaviour
{
    public GameObject _League_Obj;
    public Image _Flag_SPR;
    public Image _Lock;
    public Image _Background;
    public Image _Fill;
    public Text _Team_Name;
    public Text _Team_Abbrevation;
    public Text _Rating;
    public Text _Rating_Aux;
    public Text _Positon;
    public Text _Game_Score;
    public mTeamData _Data;
    public mTeamData team_Data;
    public mIconData icon_Data;
    public bool _Is_Active;
    public int _ID = 1;
    bool button_working = true;

    public bool isClaimed;

    public mTeamsButton _Ref_Button;

    public void Clear()
    {
        _Flag_SPR.sprite = null;
        // An alpha of 0 hides the flag without disabling its object. SetIconData and SetData set
        // the alpha back to 1.
        _Flag_SPR.color = new Color(1.0f, 1.0f, 1.0f, 0.0f);
        if (_Team_Name != null)
        {
            _Team_Name.text = string.Empty;
        }
        if (_Team_Abbrevation != null)
        {
            _Team_Abbrevation.text = string.Empty;
        }
        if (_Rating != null)
        {
            _Rating.text = string.Empty;
        }

        // CompareTo reads _Data, so a cleared tile needs SetData again before it is sorted.
        _Data = null;
        _Ref_Button = null;

        if(_Background != null)
        {
            _Background.color = Color.white;
        }
    }

    /// <summary>
    /// Sorts by descending rating: a tile rated 900 comes before one rated 700, and equal ratings
    /// return 0.
    /// </summary>
    public int CompareTo(mTeamsButton _B)
    {
        if (_Data._Rating > _B._Data._Rating)
        {
            return -1;
        }
        else if (_Data._Rating < _B._Data._Rating)
        {
            return 1;
        }

        return 0;
    }

    public void SetIconData(mIconData n_Data)
    {
        icon_Data = n_Data;
        _Flag_SPR.sprite = icon_Data._Image;
        _Flag_SPR.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
    }

    public void SetData(mTeamData n_Data)
    {
        _Data = n_Data;

        if (_Team_Name != null)
        {
            _Team_Name.text = _Data._Display_Name;
        }

        if (_Rating != null)
        {
            _Rating.text = _Data._Rating.ToString();
        }

        if (_Team_Abbrevation != null)
        {
            _Team_Abbrevation.text = _Data._Abbrevation.ToString();
        }

        if (_Flag_SPR != null)
        {
            _Flag_SPR.sprite = mDataManager.instance.GetIconSprite(_Data._Team_Flag_ID);
        }

        if (_Rating_Aux != null)
        {
            _Rating_Aux.text = _Data._Rating.ToString();
        }

        if(_Game_Score != null)
        {
            // The score text comes from mDataManager and is keyed by this tile's _ID, not by the
            // team data.
            _Game_Score.text = mDataManager.instance.GetGameScoreCurrentSeason(_ID);
        }

        if(_Positon != null)
        {
            // _Position is appended after "#" exactly as stored.
            _Positon.text = "#" + _Data._Position;
        }

        if (_Fill != null)
        {
            _Fill.fillAmount = (_Data._Rating / 1000.0f);
        }
        
        // Unlike the guarded labels above, this runs without a null check, so _Flag_SPR must be
        // assigned.
        _Flag_SPR.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
    }

    public void SetRankPosition(int val)
    {
        if (_Positon != null)
        {
            _Positon.text = "#" + val.ToString();
        }
    }

    /// <summary>
    /// Switches the tile to league mode: the lock is hidden and _League_Obj is shown.
    /// </summary>
    public void SetAsLeague()
    {
        _Lock.gameObject.SetActive(false);
        _League_Obj.SetActive(true);
    }

    public void OnClickButton()
    {
        if (button_working == false)
        {
            return;
        }

        // The panels are checked in this order, so while the season creation panel is open the
        // logo screen branch is never reached.
        if (mUILeagueManager.instance._Create_Season_Obj.activeSelf == true)
        {
            if (_Is_Active == true)
            {
                mUILeagueManager.instance.ClickTeamActiveList(this);
            }
            else
            {
                mUILeagueManager.instance.ClickTeamUnactiveList(this);
            }
           
        }
        else if(mUILeagueManager.instance._Current_Season_Obj.activeSelf == true)
        {

        }
        else if(mUILogoManager.instance.gameObject.activeSelf)
        {
           // Reads icon_Data, so this branch needs SetIconData to have run on this tile.
           if(mDataManager.instance.isIconUnlocked(icon_Data._ID))
            {
                GameController.instance._Team_Data._Team_Flag_ID = icon_Data._ID;
                MainMenuController.instance._Flag.sprite = icon_Data._Image;
                // Saves the chosen icon under the player's team ID after the in-memory team and
                // the main menu flag have been updated.
                GameController.instance._Team_Data.SaveIconData(mDataManager._TEAM_ID);
            }
           else
            {
                // A locked icon can only be bought once the game is bought; otherwise the shop
                // opens instead.
                if(mDataManager.instance.IsGameBought())
                {
                    // Passes this tile so that, after a purchase, ClickBuy can hide its lock and
                    // restore its flag color.
                    mUIBuyItemPopUp.instance.OpenIcons(icon_Data, this);
                }
                else
                {
                    mUIShop.instance.Open();
                }
            }
        }
    }

    public void SetClaimed()
    {
        // A dark grey tint marks the flag as claimed. The three-argument Color constructor sets
        // alpha to 1, so the flag stays visible.
        _Flag_SPR.color = new Color(0.2f, 0.2f, 0.2f);
        isClaimed = true;
    }
    public void SetUnclaimed()
    {
        _Flag_SPR.color = new Color(1.0f, 1.0f, 1.0f);
        isClaimed = false;
    }

}
