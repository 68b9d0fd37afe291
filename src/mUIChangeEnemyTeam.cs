/*
 * Opens an edit teams list. It sorts mDataManager's team list, puts the player's team first and
 * creates one mUITeamsEditInfoButton per team under a scroll content pane, with alternating
 * backgrounds. It then points the main menu label and control button at the transition back.
 * CloseUI destroys the created rows, clears the list and reopens the team main screen, so each
 * OpenUI must be paired with a CloseUI to avoid duplicate rows.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class mUIChangeEnemyTeam : MonoBehaviour {

    public static mUIChangeEnemyTeam instance;

    public GameObject _Obj;
    public GameObject _Team_Ranking_Content_Pane;
    public GameObject _Team_Ranking_Scroll;
    public GameObject _Team_Prefab;

    public List<mUITeamsEditInfoButton> _Team_Objects = new List<mUITeamsEditInfoButton>(); //TEAM OBJECTS

    public Sprite _BG_1;
    public Sprite _BG_2;

    private void Awake()
    {
        instance = this;
        _Obj.SetActive(false);
    }

    public void OpenUI()
    {
        _Obj.SetActive(true);

        // This holds the shared list itself, not a copy, so the sort below also reorders
        // mDataManager's team data.
        List<mTeamData> Data = mDataManager.instance._Teams_Data;


        // Comparing c2 with c1 reverses the order that mTeamData.CompareTo gives.
        Data.Sort((c1, c2) => c2.CompareTo(c1));
        List<mTeamData> sorted_List = new List<mTeamData>();
        // The player's team is always added first, ahead of the sorted teams.
        sorted_List.Add(GameController.instance._Team_Data);

       
        for (int I = 0; I < Data.Count; I++)
        {
            sorted_List.Add(Data[I]);
        }


        //CREATING AND ORGANIZING LIST
       
        for (int I = 0; I < sorted_List.Count; I++)
        {
            GameObject n_Bulb = Instantiate(_Team_Prefab);
            n_Bulb.GetComponent<mUITeamsEditInfoButton>().SetData(sorted_List[I]);
            _Team_Objects.Add(n_Bulb.GetComponent<mUITeamsEditInfoButton>());

            if (I % 2 == 0)
            {
                _Team_Objects[I]._Background.sprite = _BG_1;
            }
            else
            {
                _Team_Objects[I]._Background.sprite = _BG_2;
            }
        }


        for (int I = 0; I < _Team_Objects.Count; I++)
        {
            // Rows are attached in creation order, then given unit scale and zero local position
            // so each row starts from the same transform under the pane.
            _Team_Objects[I].gameObject.transform.SetParent(_Team_Ranking_Content_Pane.transform);
            _Team_Objects[I].gameObject.transform.localScale = Vector3.one;
            _Team_Objects[I].gameObject.transform.localPosition = Vector3.zero;
        }

        // A value of 1 scrolls the list to the top, where the player's team is.
        _Team_Ranking_Scroll.GetComponent<ScrollRect>().verticalNormalizedPosition = 1;

        MainMenuController.instance._Menu_Label.text = "Edit Teams";
        // Clears earlier listeners so the control button runs only the transition back.
        MainMenuController.instance._Control_Button.onClick.RemoveAllListeners();
        MainMenuController.instance._Control_Button.onClick.AddListener(mMenuTransitions.instance.EnemyEditToTeam);
    }

    public void CloseUI()
    {
        for (int I = 0; I < _Team_Objects.Count; I++)
        {
            Destroy(_Team_Objects[I].gameObject);
        }
        _Team_Objects.Clear();

        mUITeamMain.instance.Open();
        _Obj.SetActive(false);
    }
}
