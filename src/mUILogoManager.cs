/*
 * Shows the icon picker: OpenUI fills a scroll container with one button per icon from the data
 * manager and points the menu's control button at the transition back to the team screen. Locked
 * icons keep their lock and get a half-transparent flag, while unlocked ones hide the lock. Close
 * destroys each button held in _Icon_Buttons, empties the list and reopens the team main screen.
 */
using System.Collections.Generic;
using UnityEngine;

public class mUILogoManager : MonoBehaviour
{
    public static mUILogoManager instance;

    public GameObject _Object, _Scroll_Container, _Prefab;

    private List<mTeamsButton> _Icon_Buttons = new List<mTeamsButton>();

    private void Awake()
    {
        instance = this;
    }

    public void OpenUI()
    {
        _Object.SetActive(true);

        MainMenuController.instance._Menu_Label.text = "Customize Uniform";
        MainMenuController.instance._Control_Button.onClick.RemoveAllListeners();
        MainMenuController.instance._Control_Button.onClick.AddListener(() => mMenuTransitions.instance.LogoManagementToTeam());

        List<mIconData> _List = mDataManager.instance.GetAllIcons();

        for(int i = 0; i < _List.Count; i++)
        {
            // Create icons from _List. 
            GameObject _Temp = GameObject.Instantiate(_Prefab);
            // _Icon_Buttons[i] addresses the button just added only if the list was empty when the
            // loop began; Close is what empties it.
            _Icon_Buttons.Add(_Temp.GetComponent<mTeamsButton>());
            _Icon_Buttons[i].SetIconData(_List[i]);
            _Temp.transform.SetParent(_Scroll_Container.transform);
            _Temp.gameObject.transform.localScale = Vector3.one;
            _Temp.gameObject.transform.localPosition = new Vector3(0, 0, 0);

            // Check if they are unlocked and render appropriately. 
            bool _ISU = mDataManager.instance.isIconUnlocked(_List[i]._ID);

            if(_ISU)
            {
                _Icon_Buttons[i]._Lock.gameObject.SetActive(false);

            }
            else
            {
                _Icon_Buttons[i]._Flag_SPR.color = new Color(1f,1f,1f,.5f);
            }

            
        }
        
    }

    public void Close()
    {
        for(int i = 0; i < _Icon_Buttons.Count; i++)
        {
            Destroy(_Icon_Buttons[i].gameObject);
        }
        _Icon_Buttons.Clear();
        _Object.SetActive(false);
        mUITeamMain.instance.Open();
    }
    
}
