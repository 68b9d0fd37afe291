/*
 * Renders one row of the team ranking list: flag, name, rating, rank number, win-loss record and a
 * fill bar scaled by rating. CompareTo orders rows by descending rating, so sorting a list of rows
 * puts the highest-rated team first. SetSelected tints the row's four text labels yellow.
 */
using UnityEngine;
using UnityEngine.UI;

public class mTeamRankingBulb : MonoBehaviour
{

    public Image _Flag;
    public Text _Name;
    public Text _Rating;
    public Text _Position;
    public Text _Win_Lose;

    public mTeamData _Data;
    public Image _Fill_Bar;

    /// <summary>
    /// Returns -1 when this row's rating is higher, so ratings 800 and 650 sort with 800 first.
    /// Equal ratings return 0, and their relative order is not fixed.
    /// </summary>
    public int CompareTo(mTeamRankingBulb _B)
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

    public void SetSelected()
    {
        _Name.color = Color.yellow;
        _Rating.color = Color.yellow;
        _Position.color = Color.yellow;
        _Win_Lose.color = Color.yellow;
    }

    public void SetData(mTeamData n_Data, int _Index)
    {
        _Data = n_Data;
        _Flag.sprite = mDataManager.instance.GetIconSprite(_Data._Team_Flag_ID);
        _Name.text = _Data._Display_Name;
        _Rating.text = _Data._Rating.ToString();
        // On the first game of the season the record is shown as "0 - 0" without any lookup.
        if(mDataManager.instance.GetCurrentSeasonGame() == 1)
        {
            _Win_Lose.text = "0 - 0";
        }
        else
        {
            // The player's team reads its season totals directly. AI teams are looked up by _Name
            // for the current season.
            if (n_Data.isPlayerTeam)
            {
                _Win_Lose.text = mDataManager.instance.GetWinsCurrentSeason().ToString() + " - " + mDataManager.instance.GetLosesCurrentSeason().ToString();
            }
            else
            {
                _Win_Lose.text = mDataManager.instance.GetAITeamWinsForGameAndSeason(_Data._Name, mDataManager.instance.GetCurrentSeason()).ToString() + " - " + mDataManager.instance.GetAITeamLosesForGameAndSeason(_Data._Name, mDataManager.instance.GetCurrentSeason()).ToString();
            }
        }
        _Position.text = "#" + _Index.ToString();

        // The rating is divided by 1000, so 750 fills 75% of the bar. The float divisor keeps the
        // result fractional even for integer ratings.
        _Fill_Bar.fillAmount = (_Data._Rating / 1000.0f);
    }

    /// <summary>
    /// Changes only the rank label and leaves every other field as SetData left it.
    /// </summary>
    public void SetPosition(int pos)
    {
        _Position.text = "#" + pos.ToString();
    }
}
