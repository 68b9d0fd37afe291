/*
 * Runs animated switches between menu panels, either a sideways slide or a fade through a
 * full-screen overlay image. Each public routing method names the panel or panels involved and the
 * close and open callbacks, then hands them to one of the two setup methods. The setup methods
 * only store shared state: panels, callbacks, time stamp, transition type and direction. Update
 * then advances the stored transition every frame until it ends. Starting a new transition
 * overwrites that state, so any callbacks the running transition has not yet invoked are dropped.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class mMenuTransitions : MonoBehaviour {

    /// <summary>
    /// Set in Awake; the routing methods reach other menus through their own static instance fields
    /// in the same way.
    /// </summary>
    public static mMenuTransitions instance;

    public Image _Screen_Transition;

    /// <summary>
    /// Length in seconds of one phase. Both transition kinds divide elapsed time by this to get a
    /// progress value in which 1 means the phase is done.
    /// </summary>
    float _Transition_Timer = 0.18f;
    bool isTransitioning;
    /// <summary>
    /// Phase flag: false while the first half runs (original panel leaving, or overlay fading in)
    /// and true during the second half.
    /// </summary>
    bool isOriginalOffScreen;
    float _Transition_Time_Stamp;

    public GameObject _Original_Panel;
    public GameObject _Next_Panel;

    /// <summary>
    /// Slide distance in UI units, taken from the main menu's width in Start, so it stays zero
    /// until Start has run.
    /// </summary>
    float _PIXEL_SLIDE_HORIZONTAL;

    /// <summary>
    /// 0 selects RunFadeTransition in Update and 1 selects RunSidewaysTransition. Direction 1 moves
    /// the old panel left while the new one enters from the right; -1 mirrors this.
    /// </summary>
    int _Transition_Type = 0;
    int _Transition_Dir = 1;

    public delegate void PanelExecution();
    public PanelExecution transitionCloseFunction;
    public PanelExecution transitionOpenFunction;
    /// <summary>
    /// Shown for the whole transition so the UI underneath cannot be clicked mid-animation.
    /// </summary>
    public Image img_Click_Block;
    // Use this for initialization
    void Awake () {
        instance = this;
        img_Click_Block.gameObject.SetActive(false);
    }

    void Start()
    {
        // Uses the main menu's rect width so each slide moves a panel by exactly one menu width.
        _PIXEL_SLIDE_HORIZONTAL = MainMenuController.instance._Main_Menu_Obj.GetComponent<RectTransform>().rect.width;
    }

    public void MainMenuToScrub()
    {
        // Starts the match directly, with no transition animation.
        GameController.instance.StartScrubMatch();
    }

    public void MainMenuToTeam()
    {
        // Forward navigation uses direction 1 and the matching back route uses -1, so returning
        // slides the other way.
        SidewaysTransitionBetweenMenus(MainMenuController.instance._Main_Menu_Obj, mUITeamMain.instance._Main_Obj, new PanelExecution(MainMenuController.instance.CloseUI), new PanelExecution(mUITeamMain.instance.Open), 1);
    }
    public void MainMenuToOnline()
    {
        SidewaysTransitionBetweenMenus(MainMenuController.instance._Main_Menu_Obj, mUIMultiplayer.instance._Container, new PanelExecution(MainMenuController.instance.CloseUI), new PanelExecution(mUIMultiplayer.instance.Open), 1);
    }
    public void MultiplayerToMainMenu()
    {
        SidewaysTransitionBetweenMenus(mUIMultiplayer.instance._Container, MainMenuController.instance._Main_Menu_Obj, new PanelExecution(mUIMultiplayer.instance.Close), new PanelExecution(MainMenuController.instance.OpenUI), -1);
    }
    public void TeamToMainMenu()
    {
        SidewaysTransitionBetweenMenus(mUITeamMain.instance._Main_Obj, MainMenuController.instance._Main_Menu_Obj, new PanelExecution(mUITeamMain.instance.CloseMain), new PanelExecution(MainMenuController.instance.OpenUI), -1);
    }
    public void TeamToPlayerManagement()
    {
        // Fades take only the panel whose offsets are reset at the midpoint, not the panel being
        // left.
        FadeTransitionBetweenMenus(mPlayerManagementUI.instance._UI_Obj, new PanelExecution(mUITeamMain.instance.CloseMain), new PanelExecution(mPlayerManagementUI.instance.OpenUI));
    }
    public void PlayerManagementToTeam()
    {
        FadeTransitionBetweenMenus(mUITeamMain.instance._Main_Obj, new PanelExecution(mPlayerManagementUI.instance.CloseUI), new PanelExecution(mUITeamMain.instance.Open));
    }

    public void TeamToLogoManagement()
    {
        SidewaysTransitionBetweenMenus(mUITeamMain.instance._Main_Obj, mUILogoManager.instance._Object, new PanelExecution(mUITeamMain.instance.CloseMain), new PanelExecution(mUILogoManager.instance.OpenUI), 1);
    }
    public void LogoManagementToTeam()
    {
        SidewaysTransitionBetweenMenus(mUILogoManager.instance._Object, mUITeamMain.instance._Main_Obj, new PanelExecution(mUILogoManager.instance.Close), new PanelExecution(mUITeamMain.instance.Open), -1);
    }

    public void TeamToRecruitManagement()
    {
        SidewaysTransitionBetweenMenus(mUITeamMain.instance._Main_Obj, mUIRecruitmentManager.instance._Obj, new PanelExecution(mUITeamMain.instance.CloseMain), new PanelExecution(mUIRecruitmentManager.instance.Open), 1);
    }
    public void RecruitManagerToTeam()
    {
        SidewaysTransitionBetweenMenus(mUIRecruitmentManager.instance._Obj, mUITeamMain.instance._Main_Obj, new PanelExecution(mUIRecruitmentManager.instance.Close), new PanelExecution(mUITeamMain.instance.Open), -1);
    }

    public void TeamToStats()
    {
        SidewaysTransitionBetweenMenus(mUITeamMain.instance._Main_Obj, mUIStats.instance._Obj, new PanelExecution(mUITeamMain.instance.CloseMain), new PanelExecution(mUIStats.instance.OpenUI), 1);
    }
    public void StatsToTeam()
    {
        SidewaysTransitionBetweenMenus(mUIStats.instance._Obj, mUITeamMain.instance._Main_Obj, new PanelExecution(mUIStats.instance.CloseUI), new PanelExecution(mUITeamMain.instance.Open), -1);
    }

    public void TeamToEnemyEdit()
    {
        SidewaysTransitionBetweenMenus(mUITeamMain.instance._Main_Obj, mUIChangeEnemyTeam.instance._Obj, new PanelExecution(mUITeamMain.instance.CloseMain), new PanelExecution(mUIChangeEnemyTeam.instance.OpenUI), 1);
    }
    public void EnemyEditToTeam()
    {
        SidewaysTransitionBetweenMenus(mUIChangeEnemyTeam.instance._Obj, mUITeamMain.instance._Main_Obj, new PanelExecution(mUIChangeEnemyTeam.instance.CloseUI), new PanelExecution(mUITeamMain.instance.Open), -1);
    }

    public void TeamToUniformManagement()
    {
        FadeTransitionBetweenMenus(mUIUniformManager.instance._Obj, new PanelExecution(mUITeamMain.instance.CloseMain), new PanelExecution(mUIUniformManager.instance.OpenUI));
        
    }
    public void UniformManagementToTeam()
    {
        FadeTransitionBetweenMenus(mUITeamMain.instance._Main_Obj, new PanelExecution(mUIUniformManager.instance.CloseUI), new PanelExecution(mUITeamMain.instance.Open));
    }

    public void LeagueNewToMainMenu()
    {
        FadeTransitionBetweenMenus(MainMenuController.instance._Main_Menu_Obj, new PanelExecution(mUILeagueManager.instance.OnClickNewBack), new PanelExecution(MainMenuController.instance.OpenUI));
    }
    public void LeagueNewToLeagueContinue()
    {
        FadeTransitionBetweenMenus(mUILeagueManager.instance._Create_Season_Obj, new PanelExecution(mUILeagueManager.instance.CloseNewSeasonUI), new PanelExecution(mUILeagueManager.instance.OpenContinuneWindow));
    }

    public void MainMenuToLeagueContinue()
    {
        FadeTransitionBetweenMenus(mUILeagueManager.instance._Current_Season_Obj, new PanelExecution(MainMenuController.instance.CloseUI), new PanelExecution(mUILeagueManager.instance.OpenUI));
    }
    public void LeagueContinueToMainMenu()
    {
        FadeTransitionBetweenMenus(MainMenuController.instance._Main_Menu_Obj, new PanelExecution(mUILeagueManager.instance.OnClickContinueBack), new PanelExecution(MainMenuController.instance.OpenUI));
    }

    public void LeagueContinueToLeagueNew()
    {
        // A null close callback is allowed; both run methods check each callback for null before
        // invoking it.
        FadeTransitionBetweenMenus(mUILeagueManager.instance._Current_Season_Obj, null, new PanelExecution(mUILeagueManager.instance.OnClickNewLeague));
    }
    public void LeagueContinueToConfirm()
    {
        // In a fade the close callback runs before the open one, so here the confirm UI is opened
        // first and the continue UI is closed after it.
        FadeTransitionBetweenMenus(mUILeagueManager.instance._Current_Season_Obj, new PanelExecution(mUILeagueManager.instance.OpenConfirmLeagueUI), new PanelExecution(mUILeagueManager.instance.CloseContinueLeagueUI));
    }

    public void LeagueConfirmToContinue()
    {
        FadeTransitionBetweenMenus(mUILeagueManager.instance._Current_Season_Obj, new PanelExecution(mUILeagueManager.instance.CloseConfirmLeagueUI), new PanelExecution(mUILeagueManager.instance.OpenContinuneWindow));
    }
    public void ConfirmToTournement()
    {
        FadeTransitionBetweenMenus(mUILeagueManager.instance._Current_Season_Obj, new PanelExecution(mUILeagueManager.instance.CloseConfirmLeagueUI), new PanelExecution(mUILeagueManager.instance.OpenTournementUI));
    }

    public void FreshInfoToRoster()
    {
        // If the team name or abbreviation is empty, the method returns silently and no transition
        // starts.
        if(FreshLaunchController.instance._Team_Name.text.Length == 0 || FreshLaunchController.instance._Team_Abbrevation.text.Length == 0)
        {
            return;
        }
        FadeTransitionBetweenMenus(FreshLaunchController.instance._Team_Info_Obj, null, new PanelExecution(FreshLaunchController.instance.ConfirmTeamInformation));
    }

    public void FreshRosterToInfo()
    {
        FadeTransitionBetweenMenus(FreshLaunchController.instance._Draft_Obj, null, new PanelExecution(mCreateTeamDraftUI.instance.ClickBack));
    }

    public void FreshRosterToMainMenu()
    {
        // All ten roster slots (three attackers, three defenders, three midfielders and the
        // goalie) must have non-empty names. Otherwise nothing happens.
        if (GameController.instance._Team_Data.Attacker_1._Name.Length == 0 || GameController.instance._Team_Data.Defender_1._Name.Length == 0 || GameController.instance._Team_Data.Middie_1._Name.Length == 0
            || GameController.instance._Team_Data.Attacker_2._Name.Length == 0 || GameController.instance._Team_Data.Defender_2._Name.Length == 0 || GameController.instance._Team_Data.Middie_2._Name.Length == 0
            || GameController.instance._Team_Data.Attacker_3._Name.Length == 0 || GameController.instance._Team_Data.Defender_3._Name.Length == 0 || GameController.instance._Team_Data.Middie_3._Name.Length == 0
            || GameController.instance._Team_Data.Goalie._Name.Length == 0)
        {
            return;
        }
        FadeTransitionBetweenMenus(MainMenuController.instance._Main_Menu_Obj, null, new PanelExecution(FreshLaunchController.instance.ConfirmCreation));
    }


    /// <summary>
    /// Only records state. The movement happens in RunSidewaysTransition, driven from Update.
    /// </summary>
    public void SidewaysTransitionBetweenMenus(GameObject _Original,GameObject _Next, PanelExecution n_Close,PanelExecution n_Open, int n_Dir)
    {
        isOriginalOffScreen = false;
        isTransitioning = true;
        _Transition_Time_Stamp = Time.time;

        transitionCloseFunction = n_Close;
        transitionOpenFunction = n_Open;

        _Next_Panel = _Next;
        _Original_Panel = _Original;

        // Setting offsetMin and offsetMax to the same value shifts the rect by that amount without
        // changing its size. This places the next panel one width to the right.
        _Next_Panel.GetComponent<RectTransform>().offsetMax = new Vector2(_PIXEL_SLIDE_HORIZONTAL, 0);
        _Next_Panel.GetComponent<RectTransform>().offsetMin = new Vector2(_PIXEL_SLIDE_HORIZONTAL, 0);

        _Transition_Type = 1;
        _Transition_Dir = n_Dir;
    }

    /// <summary>
    /// Only records state. The overlay animation happens in RunFadeTransition, driven from Update.
    /// </summary>
    public void FadeTransitionBetweenMenus(GameObject n_Panel, PanelExecution n_Close, PanelExecution n_Open)
    {
        _Transition_Time_Stamp = Time.time;
        isTransitioning = true;
        isOriginalOffScreen = false;
        _Next_Panel = n_Panel;
        // Keeps the overlay's colour and starts it fully transparent, so the fade-in begins from
        // alpha 0.
        _Screen_Transition.color = new Color(_Screen_Transition.color.r, _Screen_Transition.color.g, _Screen_Transition.color.b, 0);

        transitionOpenFunction = n_Open;
        transitionCloseFunction = n_Close;

        _Screen_Transition.gameObject.SetActive(true);
        _Transition_Type = 0;
    }

    void Update()
    {
        if (isTransitioning)
        {
            // Re-enabled every frame while any transition runs. Only the end branch of each run
            // method disables it.
            img_Click_Block.gameObject.SetActive(true);
            if(_Transition_Type == 0)
            {
                RunFadeTransition();
            }
            else if(_Transition_Type == 1)
            {
                RunSidewaysTransition();
            }
        }
    }

    /// <summary>
    /// Two timed phases. First the original panel slides off, then the next panel slides in. The
    /// open callback runs between the two phases and the close callback runs at the very end.
    /// </summary>
    void RunSidewaysTransition()
    {
        //Progress is new panel already on screen if isOriginalOffScreen == true
        float progress = (Time.time - _Transition_Time_Stamp)/_Transition_Timer;
        // Second phase: the next panel is already active and moving toward zero offset.
        if (isOriginalOffScreen)
        {
            if (progress >= 1)
            {
                isTransitioning = false;
                img_Click_Block.gameObject.SetActive(false);
                // Snaps the panel to exactly zero, because the last lerp frame usually stops short
                // of progress 1.
                _Next_Panel.GetComponent<RectTransform>().offsetMax = new Vector2(0, 0);
                _Next_Panel.GetComponent<RectTransform>().offsetMin = new Vector2(0, 0);
                if(transitionCloseFunction != null)
                {
                    // The old panel is closed only after the new one is fully in place, so there
                    // is never a frame with neither panel shown.
                    transitionCloseFunction();
                }
            }

            else
            {
                // Example: width 1080, direction -1, progress 0.25 gives Lerp(-1080, 0, 0.25) =
                // -810.
                float n_Dist = Mathf.Lerp(_Transition_Dir * _PIXEL_SLIDE_HORIZONTAL, 0, progress);
                _Next_Panel.GetComponent<RectTransform>().offsetMax = new Vector2(n_Dist, 0);
                _Next_Panel.GetComponent<RectTransform>().offsetMin = new Vector2(n_Dist, 0);
            }
        }

        else
        {
            if(progress >= 1)
            {
                // Resetting the time stamp gives the second phase its own full duration, so a
                // slide takes twice _Transition_Timer in total.
                isOriginalOffScreen = true;
                _Transition_Time_Stamp = Time.time;
                // Pins the original panel exactly one width off screen, past any partial
                // last-frame position. It is left there when the transition ends.
                _Original_Panel.GetComponent<RectTransform>().offsetMax = new Vector2(_Transition_Dir * -_PIXEL_SLIDE_HORIZONTAL, 0);
                _Original_Panel.GetComponent<RectTransform>().offsetMin = new Vector2(_Transition_Dir * -_PIXEL_SLIDE_HORIZONTAL, 0);

                if (transitionOpenFunction != null)
                {
                    // The open callback runs before the next panel is activated.
                    transitionOpenFunction();
                }

                _Next_Panel.SetActive(true);
            }
            else
            {
                // Example: width 1080, direction 1, progress 0.5 gives Lerp(0, -1080, 0.5) = -540,
                // half a width to the left.
                float n_Dist = Mathf.Lerp(0, _Transition_Dir * -_PIXEL_SLIDE_HORIZONTAL, progress);
                _Original_Panel.GetComponent<RectTransform>().offsetMax = new Vector2(n_Dist, 0);
                _Original_Panel.GetComponent<RectTransform>().offsetMin = new Vector2(n_Dist, 0);
            }
        }
    }

    /// <summary>
    /// The first phase raises overlay alpha with progress. At its end the close and open callbacks
    /// swap the panels behind the overlay. The second phase then ends the transition.
    /// </summary>
    void RunFadeTransition()
    {
        float progress = (Time.time - _Transition_Time_Stamp)/_Transition_Timer;

        if (isOriginalOffScreen)
        {
            if(progress >= 1)
            {
                // Ending hides both the overlay and the click blocker and clears isTransitioning,
                // so Update stops calling this method.
                isTransitioning = false;
                _Screen_Transition.gameObject.SetActive(false);
                img_Click_Block.gameObject.SetActive(false);
            }

            else
            {
                Color n_Color = instance._Screen_Transition.color;
                n_Color.a = 1f - progress;
                instance._Screen_Transition.color = n_Color;
            }
                
        }

        else
        {
            if(progress >= 1)
            {
                isOriginalOffScreen = true;
                instance._Screen_Transition.color = instance._Screen_Transition.color;
                // Returns the given panel to zero offset, for example undoing an offset a previous
                // sideways slide left on it.
                _Next_Panel.GetComponent<RectTransform>().offsetMax = new Vector2(0, 0);
                _Next_Panel.GetComponent<RectTransform>().offsetMin = new Vector2(0, 0);

                if (transitionCloseFunction != null)
                {
                    // Close runs before open, and both run in the same frame, while the overlay
                    // has reached the end of its fade-in.
                    transitionCloseFunction();
                }

                if (transitionOpenFunction != null)
                {
                    transitionOpenFunction();
                }
            }
            else
            {
                Color n_Color = instance._Screen_Transition.color;
                // Alpha follows progress directly. For example, 0.09 seconds into the 0.18 second
                // phase gives alpha 0.5.
                n_Color.a = progress;
                instance._Screen_Transition.color = n_Color;
            }           
        }
    }

}
