/*
 * Shows one team's flag icon, display name and position in a list button. Clicking opens the
 * rename popup with this button, and UpdateInformation applies a new name to the label, the team
 * data and the data manager.
 */
using UnityEngine;
using UnityEngine.UI;

public class mUITeamsEditInfoButton : MonoBehaviour
{
    public Image _Icon;
    public Text _Team_Name;
    public Text _Rating;

    mTeamData _Data;

    public Image _Background;    

    public int CompareTo(mUITeamsEditInfoButton _B)
    {
        // Compares this team's stored display name with the other button's label text.
        return _Data._Display_Name.CompareTo(_B._Team_Name.text);
    }

    public void SetData(mTeamData n_Data)
    {
        _Data = n_Data;

        _Icon.sprite = mDataManager.instance.GetIconSprite(_Data._Team_Flag_ID);
        _Team_Name.text = _Data._Display_Name;
        _Rating.text = n_Data._Position.ToString();
    }

    public void OnClick()
    {
        mUIChangeTeamNamePopup.instance.OpenUI(_Data, this);
    }

    public void UpdateInformation(string name)
    {
        _Team_Name.text = name;
        _Data._Display_Name = name;

        mDataManager.instance.SetDisplayName(_Data._Name, name);
    }
}
