/*
 * Switches the team management screen between its main panel and its objectives panel, keeping the
 * shared menu label and control button in step. Each opening method rewires the control button by
 * removing all listeners before adding the back action for that view. From the main view the
 * button returns to the main menu. From the objectives view it closes objectives and reopens the
 * main view.
 */
using UnityEngine;

public class mUITeamMain : MonoBehaviour
{
    public static mUITeamMain instance;
    public GameObject _Main_Obj;
    public GameObject _Objectives_Obj;

    void Awake()
    {
        instance = this;
        _Main_Obj.SetActive(false);
        _Objectives_Obj.SetActive(false);
    }

    public void Open()
    {
        _Main_Obj.SetActive(true);
        MainMenuController.instance._Menu_Label.text = "Team Management";
        MainMenuController.instance._Control_Button.gameObject.SetActive(true);
        MainMenuController.instance._Control_Button.onClick.RemoveAllListeners();
        MainMenuController.instance._Control_Button.onClick.AddListener(mMenuTransitions.instance.TeamToMainMenu);
    }

    void OnClickBackMain()
    {
        MainMenuController.instance.OpenUI();
    }

    public void CloseMain()
    {
        _Main_Obj.SetActive(false);
    }

    public void OnClickBackCustomize()
    {
        Open();
    }

    public void OpenObjectives()
    {
        _Objectives_Obj.SetActive(true);
        MainMenuController.instance._Menu_Label.text = "Objectives";
        MainMenuController.instance._Control_Button.onClick.RemoveAllListeners();
        MainMenuController.instance._Control_Button.onClick.AddListener(OnClickBackObjectives);
    }

    public void OnClickBackObjectives()
    {
        CloseObjectives();
        Open();
    }

    public void CloseObjectives()
    {
        _Objectives_Obj.SetActive(false);
    }
}
