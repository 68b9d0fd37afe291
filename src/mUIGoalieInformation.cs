/*
 * Shows a goalie score event as text inside a container that starts hidden. Other code reaches it
 * through the static instance to update the text and to show or hide it.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Description: Used to Score Type from model goalie data.
/// 
/// </summary>
public class mUIGoalieInformation : MonoBehaviour {



    public static mUIGoalieInformation instance;
    public GameObject _Container;
    public Text _Goalie_Block_Text;


    void Awake ()
    {
        instance = this;
        DisableUI();
    }
	

    public void UpdateBlockValue(mConstants.SCORE_EVENT _Val)
    {
        // The enum value is shown by its member name through ToString.
        _Goalie_Block_Text.text = _Val.ToString();
    }

    public void EnableUI()
    {
        _Container.SetActive(true);
    }

    public void DisableUI()
    {
        _Container.SetActive(false);
    }

}
