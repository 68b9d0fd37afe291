/*
 * Stores the team data for one grid cell; this code does not fill the labels or the flag image.
 */
using UnityEngine;
using UnityEngine.UI;

public class mUISeasonTeamGridElement : MonoBehaviour
{
    public Text _Abreviation, _Rating;
    public Image _Flag;

    [HideInInspector]
    public mTeamData _Team_Data;

    public void SetData(mTeamData n_Team_Data)
    {
        _Team_Data = n_Team_Data;
    }

    public void ClickGridElement()
    {
        
    }


}
