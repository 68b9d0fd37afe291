/*
 * Runs the league menu screens of a Unity scene: a new-season picker, a running-season dashboard
 * with stats and rankings, a pre-game confirm screen with two 3D preview players, and a 16-team
 * tournament bracket. OpenUI is the entry point and picks the screen from mDataManager state,
 * checking the tournament before the season. The screens share several fields: _Current_Index and
 * the twelve season slots during picking, _Active_Enemy_Team_Data between a confirm screen and the
 * buttons that read it, and the two preview player objects moved by UpdateDoubleView. Tournament
 * rounds advance by simulating games without the player and storing each round's team list back in
 * mDataManager.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class mUILeagueManager : MonoBehaviour
{
    /// <summary>
    /// Static handle assigned in Awake with no check for an existing one, so if two of these
    /// components wake, the one that wakes last is kept.
    /// </summary>
    public static mUILeagueManager instance;

    [Header("New Season Fields")]
    public       GameObject              _Create_Season_Obj;
    public       GameObject              _Pop_Up;
    /// <summary>
    /// Holds the pickable team entries that OpenUI instantiates, one per team in _Teams_Data.
    /// SortLists reorders it and CloseNewSeasonUI destroys and empties it. The locking loop and the
    /// scroll calculation in OpenUI both index into this list after sorting.
    /// </summary>
    private      List<mTeamsButton>      _Inactive_Objects = new List<mTeamsButton>();

    public       GameObject              _Unselected_Point;
    public       GameObject              _Unselected_Rect_Scroll;

    public       GameObject              _Selected_Point;
    public       GameObject              _Selected_Rect_Scroll;


    public       Text                    new_Average_Season_Rating;
    /// <summary>
    /// The twelve slots of the season being built, addressed by the 1-based _Current_Index. A
    /// filled slot keeps the list entry that filled it in _Ref_Button, so that entry can be
    /// released on a swap, and its _Data is read for the average rating and by
    /// OnClickStartNewSeason.
    /// </summary>
    public       mTeamsButton            season_Team_1;
    public       mTeamsButton            season_Team_2;
    public       mTeamsButton            season_Team_3;
    public       mTeamsButton            season_Team_4;
    public       mTeamsButton            season_Team_5;
    public       mTeamsButton            season_Team_6;
    public       mTeamsButton            season_Team_7;
    public       mTeamsButton            season_Team_8;
    public       mTeamsButton            season_Team_9;
    public       mTeamsButton            season_Team_10;
    public       mTeamsButton            season_Team_11;
    public       mTeamsButton            season_Team_12;

    public       Text                    _Active_Button_Text;
    public       Text                    _Count_Text;
    /// <summary>
    /// Marks the slot that the next pick will fill. It is black unless set in the inspector;
    /// Un_Selection_Color (white) is the resting colour of every other slot.
    /// </summary>
    public       Color                   _Selection_Color = new Color(0, 0, 0);
    private      Color                   Un_Selection_Color = Color.white;
    /// <summary>
    /// The 1-based slot (1 to 12) that the next list pick fills. OpenUI resets it to 1.
    /// ClickTeamUnactiveList advances it by one after filling an empty slot, and
    /// ClickTeamActiveList jumps it to a tapped slot.
    /// </summary>
    private      int                     _Current_Index = 1;


    public       GameObject              List_Element_Prefab;

    public       Text                    _Selected_Team_Name;
    public       Text                    _Selected_team_Motto;
    public       Image                   _Selected_Team_Sprite;
    public       Text                    new_Season_Field;
    public       ScrollRect              _New_Season_Scroll;


    [Header("Continune Season Fields")]
    public       GameObject              _Current_Season_Obj;
    public       GameObject              continue_Player_Roster;
    public       GameObject              continue_Team_List;
    public       GameObject              continue_Player_Prefab;
    public       GameObject              continue_Team_Scroll_Rect;
    public       Text                    continue_Season_Field;
    private      List<GameObject>        _Continue_Team_Data = new List<GameObject>();
    public       Text                    continue_Player_WINLOSE;
    public       Text                    continue_Enemy_WINLOSE;
    public       Text                    continue_Current_Game;
    public       Text                    continue_Current_Info;
    public       Text                    continue_Team_Rating;
    public       Text                    continue_Enemy_Team_Rating;
    public       GameObject              _Team_Ranking_Obj;
    public       GameObject              _Team_Ranking_Prefab;
    public       GameObject              _Team_Ranking_Content_Pane;
    public       GameObject              _Team_Ranking_Scroll;
    /// <summary>
    /// One ranking row per team shown by OnClickTeamRankings. A row's index here equals its
    /// position in the sorted list, which that method relies on; CloseTeamRankings destroys the
    /// rows and empties the list.
    /// </summary>
    private      List<mTeamRankingBulb>  _Team_Ranking_Blubs = new List<mTeamRankingBulb>();
    
    private      List<GameObject>        _continue_Player_1_List = new List<GameObject>();
    private      List<GameObject>        _continue_Player_2_List = new List<GameObject>();
    
    /// <summary>
    /// Shows the twelve loaded season teams in stored order. Slot n holds loaded_Teams[n-1], which
    /// is also the opponent of game n on the continue screen, so the slots read as the season
    /// schedule.
    /// </summary>
    public       mTeamsButton            continue_Team_1;
    public       mTeamsButton            continue_Team_2;
    public       mTeamsButton            continue_Team_3;
    public       mTeamsButton            continue_Team_4;
    public       mTeamsButton            continue_Team_5;
    public       mTeamsButton            continue_Team_6;
    public       mTeamsButton            continue_Team_7;
    public       mTeamsButton            continue_Team_8;
    public       mTeamsButton            continue_Team_9;
    public       mTeamsButton            continue_Team_10;
    public       mTeamsButton            continue_Team_11;
    public       mTeamsButton            continue_Team_12;
    public       Image                   continue_Enemy_Flag;
    public       Image                   continue_Player_Flag;

    public       Text                    _Stats_Games_Played;
    public       Text                    _Stats_Record;
    public       Text                    _Stats_Streak;
    public       Text                    _Stats_Faceoffs;
    public       Text                    _Stats_Shots;
    public       Text                    _Stats_Goals;
    public       Text                    _Stats_Shots_On_Goal;
    public       Text                    _Stats_Turnover;
    public       Text                    _Stats_Groundballs;
    public       Text                    _Stats_Saves;
    public       Text                    _Stats_Save_Percent;
    public       GameObject              _Abandon_PopUp;

    [Header("Confirm Game Fields")]
    public       GameObject              _Confirm_Game_Obj;
    public       GameObject              confirm_Player_Roster_1;
    public       GameObject              confirm_Player_Rect_1;
    public       GameObject              confirm_Player_Roster_2;
    public       GameObject              confirm_Player_Rect_2;
    public       Text                    confirm_Team_1_TXT;
    public       Text                    confirm_Team_2_TXT;
    public       Text                    confirm_Game_Info_TXT;
    public       Image                   confirm_Team_1_Flag;
    public       Image                   confirm_Team_2_Flag;
    /// <summary>
    /// The opponent of the match being confirmed. OpenConfirmFromTournement and OpenConfirmLeagueUI
    /// set it. ClickColorInvertAway and OnClickBegin read it, so those must only be reachable after
    /// one of the confirm screens has opened.
    /// </summary>
    private      mTeamData               _Active_Enemy_Team_Data;
    public       Text                    confirm_Team_Rating;
    public       Text                    confirm_Enemy_Rating;
    public       Transform               _Player_1_OBJ_Position;
    public       Transform               _Player_2_OBJ_Position;
    public       Image                   confirm_Player_Flag;
    public       Image                   confirm_Enemy_Flag;

    [Header("Tournement Fields")]
    public       GameObject              _Tournement_Object;
    public       GameObject              _Tournement_PopUp;

    public       Button                  tournement_Control;
    public       Text                    tournement_Control_Text;
    public       Text                    tournement_Top_Text;
    public       Text                    tournement_Place_Text;
    public       Text                    tournement_Bellow_Text;
    public       Image                   tournement_Reward_Image;
    

    /// <summary>
    /// Bracket cards for the 16-team tournament: eight first-round games, four second-round games,
    /// two semi-final games and one final. Their order matches the pair order that MakeRoundTwo
    /// onward produce, so adjacent cards feed the next round.
    /// </summary>
    public       mUITournementBurb       Bracket_Round1_Game1;
    public       mUITournementBurb       Bracket_Round1_Game2;
    public       mUITournementBurb       Bracket_Round1_Game3;
    public       mUITournementBurb       Bracket_Round1_Game4;
    public       mUITournementBurb       Bracket_Round1_Game5;
    public       mUITournementBurb       Bracket_Round1_Game6;
    public       mUITournementBurb       Bracket_Round1_Game7;
    public       mUITournementBurb       Bracket_Round1_Game8;

    public       mUITournementBurb       Bracket_Round2_Game1;
    public       mUITournementBurb       Bracket_Round2_Game2;
    public       mUITournementBurb       Bracket_Round2_Game3;
    public       mUITournementBurb       Bracket_Round2_Game4;

    public       mUITournementBurb       Bracket_Round3_Game1;
    public       mUITournementBurb       Bracket_Round3_Game2;

    public       mUITournementBurb       Bracket_Round4_Game1;

    public       Text                    _Winner_Text;

    /// <summary>
    /// Label rows for the confirm screen. The player's list must have at least ten entries for the
    /// fixed roster assignment, and the enemy list needs at least as many entries as the opponent's
    /// GetTeamData returns.
    /// </summary>
    public List<mPlayerLabelUI>          confirm_Players_Player = new List<mPlayerLabelUI>();
    public List<mPlayerLabelUI>          confirm_Enemys_Player = new List<mPlayerLabelUI>();



    [Header("Standard Infomation")]
    
    public       mPlayerControl          _Player_Object_1;
    public       mPlayerControl          _Player_Object_2;

    /// <summary>
    /// Zero-based index of the current league opponent in the loaded season list, equal to the
    /// 1-based game number minus one.
    /// </summary>
    public       int                     active_team_id;
    
    /// <summary>
    /// Hides every panel and both preview players so nothing shows until an Open method runs. Each
    /// referenced object must be assigned in the inspector, or these SetActive calls throw at
    /// startup.
    /// </summary>
    void Awake()
    {
        instance = this;

        _Create_Season_Obj.SetActive(false);
        _Pop_Up.SetActive(false);
        _Current_Season_Obj.SetActive(false);
        
        _Player_Object_1.gameObject.SetActive(false);
        _Player_Object_2.gameObject.SetActive(false);
        
        _Confirm_Game_Obj.SetActive(false);

        _Tournement_Object.SetActive(false);
    }

    /// <summary>
    /// Opens the league area on whichever screen fits saved state. An active tournament wins over
    /// an active season, and with neither active the new-season picker is built from scratch.
    /// </summary>
    public void OpenUI()
    {
        // A missing key reads as 0. Writing 1 before showing the popup means the help popup
        // appears only on the first open for a given PlayerPrefs store.
        if (PlayerPrefs.GetInt("League_First_Run", 0) == 0)
        {
            PlayerPrefs.SetInt("League_First_Run", 1);
            _Pop_Up.SetActive(true);
        }

        // The tournament is tested first, so a running tournament is shown even if the season flag
        // is also set.
        if(mDataManager.instance.isTournementActive())
        {
            OpenTournementUI();
        }
        else if (mDataManager.instance.isSeasonActive())
        {
            OpenContinuneWindow();
        }
        else
        {
            _Create_Season_Obj.SetActive(true);
            _Player_Object_1.gameObject.SetActive(false);
            _Player_Object_2.gameObject.SetActive(false);

            MainMenuController.instance._Menu_Label.text = "League";
            // Clears all twelve slots and then highlights slot 1, which matches the later reset of
            // _Current_Index to 1.
            ClearNewSeasonTeamButtons();
            season_Team_1._Background.color = _Selection_Color;

            MainMenuController.instance._Control_Button.gameObject.SetActive(true);
            // The control button is shared with other screens, so its old listeners are removed
            // first; without that, one press would also fire the previous screen's action.
            MainMenuController.instance._Control_Button.onClick.RemoveAllListeners();
            MainMenuController.instance._Control_Button.onClick.AddListener(mMenuTransitions.instance.LeagueNewToMainMenu);
            // Each team gets a fresh prefab instance added to _Inactive_Objects. The list is
            // expected to be empty here; CloseNewSeasonUI empties it, and without that a second
            // open would show every team twice.
            List<mTeamData> allTeams = mDataManager.instance._Teams_Data;
            // Build List
            for (int i = 0; i < allTeams.Count; i++)
            {
                GameObject _teamOBJ = Instantiate(List_Element_Prefab);
                _teamOBJ.GetComponent<mTeamsButton>().SetData(allTeams[i]);
                _teamOBJ.GetComponent<mTeamsButton>().SetAsLeague();
                _Inactive_Objects.Add(_teamOBJ.GetComponent<mTeamsButton>());
                _teamOBJ.SetActive(true);
            }
            // Sorting and parenting happen before locking, so the indices used below match the
            // order shown on screen.
            SortLists();

            int count = 0;
            // Walks the sorted list from its end and counts teams rated strictly above the
            // player's team. The first _MAX_TEAMS_ABOVE_ME_FOR_LOCK such teams met stay
            // selectable, and every later one is disabled. For example, with a limit of 3 and five
            // stronger teams, the first three met stay enabled and the fourth and fifth are
            // locked. After the loop, count holds the total number of stronger teams.
            for (int i = _Inactive_Objects.Count - 1; i >= 0 ; i--)
            {
                if (_Inactive_Objects[i]._Data._Rating > GameController.instance._Team_Data._Rating)
                {
                    count += 1;
                    if (count > mConstants._MAX_TEAMS_ABOVE_ME_FOR_LOCK)
                    {
                        _Inactive_Objects[i].gameObject.GetComponent<Button>().interactable = false;
                    }
                }
            }

            // Both divisions are integer divisions done before the value becomes a float. For
            // example, count 10 gives 2, not 2.5, and 47 teams give 11.
            float showing_select = count/4;

            float totalTeams = _Inactive_Objects.Count / 4;

            // Two units are subtracted so the view stops short of the first locked entries, and
            // anything at or below 2 becomes 0.
            if (showing_select > 2)
                showing_select -= 2;
            else
                showing_select = 0;

            // The ratio is clamped to 0..1 and then inverted, because a ScrollRect's
            // verticalNormalizedPosition is 1 at the top. Worked example: count 20 gives 5, minus
            // 2 gives 3; with 48 teams, totalTeams is 12; 3/12 = 0.25, so the position is 0.75.
            float final_normalized = (float)showing_select/(float)totalTeams;

            if (final_normalized > 1)
                final_normalized = 1;
            if (final_normalized < 0)
                final_normalized = 0;

            final_normalized = 1 - final_normalized;
            _New_Season_Scroll.verticalNormalizedPosition = final_normalized;


            new_Season_Field.text = "Season " + mDataManager.instance.GetCurrentSeason().ToString();
            new_Average_Season_Rating.text = "Average Rating: 0";
            // Resets the pick cursor so the first list tap fills slot 1, in step with the
            // highlight set earlier.
            _Current_Index = 1;


            mDataManager.instance.UpdateAllTeamRanks();
        }
    }

    /// <summary>
    /// Empties every slot and removes all highlights. OnClickStartNewSeason and the average
    /// calculation treat a slot as empty when its _Data is null, so Clear is expected to leave
    /// _Data unset.
    /// </summary>
    private void ClearNewSeasonTeamButtons()
    {
        season_Team_1.Clear();
        season_Team_1._Background.color = Un_Selection_Color;
        season_Team_2.Clear();
        season_Team_2._Background.color = Un_Selection_Color;
        season_Team_3.Clear();
        season_Team_3._Background.color = Un_Selection_Color;
        season_Team_4.Clear();
        season_Team_4._Background.color = Un_Selection_Color;
        season_Team_5.Clear();
        season_Team_5._Background.color = Un_Selection_Color;
        season_Team_6.Clear();
        season_Team_6._Background.color = Un_Selection_Color;
        season_Team_7.Clear();
        season_Team_7._Background.color = Un_Selection_Color;
        season_Team_8.Clear();
        season_Team_8._Background.color = Un_Selection_Color;
        season_Team_9.Clear();
        season_Team_9._Background.color = Un_Selection_Color;
        season_Team_10.Clear();
        season_Team_10._Background.color = Un_Selection_Color;
        season_Team_11.Clear();
        season_Team_11._Background.color = Un_Selection_Color;
        season_Team_12.Clear();
        season_Team_12._Background.color = Un_Selection_Color;
    }

    /// <summary>
    /// Destroys the picker entries, hides the first-run popup if it is still open, and returns to
    /// the main menu.
    /// </summary>
    public void OnClickNewBack()
    {
        CloseNewSeasonUI();
        _Pop_Up.SetActive(false);
        MainMenuController.instance.OpenUI();
    }

    public void ClosePopUp()
    {
        _Pop_Up.SetActive(false);
    }

    /// <summary>
    /// Places a tapped list entry into the slot at _Current_Index. An entry that is already claimed
    /// is ignored, so one team cannot fill two slots.
    /// </summary>
    public void ClickTeamUnactiveList(mTeamsButton _entry)
    {
        if (_entry.isClaimed)
            return;
        
        // If the target slot already held a team, that team's entry is released and didSwap is
        // set. On a swap, the highlight and index stay put, so the user can keep replacing the
        // same slot. Example: at index 3 with slot 3 empty, picking a team fills slot 3 and moves
        // the highlight and index to 4. At index 3 with team A already in slot 3, picking B
        // releases A, shows B, and the index stays 3.
        _entry.SetClaimed();
        bool didSwap = false;

        switch (_Current_Index)
        {
            case 1:
                if (season_Team_1._Ref_Button != null)
                {
                    season_Team_1._Ref_Button.SetUnclaimed();
                    didSwap = true;
                }
                season_Team_1._Ref_Button = _entry;
                season_Team_1.SetData(_entry._Data);
                // After filling an empty slot, the highlight moves to the next slot even if that
                // slot is already filled; the next pick there then counts as a swap.
                if (!didSwap)
                {
                    season_Team_1._Background.color = Un_Selection_Color;
                    season_Team_2._Background.color = _Selection_Color;
                }
                break;

            case 2:
                if (season_Team_2._Ref_Button != null)
                {
                    season_Team_2._Ref_Button.SetUnclaimed();
                    didSwap = true;
                }
                season_Team_2._Ref_Button = _entry;
                season_Team_2.SetData(_entry._Data);
                if (!didSwap)
                {
                    season_Team_2._Background.color = Un_Selection_Color;
                    season_Team_3._Background.color = _Selection_Color;
                }
                break;

            case 3:
                if (season_Team_3._Ref_Button != null)
                {
                    season_Team_3._Ref_Button.SetUnclaimed();
                    didSwap = true;
                }
                season_Team_3._Ref_Button = _entry;
                season_Team_3.SetData(_entry._Data);
                if (!didSwap)
                {
                    season_Team_3._Background.color = Un_Selection_Color;
                    season_Team_4._Background.color = _Selection_Color;
                }
                break;

            case 4:
                if (season_Team_4._Ref_Button != null)
                {
                    season_Team_4._Ref_Button.SetUnclaimed();
                    didSwap = true;
                }
                season_Team_4._Ref_Button = _entry;
                season_Team_4.SetData(_entry._Data);
                if (!didSwap)
                {
                    season_Team_4._Background.color = Un_Selection_Color;
                    season_Team_5._Background.color = _Selection_Color;
                }
                break;

            case 5:
                if (season_Team_5._Ref_Button != null)
                {
                    season_Team_5._Ref_Button.SetUnclaimed();
                    didSwap = true;
                }
                season_Team_5._Ref_Button = _entry;
                season_Team_5.SetData(_entry._Data);
                if (!didSwap)
                {
                    season_Team_5._Background.color = Un_Selection_Color;
                    season_Team_6._Background.color = _Selection_Color;
                }
                break;

            case 6:
                if (season_Team_6._Ref_Button != null)
                {
                    season_Team_6._Ref_Button.SetUnclaimed();
                    didSwap = true;
                }
                season_Team_6._Ref_Button = _entry;
                season_Team_6.SetData(_entry._Data);
                if (!didSwap)
                {
                    season_Team_6._Background.color = Un_Selection_Color;
                    season_Team_7._Background.color = _Selection_Color;
                }
                break;

            case 7:
                if (season_Team_7._Ref_Button != null)
                {
                    season_Team_7._Ref_Button.SetUnclaimed();
                    didSwap = true;
                }
                season_Team_7._Ref_Button = _entry;
                season_Team_7.SetData(_entry._Data);
                if (!didSwap)
                {
                    season_Team_7._Background.color = Un_Selection_Color;
                    season_Team_8._Background.color = _Selection_Color;
                }
                break;

            case 8:
                if (season_Team_8._Ref_Button != null)
                {
                    season_Team_8._Ref_Button.SetUnclaimed();
                    didSwap = true;
                }
                season_Team_8._Ref_Button = _entry;
                season_Team_8.SetData(_entry._Data);
                if (!didSwap)
                {
                    season_Team_8._Background.color = Un_Selection_Color;
                    season_Team_9._Background.color = _Selection_Color;
                }
                break;

            case 9:
                if (season_Team_9._Ref_Button != null)
                {
                    season_Team_9._Ref_Button.SetUnclaimed();
                    didSwap = true;
                }
                season_Team_9._Ref_Button = _entry;
                season_Team_9.SetData(_entry._Data);
                if (!didSwap)
                {
                    season_Team_9._Background.color = Un_Selection_Color;
                    season_Team_10._Background.color = _Selection_Color;
                }
                break;

            case 10:
                if (season_Team_10._Ref_Button != null)
                {
                    season_Team_10._Ref_Button.SetUnclaimed();
                    didSwap = true;
                }
                season_Team_10._Ref_Button = _entry;
                season_Team_10.SetData(_entry._Data);
                if (!didSwap)
                {
                    season_Team_10._Background.color = Un_Selection_Color;
                    season_Team_11._Background.color = _Selection_Color;
                }
                break;

            case 11:
                if (season_Team_11._Ref_Button != null)
                {
                    season_Team_11._Ref_Button.SetUnclaimed();
                    didSwap = true;
                }
                season_Team_11._Ref_Button = _entry;
                season_Team_11.SetData(_entry._Data);
                if (!didSwap)
                {
                    season_Team_11._Background.color = Un_Selection_Color;
                    season_Team_12._Background.color = _Selection_Color;
                }
                break;

            case 12:
                if (season_Team_12._Ref_Button != null)
                {
                    season_Team_12._Ref_Button.SetUnclaimed();
                    didSwap = true;
                }
                season_Team_12._Ref_Button = _entry;
                season_Team_12.SetData(_entry._Data);
                // Slot 12 has no following slot, so its highlight is kept rather than moved.
                season_Team_12._Background.color = _Selection_Color;
                break;
            default:
                break;
        }

        // The cursor never passes 12, so once the last slot is filled, later picks keep swapping
        // slot 12.
        if (_Current_Index < 12 && !didSwap)
        {
            _Current_Index += 1;
        }

        // The average is rebuilt from every filled slot after each pick and rounded down. For
        // example, ratings 80, 85 and 90 give 85, and ratings 80 and 85 give 82.5, which shows as
        // 82. The "0" default covers the case where no slot holds data.
        float total_rating = 0;
        float total_teams = 0;

        if (season_Team_1._Data != null){total_rating += season_Team_1._Data._Rating; total_teams++;}
        if (season_Team_2._Data != null) { total_rating += season_Team_2._Data._Rating; total_teams++; }
        if (season_Team_3._Data != null) { total_rating += season_Team_3._Data._Rating; total_teams++; }
        if (season_Team_4._Data != null) { total_rating += season_Team_4._Data._Rating; total_teams++; }
        if (season_Team_5._Data != null) { total_rating += season_Team_5._Data._Rating; total_teams++; }
        if (season_Team_6._Data != null) { total_rating += season_Team_6._Data._Rating; total_teams++; }
        if (season_Team_7._Data != null) { total_rating += season_Team_7._Data._Rating; total_teams++; }
        if (season_Team_8._Data != null) { total_rating += season_Team_8._Data._Rating; total_teams++; }
        if (season_Team_9._Data != null) { total_rating += season_Team_9._Data._Rating; total_teams++; }
        if (season_Team_10._Data != null) { total_rating += season_Team_10._Data._Rating; total_teams++; }
        if (season_Team_11._Data != null) { total_rating += season_Team_11._Data._Rating; total_teams++; }
        if (season_Team_12._Data != null) { total_rating += season_Team_12._Data._Rating; total_teams++; }

        new_Average_Season_Rating.text = "0";
        if (total_teams > 0 )
        {
            float avg_rating = total_rating/total_teams;
            avg_rating = Mathf.Floor(avg_rating);
            new_Average_Season_Rating.text = avg_rating.ToString();
        }
    }

    /// <summary>
    /// Moves the pick cursor to a tapped slot. The current slot's highlight is removed first, then
    /// the cursor takes the slot's _ID. IDs are expected to run from 1 to 12 to match
    /// season_Team_1..12; any other value highlights nothing and makes the next list pick fill no
    /// slot.
    /// </summary>
    public void ClickTeamActiveList(mTeamsButton _entry)
    {
        Debug.Log(_Current_Index);
        switch (_Current_Index)
        {
            case 1:
                season_Team_1._Background.color = Un_Selection_Color;
                break;

            case 2:
                season_Team_2._Background.color = Un_Selection_Color;
                break;

            case 3:
                season_Team_3._Background.color = Un_Selection_Color;
                break;

            case 4:
                season_Team_4._Background.color = Un_Selection_Color;
                break;

            case 5:
                season_Team_5._Background.color = Un_Selection_Color;
                break;

            case 6:
                season_Team_6._Background.color = Un_Selection_Color;
                break;

            case 7:
                season_Team_7._Background.color = Un_Selection_Color;
                break;

            case 8:
                season_Team_8._Background.color = Un_Selection_Color;
                break;

            case 9:
                season_Team_9._Background.color = Un_Selection_Color;
                break;

            case 10:
                season_Team_10._Background.color = Un_Selection_Color;
                break;

            case 11:
                season_Team_11._Background.color = Un_Selection_Color;
                break;

            case 12:
                season_Team_12._Background.color = Un_Selection_Color;
                break;
            default:
                break;
        }

        _Current_Index = _entry._ID;
        switch (_Current_Index)
        {
            case 1:
                season_Team_1._Background.color = _Selection_Color;
                break;

            case 2:
                season_Team_2._Background.color = _Selection_Color;
                break;
                
            case 3:
                season_Team_3._Background.color = _Selection_Color;
                break;
            
            case 4:
                season_Team_4._Background.color = _Selection_Color;
                break;
            
            case 5:
                season_Team_5._Background.color = _Selection_Color;
                break;

            case 6:
                season_Team_6._Background.color = _Selection_Color;
                break;
            
            case 7:
                season_Team_7._Background.color = _Selection_Color;
                break;
            
            case 8:
                season_Team_8._Background.color = _Selection_Color;
                break;

            case 9:
                season_Team_9._Background.color = _Selection_Color;
                break;
            
            case 10: 
                season_Team_10._Background.color = _Selection_Color;
                break;
            
            case 11: 
                season_Team_11._Background.color = _Selection_Color;
                break;

            case 12: 
                season_Team_12._Background.color = _Selection_Color;
                break;
            default:
                break;
        }
    }

    

    /// <summary>
    /// Hides the picker and destroys every instantiated entry, then empties the list so the next
    /// OpenUI starts fresh. The slots themselves are cleared by OpenUI, not here.
    /// </summary>
    public void CloseNewSeasonUI()
    {
        _Create_Season_Obj.SetActive(false);
        for (int i = 0; i < _Inactive_Objects.Count; i++)
        {
            Destroy(_Inactive_Objects[i].gameObject);
        }
        _Inactive_Objects.Clear();

        _Player_Object_1.gameObject.SetActive(false);
        _Player_Object_2.gameObject.SetActive(false);
    }

    /// <summary>
    /// Collects the slots in order from 1 to 12 and returns silently at the first empty one, so a
    /// season starts only when all twelve are filled. The list order becomes the game order: slot n
    /// is the opponent in game n.
    /// </summary>
    public void OnClickStartNewSeason()
    {
        List<mTeamData> teams = new List<mTeamData>();
        
        if (season_Team_1._Data != null)
        {
            teams.Add(season_Team_1._Data);
        }
        else
        {
            return;
        }

        if (season_Team_2._Data != null)
        {
            teams.Add(season_Team_2._Data);
        }
        else
        {
            return;
        }

        if (season_Team_3._Data != null)
        {
            teams.Add(season_Team_3._Data);
        }
        else
        {
            return;
        }

        if (season_Team_4._Data != null)
        {
            teams.Add(season_Team_4._Data);
        }
        else
        {
            return;
        }

        if (season_Team_5._Data != null)
        {
            teams.Add(season_Team_5._Data);
        }
        else
        {
            return;
        }

        if (season_Team_6._Data != null)
        {
            teams.Add(season_Team_6._Data);
        }
        else
        {
            return;
        }

        if (season_Team_7._Data != null)
        {
            teams.Add(season_Team_7._Data);
        }
        else
        {
            return;
        }

        if (season_Team_8._Data != null)
        {
            teams.Add(season_Team_8._Data);
        }
        else
        {
            return;
        }

        if (season_Team_9._Data != null)
        {
            teams.Add(season_Team_9._Data);
        }
        else
        {
            return;
        }

        if (season_Team_10._Data != null)
        {
            teams.Add(season_Team_10._Data);
        }
        else
        {
            return;
        }

        if (season_Team_11._Data != null)
        {
            teams.Add(season_Team_11._Data);
        }
        else
        {
            return;
        }

        if (season_Team_12._Data != null)
        {
            teams.Add(season_Team_12._Data);
        }
        else
        {
            return;
        }

        // Saves the teams first, then marks the season active, and only then switches screens, so
        // the continue screen loads the data just stored.
        mDataManager.instance.ConfirmSeasonData(teams);
        mDataManager.instance.setSeasonActive();

        mMenuTransitions.instance.LeagueNewToLeagueContinue();
    }

    /// <summary>
    /// Fills the running-season dashboard from mDataManager. LoadSeasonData must return at least
    /// twelve teams, and the current game must be between 1 and 12; otherwise the indexing below is
    /// out of range.
    /// </summary>
    public void OpenContinuneWindow()
    {
        _Current_Season_Obj.SetActive(true);
        MainMenuController.instance._Menu_Label.text = "League";

        MainMenuController.instance._Control_Button.gameObject.SetActive(true);
        MainMenuController.instance._Control_Button.onClick.RemoveAllListeners();
        MainMenuController.instance._Control_Button.onClick.AddListener(mMenuTransitions.instance.LeagueContinueToMainMenu);

        // The game number is 1-based, so teamNumber-1 picks the current opponent.
        int teamNumber = mDataManager.instance.GetCurrentSeasonGame();
        
        List<mTeamData> loaded_Teams =  mDataManager.instance.LoadSeasonData();
        continue_Team_1.SetData(loaded_Teams[0]);
        continue_Team_2.SetData(loaded_Teams[1]);
        continue_Team_3.SetData(loaded_Teams[2]);
        continue_Team_4.SetData(loaded_Teams[3]);
        continue_Team_5.SetData(loaded_Teams[4]);
        continue_Team_6.SetData(loaded_Teams[5]);
        continue_Team_7.SetData(loaded_Teams[6]);
        continue_Team_8.SetData(loaded_Teams[7]);
        continue_Team_9.SetData(loaded_Teams[8]);
        continue_Team_10.SetData(loaded_Teams[9]);
        continue_Team_11.SetData(loaded_Teams[10]);
        continue_Team_12.SetData(loaded_Teams[11]);

        continue_Season_Field.text = "Season " + mDataManager.instance.GetCurrentSeason().ToString();
        // The player's rank comes from GameController's team, while the opponent's rank comes from
        // the loaded season entry for the current game.
        continue_Team_Rating.text = "Rank #" + GameController.instance._Team_Data._Position.ToString();
        continue_Enemy_Team_Rating.text = "Rank #: " + loaded_Teams[teamNumber-1]._Position.ToString();
        continue_Player_WINLOSE.text = mDataManager.instance.GetWinsCurrentSeason().ToString() + " - " + mDataManager.instance.GetLosesCurrentSeason().ToString();
        
        continue_Enemy_Flag.sprite = mDataManager.instance.GetIconSprite(loaded_Teams[teamNumber-1]._Team_Flag_ID);
        continue_Player_Flag.sprite = mDataManager.instance.GetIconSprite(GameController.instance._Team_Data._Team_Flag_ID);
        continue_Current_Info.text = GameController.instance._Team_Data._Display_Name + " \nvs\n" + loaded_Teams[teamNumber-1]._Display_Name;

        continue_Current_Game.text =  "Game " + mDataManager.instance.GetCurrentSeasonGame().ToString();

        // STATS!!!

        _Stats_Games_Played.text = "GAMES:\t" + (mDataManager.instance.GetWinsCurrentSeason() + mDataManager.instance.GetLosesCurrentSeason() + mDataManager.instance.GetTiesCurrentSeason()).ToString();
        _Stats_Record.text = "RECORD:\t" + mDataManager.instance.GetWinsCurrentSeason().ToString() + " - " + mDataManager.instance.GetLosesCurrentSeason().ToString();
        // The sign of the streak gives its kind: positive counts wins and negative counts losses.
        // For example, -3 shows as "3L", and 0 shows as a plain 0.
        if (mDataManager.instance.GetStreakCurrentSeason() > 0)
        {
            _Stats_Streak.text = "STREAK:\t" + (mDataManager.instance.GetStreakCurrentSeason()).ToString() + "W";
        }
        else if (mDataManager.instance.GetStreakCurrentSeason() < 0)
        {
            _Stats_Streak.text = "STREAK:\t" + (Mathf.Abs(mDataManager.instance.GetStreakCurrentSeason())).ToString() + "L";
        }
        else
        {
            _Stats_Streak.text = "STREAK:\t0";
        }

        _Stats_Faceoffs.text = "FO: \t" + mDataManager.instance.GetFaceOffWinsCurrentSeasons().ToString() + " - " + mDataManager.instance.GetFaceOffLosesCurrentSeason().ToString();
        _Stats_Shots.text = "SHOTS:\t" + mDataManager.instance.GetShotsCurrentSeason().ToString();
        _Stats_Goals.text = "GOALS:\t" + mDataManager.instance.GetGoalsCurrentSeason().ToString();
        _Stats_Shots_On_Goal.text = "SOG:\t" + mDataManager.instance.GetShotsOnGOalCurrentSeason().ToString();
        _Stats_Saves.text = "SAVES:\t" + mDataManager.instance.GetGoalSavesCurrentSeason().ToString();
        // Shows saves divided by shots on goal as a fraction, not scaled to 100. For example, 12
        // saves from 20 shots shows 0.6. With no shots on goal it stays 0 instead of dividing by
        // zero.
        float savePercentage = 0;
        if (mDataManager.instance.GetShotsOnGOalCurrentSeason() != 0)
        {
            savePercentage = (float)mDataManager.instance.GetGoalSavesCurrentSeason()/(float)mDataManager.instance.GetShotsOnGOalCurrentSeason();
        }
        _Stats_Save_Percent.text = "SAVE %:\t" + savePercentage.ToString();
        _Stats_Turnover.text = "TO: \t" + mDataManager.instance.GetTurnoversCurrentSeason().ToString();
        _Stats_Groundballs.text = "GB: \t" + mDataManager.instance.GetGroundballsCurrentSeason().ToString();

    }

    /// <summary>
    /// Sets up both preview players for a match screen and moves the main camera to the two-player
    /// render point. Player 1 is dressed in the player's team colours (parsed from hex strings) and
    /// the uniform sets chosen by ID. Player 2 is only positioned and its hands switched here; each
    /// confirm screen dresses it afterwards. Nothing in this class moves the camera back.
    /// </summary>
    public void UpdateDoubleView()
    {
        _Player_Object_1.gameObject.SetActive(true);
        
        // Adds a stick to either player that lacks one, so the GetStick calls below never act on a
        // missing stick.
        if (_Player_Object_1.GetStick() == null)
        {
            _Player_Object_1.AddStick("Stick");
        }
        if (_Player_Object_2.GetStick() == null)
        {
            _Player_Object_2.AddStick("Stick");
        }
        
        _Player_Object_1.GetStick().gameObject.SetActive(true);
        _Player_Object_1.GetStick().gameObject.transform.localScale = new Vector3(1,1,1);

        _Player_Object_2.GetStick().gameObject.SetActive(true);
        _Player_Object_2.GetStick().gameObject.transform.localScale = new Vector3(1,1,1);
        
        _Player_Object_1.SetBaseColor(mConstants.hexToColor(GameController.instance._Team_Data._Base_Hex));
        _Player_Object_1.SetPrimaryColor(mConstants.hexToColor(GameController.instance._Team_Data._Primary_Hex));
        _Player_Object_1.SetSecondaryColor(mConstants.hexToColor(GameController.instance._Team_Data._Secondary_Hex));

        // The uniform IDs index directly into the customize data lists, so each ID must be within
        // the range of its list.
        _Player_Object_1.SetUpperMaterial(mCustomizeDataManager.instance._Upper_Sets[GameController.instance._Team_Data._Upper_Uniform_ID].GetMaterial());
        _Player_Object_1.SetLowerMaterial(mCustomizeDataManager.instance._Lower_Sets[GameController.instance._Team_Data._Lower_Uniform_ID].GetMaterial());
        _Player_Object_1.SetHeadMaterial(mCustomizeDataManager.instance._Helmet_Sets[GameController.instance._Team_Data._Head_Uniform_ID].GetMaterial());
        _Player_Object_1.SetStickMaterial(mCustomizeDataManager.instance._Stick_Sets[GameController.instance._Team_Data._Stick_Uniform_ID].GetMaterial());

        // Both players take the position and rotation of the faceoff marker transforms held by
        // GameController.
        _Player_Object_1.transform.position = GameController.instance.RV_FACEOFF_1.position;
        _Player_Object_1.transform.eulerAngles = GameController.instance.RV_FACEOFF_1.eulerAngles;

        _Player_Object_2.transform.position = GameController.instance.RV_FACEOFF_2.position;
        _Player_Object_2.transform.eulerAngles = GameController.instance.RV_FACEOFF_2.eulerAngles;
        _Player_Object_2._Control.TriggerSwitchHandsToLeft();

        _Player_Object_1.gameObject.SetActive(true);
        _Player_Object_2.gameObject.SetActive(true);

        Camera.main.transform.position = GameController.instance._Render_Camear_Double.position;
        Camera.main.transform.eulerAngles = GameController.instance._Render_Camear_Double.eulerAngles;
    }

    /// <summary>
    /// Closes the dashboard and its rankings, reopens the main menu, and then hides the preview
    /// players in case a confirm screen left them visible.
    /// </summary>
    public void OnClickContinueBack()
    {
        CloseContinueLeagueUI();
        MainMenuController.instance.OpenUI();
        _Player_Object_1.gameObject.SetActive(false);
        _Player_Object_2.gameObject.SetActive(false);
    }

    /// <summary>
    /// Wipes the running season, resets the game number to 1, and marks the season inactive before
    /// calling OpenUI. That order is what makes OpenUI build the new-season picker instead of
    /// reopening this dashboard, unless a tournament is active.
    /// </summary>
    public void OnClickNewLeague()
    {
        mDataManager.instance.ClearCurrentSeasonData();
        mDataManager.instance.SetCurrentSeasonGame(1);
        mDataManager.instance.setSeasonInactive();
        CloseContinueLeagueUI();
        OpenUI();
    }

    /// <summary>
    /// Also closes the rankings panel, so its rows are destroyed along with the dashboard.
    /// </summary>
    public void CloseContinueLeagueUI()
    {
        _Current_Season_Obj.SetActive(false);
        for (int i = 0; i < _Continue_Team_Data.Count; i++)
        {
            Destroy(_Continue_Team_Data[i]);
        }
        _Continue_Team_Data.Clear();
        CloseTeamRankings();
    }

    /// <summary>
    /// Lists every team in _Teams_Data plus the player's team, sorted with the comparison reversed
    /// (c2 against c1) so the order is the opposite of CompareTo's natural order. Rank numbers are
    /// index + 1. The player's row is found by reference equality with GameController's team. The
    /// row list must be empty on entry because rows are addressed by the loop index;
    /// CloseTeamRankings empties it.
    /// </summary>
    public void OnClickTeamRankings()
    {
        _Team_Ranking_Obj.SetActive(true);
        List<mTeamData> ata = mDataManager.instance._Teams_Data;
        List<mTeamData> sorted = new List<mTeamData>();
        for (int i = 0 ; i < ata.Count ; i ++)
        {
            sorted.Add(ata[i]);
        }
        sorted.Add(GameController.instance._Team_Data);
        sorted.Sort( delegate(mTeamData c1, mTeamData c2)
        {
            return c2.CompareTo(c1);
        });


        for (int i = 0; i < sorted.Count; i++)
        {
            GameObject gmRef = Instantiate(_Team_Ranking_Prefab);
            gmRef.GetComponent<mTeamRankingBulb>().SetData(sorted[i],i+1);
            _Team_Ranking_Blubs.Add(gmRef.GetComponent<mTeamRankingBulb>());
            _Team_Ranking_Blubs[i].gameObject.transform.SetParent(_Team_Ranking_Content_Pane.transform);
            _Team_Ranking_Blubs[i].gameObject.transform.localScale = Vector3.one;
            if (sorted[i] == GameController.instance._Team_Data)
            {
                _Team_Ranking_Blubs[i].SetSelected();
            }
        }
        // Starts the list at the top, since a normalized position of 1 is the top of a ScrollRect.
        _Team_Ranking_Scroll.GetComponent<ScrollRect>().verticalNormalizedPosition = 1;
    }
    public void CloseTeamRankings()
    {
        _Team_Ranking_Obj.SetActive(false);
        for (int i = 0; i < _Team_Ranking_Blubs.Count; i++)
        {
            Destroy(_Team_Ranking_Blubs[i].gameObject);
        }
        _Team_Ranking_Blubs.Clear();
    }

    
    /// <summary>
    /// Opens the confirm screen for the next tournament match. The opponent comes from
    /// GameController.enemy_Team_Data, which OnClickTournementNextGame sets just before calling
    /// this. The bracket is hidden, the preview is built, and the shared button is pointed back at
    /// the tournament.
    /// </summary>
    public void OpenConfirmFromTournement()
    {
        _Tournement_Object.SetActive(false);
        UpdateDoubleView();
        
        
        _Confirm_Game_Obj.SetActive(true);

        MainMenuController.instance._Menu_Label.text = "Tournement";

        MainMenuController.instance._Control_Button.gameObject.SetActive(true);
        MainMenuController.instance._Control_Button.onClick.RemoveAllListeners();
        MainMenuController.instance._Control_Button.onClick.AddListener(mMenuTransitions.instance.ConfirmToTournement);

        _Active_Enemy_Team_Data = GameController.instance.enemy_Team_Data;
        
        // Display Game Data
        confirm_Team_1_TXT.text = GameController.instance._Team_Data._Display_Name;
        confirm_Team_2_TXT.text = _Active_Enemy_Team_Data._Display_Name;
        confirm_Team_2_Flag.sprite = mDataManager.instance.GetIconSprite(_Active_Enemy_Team_Data._Team_Flag_ID);

        


        confirm_Game_Info_TXT.text = "TOURNAMENT " + mDataManager.instance.GetTournementGameNumber();

        // Apply Game Data to Opponent
        // 1. Uniform
        _Player_Object_2.SetHeadMaterialWithoutColor(mCustomizeDataManager.instance._Helmet_Sets[_Active_Enemy_Team_Data._Head_Uniform_ID].GetMaterial());
        _Player_Object_2.SetUpperMaterialWithoutColor(mCustomizeDataManager.instance._Upper_Sets[_Active_Enemy_Team_Data._Upper_Uniform_ID].GetMaterial());
        _Player_Object_2.SetLowerMaterialWithoutColor(mCustomizeDataManager.instance._Lower_Sets[_Active_Enemy_Team_Data._Lower_Uniform_ID].GetMaterial());
        _Player_Object_2.SetStickMaterialWithoutColor(mCustomizeDataManager.instance._Stick_Sets[_Active_Enemy_Team_Data._Stick_Uniform_ID].GetMaterial());

        // Display Data 
        List<mPlayerData> player = GameController.instance._Team_Data.GetTeamData();

        // The player's roster is shown from ten named fields in a fixed order: three of each
        // outfield group, then the goalie. The opponent's roster is shown from its GetTeamData
        // list.
        confirm_Players_Player[0].SetData(GameController.instance._Team_Data.Middie_1);
        confirm_Players_Player[1].SetData(GameController.instance._Team_Data.Middie_2);
        confirm_Players_Player[2].SetData(GameController.instance._Team_Data.Middie_3);
        confirm_Players_Player[3].SetData(GameController.instance._Team_Data.Attacker_1);
        confirm_Players_Player[4].SetData(GameController.instance._Team_Data.Attacker_2);
        confirm_Players_Player[5].SetData(GameController.instance._Team_Data.Attacker_3);
        confirm_Players_Player[6].SetData(GameController.instance._Team_Data.Defender_1);
        confirm_Players_Player[7].SetData(GameController.instance._Team_Data.Defender_2);
        confirm_Players_Player[8].SetData(GameController.instance._Team_Data.Defender_3);
        confirm_Players_Player[9].SetData(GameController.instance._Team_Data.Goalie);

        List<mPlayerData> enemy = _Active_Enemy_Team_Data.GetTeamData();

        for (int i = 0; i < enemy.Count; i++)
        {
            confirm_Enemys_Player[i].SetData(enemy[i]);
        }
        confirm_Player_Rect_2.GetComponent<ScrollRect>().verticalNormalizedPosition = 1f;

        confirm_Team_Rating.text = "Rank #" + GameController.instance._Team_Data._Position.ToString();
        confirm_Enemy_Rating.text = "Rank #" + _Active_Enemy_Team_Data._Position.ToString();
        confirm_Enemy_Flag.sprite = mDataManager.instance.GetIconSprite(_Active_Enemy_Team_Data._Team_Flag_ID);
        confirm_Player_Flag.sprite = mDataManager.instance.GetIconSprite(GameController.instance._Team_Data._Team_Flag_ID);

        _Player_Object_2.SetBaseColor(_Active_Enemy_Team_Data._Base_Uniform_Color);
        _Player_Object_2.SetPrimaryColor(_Active_Enemy_Team_Data._Primary_Uniform_Color);
        _Player_Object_2.SetSecondaryColor(_Active_Enemy_Team_Data._Secondary_Uniform_Color);


        // Called after both preview players are fully dressed and every label is filled.
        MainMenuController.instance.SetAnimationData();
    }

    /// <summary>
    /// Opens the confirm screen for the current league game. The opponent is the season entry at
    /// game number minus one. For example, game 4 reads leagueTeam[3] and the info line shows "Game
    /// 4". The shared button leads back to the season dashboard.
    /// </summary>
    public void OpenConfirmLeagueUI()
    {
        UpdateDoubleView();
        
        _Confirm_Game_Obj.SetActive(true);
        active_team_id = mDataManager.instance.GetCurrentSeasonGame() - 1;

        MainMenuController.instance._Menu_Label.text = "League";

        MainMenuController.instance._Control_Button.gameObject.SetActive(true);
        MainMenuController.instance._Control_Button.onClick.RemoveAllListeners();
        MainMenuController.instance._Control_Button.onClick.AddListener(mMenuTransitions.instance.LeagueConfirmToContinue);

        List<mTeamData> leagueTeam = mDataManager.instance.LoadSeasonData();
        _Active_Enemy_Team_Data = leagueTeam[active_team_id];

        // Display Game Data
        confirm_Team_1_TXT.text = GameController.instance._Team_Data._Display_Name;
        confirm_Team_2_TXT.text = _Active_Enemy_Team_Data._Display_Name;
        confirm_Team_2_Flag.sprite = mDataManager.instance.GetIconSprite(leagueTeam[active_team_id]._Team_Flag_ID);

        confirm_Game_Info_TXT.text = "Game " + (active_team_id  + 1);

        // Apply Game Data to Opponent
        // 1. Uniform
        _Player_Object_2.SetHeadMaterialWithoutColor(mCustomizeDataManager.instance._Helmet_Sets[leagueTeam[active_team_id]._Head_Uniform_ID].GetMaterial());
        _Player_Object_2.SetUpperMaterialWithoutColor(mCustomizeDataManager.instance._Upper_Sets[leagueTeam[active_team_id]._Upper_Uniform_ID].GetMaterial());
        _Player_Object_2.SetLowerMaterialWithoutColor(mCustomizeDataManager.instance._Lower_Sets[leagueTeam[active_team_id]._Lower_Uniform_ID].GetMaterial());
        _Player_Object_2.SetStickMaterialWithoutColor(mCustomizeDataManager.instance._Stick_Sets[leagueTeam[active_team_id]._Stick_Uniform_ID].GetMaterial());

        // Display Data 
        List<mPlayerData> player = GameController.instance._Team_Data.GetTeamData();

        confirm_Players_Player[0].SetData(GameController.instance._Team_Data.Middie_1);
        confirm_Players_Player[1].SetData(GameController.instance._Team_Data.Middie_2);
        confirm_Players_Player[2].SetData(GameController.instance._Team_Data.Middie_3);
        confirm_Players_Player[3].SetData(GameController.instance._Team_Data.Attacker_1);
        confirm_Players_Player[4].SetData(GameController.instance._Team_Data.Attacker_2);
        confirm_Players_Player[5].SetData(GameController.instance._Team_Data.Attacker_3);
        confirm_Players_Player[6].SetData(GameController.instance._Team_Data.Defender_1);
        confirm_Players_Player[7].SetData(GameController.instance._Team_Data.Defender_2);
        confirm_Players_Player[8].SetData(GameController.instance._Team_Data.Defender_3);
        confirm_Players_Player[9].SetData(GameController.instance._Team_Data.Goalie);

        confirm_Player_Rect_1.GetComponent<ScrollRect>().verticalNormalizedPosition = 1f;

        List<mPlayerData> enemy = _Active_Enemy_Team_Data.GetTeamData();

        for (int i = 0; i < enemy.Count; i++)
        {
            confirm_Enemys_Player[i].SetData(enemy[i]);
        }
        confirm_Player_Rect_2.GetComponent<ScrollRect>().verticalNormalizedPosition = 1f;

        confirm_Team_Rating.text = "Rank #" + GameController.instance._Team_Data._Position.ToString();
        confirm_Enemy_Rating.text = "Rank #" + _Active_Enemy_Team_Data._Position.ToString();
        confirm_Enemy_Flag.sprite = mDataManager.instance.GetIconSprite(leagueTeam[active_team_id]._Team_Flag_ID);
        confirm_Player_Flag.sprite = mDataManager.instance.GetIconSprite(GameController.instance._Team_Data._Team_Flag_ID);

        _Player_Object_2.SetBaseColor(_Active_Enemy_Team_Data._Base_Uniform_Color);
        _Player_Object_2.SetPrimaryColor(_Active_Enemy_Team_Data._Primary_Uniform_Color);
        _Player_Object_2.SetSecondaryColor(_Active_Enemy_Team_Data._Secondary_Uniform_Color);

        MainMenuController.instance.SetAnimationData();
    }

    /// <summary>
    /// Toggles GameController's invert flag for the player's kit and repaints player 1. Turning it
    /// on inverts each RGB channel (1 - c); for example, (0.2, 0.5, 1) becomes (0.8, 0.5, 0). The
    /// Color constructor used sets alpha to 1. Turning it off restores the stored uniform colours.
    /// </summary>
    public void ClickColorInvertPlayer()
    {

        Color orig_base = GameController.instance._Team_Data._Base_Uniform_Color;
        Color orig_primary = GameController.instance._Team_Data._Primary_Uniform_Color;
        Color orig_secondary = GameController.instance._Team_Data._Secondary_Uniform_Color;
        
        if (GameController.instance._Match_Player_Color_Invert)
        {
            GameController.instance._Match_Player_Color_Invert = false;
        }
        else
        {
            GameController.instance._Match_Player_Color_Invert = true;
            orig_base = new Color(1-orig_base.r, 1 - orig_base.g, 1 - orig_base.b);
            orig_primary = new Color(1-orig_primary.r, 1 - orig_primary.g, 1 - orig_primary.b);
            orig_secondary = new Color(1-orig_secondary.r, 1 - orig_secondary.g, 1 - orig_secondary.b);
        }
        _Player_Object_1.SetBaseColor(orig_base);
        _Player_Object_1.SetPrimaryColor(orig_primary);
        _Player_Object_1.SetSecondaryColor(orig_secondary);
    }

    /// <summary>
    /// Does the same for the opponent preview using _Active_Enemy_Team_Data, so a confirm screen
    /// must have set that first. The flag lives on GameController for the match.
    /// </summary>
    public void ClickColorInvertAway()
    {
        Color orig_base = _Active_Enemy_Team_Data._Base_Uniform_Color;
        Color orig_primary = _Active_Enemy_Team_Data._Primary_Uniform_Color;
        Color orig_secondary = _Active_Enemy_Team_Data._Secondary_Uniform_Color;

        if (GameController.instance._Match_Opponnet_Color_Invert)
        {
            GameController.instance._Match_Opponnet_Color_Invert = false;
        }
        else
        {
            GameController.instance._Match_Opponnet_Color_Invert = true;
            orig_base = new Color(1-orig_base.r, 1 - orig_base.g, 1 - orig_base.b);
            orig_primary = new Color(1-orig_primary.r, 1 - orig_primary.g, 1 - orig_primary.b);
            orig_secondary = new Color(1-orig_secondary.r, 1 - orig_secondary.g, 1 - orig_secondary.b);
        }
        _Player_Object_2.SetBaseColor(orig_base);
        _Player_Object_2.SetPrimaryColor(orig_primary);
        _Player_Object_2.SetSecondaryColor(orig_secondary);
    }

    /// <summary>
    /// Destroys any rows held in the two roster lists, then hides the confirm panel and both
    /// preview players.
    /// </summary>
    public void CloseConfirmLeagueUI()
    {
        for (int i = 0; i < _continue_Player_1_List.Count; i++)
        {
            Destroy(_continue_Player_1_List[i]);
        }
        for (int i = 0; i < _continue_Player_2_List.Count; i++)
        {
            Destroy(_continue_Player_2_List[i]);
        }

        _Confirm_Game_Obj.SetActive(false);
        _Player_Object_1.gameObject.SetActive(false);
        _Player_Object_2.gameObject.SetActive(false);
    }

    /// <summary>
    /// Passes the confirmed opponent to GameController before starting the match. On the tournament
    /// path, that value already matches what OpenConfirmFromTournement read.
    /// </summary>
    public void OnClickBegin()
    {
        GameController.instance.enemy_Team_Data = _Active_Enemy_Team_Data;
        GameController.instance.StartStandardGame();
       

    }

    /// <summary>
    /// Orders the picker entries by mTeamsButton.CompareTo and rebuilds their on-screen order.
    /// Every entry is first detached and then re-parented in sorted order, because re-parenting
    /// appends a child as the last sibling; re-parenting to the same parent would leave the old
    /// order. Scale is reset after each move because reparenting keeps world scale. Rank labels are
    /// index + 1.
    /// </summary>
    public void SortLists()
    {
        _Inactive_Objects.Sort( delegate(mTeamsButton c1, mTeamsButton c2)
        {
            return c1.CompareTo(c2);
        });

        for (int i = 0; i < _Inactive_Objects.Count; i ++ )
        {
            _Inactive_Objects[i].gameObject.transform.SetParent(null);
            _Inactive_Objects[i].gameObject.transform.localScale = Vector3.one;
        }

        for (int i = 0; i < _Inactive_Objects.Count; i ++ )
        {
            _Inactive_Objects[i].gameObject.transform.SetParent(_Unselected_Point.transform);
            _Inactive_Objects[i].gameObject.transform.localScale = Vector3.one;
            _Inactive_Objects[i].gameObject.transform.localPosition = new Vector3(0,0,0);
            _Inactive_Objects[i].SetRankPosition(i+1);
        }

        _Unselected_Rect_Scroll.GetComponent<ScrollRect>().verticalNormalizedPosition = 1;
        _Selected_Rect_Scroll.GetComponent<ScrollRect>().verticalNormalizedPosition = 1;
    }

    /// <summary>
    /// Draws the tournament bracket and, when the player is out or the final is done, shows the
    /// result popup. The bracket is generated only once. A player rank of 16 or better means the
    /// player's team is in the bracket. The game number (1 to 4, or 5 when finished) decides how
    /// many rounds are drawn.
    /// </summary>
    public void OpenTournementUI()
    {
        MainMenuController.instance._Menu_Label.text = "Tournement";

        MainMenuController.instance._Control_Button.gameObject.SetActive(true);
        MainMenuController.instance._Control_Button.onClick.RemoveAllListeners();
        MainMenuController.instance._Control_Button.onClick.AddListener(OnClickTournementBack);

        _Tournement_Object.SetActive(true);

        if(!mDataManager.instance.isTournementGenerated())
        {
            mDataManager.instance.GenerateTournement();
        }

        int num = mDataManager.instance.GetPlayerRankRelativeToTeams();
        int gameNum = mDataManager.instance.GetTournementGameNumber();

        if (num <= 16)
        {
            _Tournement_PopUp.SetActive(false);

            // The tournament is over for the player if they lost or the final is done. Placements
            // 1 to 3 show the same coin amounts that OnClickTournementNextGame pays: 2000, 1000
            // and 500. Any other placement than 1 to 4 leaves the popup texts unchanged.
            if (mDataManager.instance.GetPlayerLose() || gameNum == 5)
            {
                _Tournement_PopUp.SetActive(true);
                int placement = mDataManager.instance.GetTournementPlacement(mDataManager.instance.GetTournementNumber());
                if (placement == 1)
                {
                    tournement_Top_Text.text = "You won the National Championship!";
                    tournement_Place_Text.text = "1st";
                    tournement_Bellow_Text.text = "2000 Coins!";
                    tournement_Reward_Image.gameObject.SetActive(true);
                }
                else if (placement == 2)
                {
                    tournement_Top_Text.text = "You are the runner up in the National Championship!";
                    tournement_Place_Text.text = "2nd";
                    tournement_Bellow_Text.text = "1000 Coins!";
                    tournement_Reward_Image.gameObject.SetActive(true);
                }
                else if (placement == 3)
                {
                    tournement_Top_Text.text = "You've completed the tournament:";
                    tournement_Place_Text.text = "3rd";
                    tournement_Bellow_Text.text = "500 Coins!";
                    tournement_Reward_Image.gameObject.SetActive(true);
                }
                else if (placement == 4)
                {
                    tournement_Top_Text.text = "You've completed the tournement:";
                    tournement_Place_Text.text = "4th";
                    tournement_Bellow_Text.text = "Place Top 3 for Rewards";
                    tournement_Reward_Image.gameObject.SetActive(false);
                }

                // These checks cascade: each one increments gameNum, so every later round is also
                // simulated. Example: a loss in game 2 runs MakeRoundThree, MakeRoundFour and
                // MakeWinner, ending with gameNum 5. Storing 5 makes the next control press pay
                // out and end the tournament.
                if(gameNum == 1)
                {
                    MakeRoundTwo();
                    gameNum++;
                }
                if(gameNum == 2)
                {
                    MakeRoundThree();
                    gameNum++;
                }
                if(gameNum == 3)
                {
                    MakeRoundFour();
                    gameNum++;
                }
                if(gameNum == 4)
                {
                    MakeWinner();
                    gameNum++;
                }

                mDataManager.instance.SetTournementGameNumber(5);
                tournement_Control_Text.text = "New Season";

            }
            else
            {
                tournement_Control_Text.text = "Start Match";
            }
        }
        else
        {
            // A team ranked below 16 is not in the bracket. It shows its season rank and simulates
            // every round at once, and storing 5 makes the next press end the tournament.
            _Tournement_PopUp.SetActive(true);
            tournement_Place_Text.text = num.ToString();
            tournement_Control.onClick.RemoveAllListeners();
            tournement_Control_Text.text = "Continue";
            
            tournement_Top_Text.text = "You've completed a season:";
            tournement_Place_Text.text = num.ToString();
            tournement_Bellow_Text.text = "Try again - earn rewards by making and placing in the National Championship!";
            tournement_Reward_Image.gameObject.SetActive(false);
            
            mDataManager.instance.SetTournementGameNumber(5);
            gameNum = 5;

            MakeRoundTwo();
            MakeRoundThree();
            MakeRoundFour();
            MakeWinner();
        }

        // Round 1 pairs seed k against seed 17-k, i.e. index i against 15-i, in the bracket order
        // 1v16, 8v9, 4v13, 5v12, 2v15, 7v10, 3v14, 6v11. That order must match MakeRoundTwo, whose
        // winners pair up in the same sequence.
        List<mTeamData> teams = mDataManager.instance.GetTournementTeams(1);
        SetBracketGameData(Bracket_Round1_Game1, teams[0]._Display_Name, 1, teams[15]._Display_Name, 16);
        SetBracketGameData(Bracket_Round1_Game2, teams[7]._Display_Name, 8, teams[8]._Display_Name, 9);
        SetBracketGameData(Bracket_Round1_Game3, teams[3]._Display_Name, 4, teams[12]._Display_Name, 13);
        SetBracketGameData(Bracket_Round1_Game4, teams[4]._Display_Name, 5, teams[11]._Display_Name, 12);
        SetBracketGameData(Bracket_Round1_Game5, teams[1]._Display_Name, 2, teams[14]._Display_Name, 15);
        SetBracketGameData(Bracket_Round1_Game6, teams[6]._Display_Name, 7, teams[9]._Display_Name, 10);
        SetBracketGameData(Bracket_Round1_Game7, teams[2]._Display_Name, 3, teams[13]._Display_Name, 14);
        SetBracketGameData(Bracket_Round1_Game8, teams[5]._Display_Name, 6, teams[10]._Display_Name, 11);

        // Later rounds are drawn only once the game number has passed them. They pass 0 for seeds,
        // which SetBracketGameData shows as blank.
        if(gameNum > 1)
        {
            teams = mDataManager.instance.GetTournementTeams(2);
            SetBracketGameData(Bracket_Round2_Game1, teams[0]._Display_Name, 0, teams[1]._Display_Name,0);
            SetBracketGameData(Bracket_Round2_Game2, teams[2]._Display_Name, 0, teams[3]._Display_Name, 0);
            SetBracketGameData(Bracket_Round2_Game3, teams[4]._Display_Name, 0, teams[5]._Display_Name, 0);
            SetBracketGameData(Bracket_Round2_Game4, teams[6]._Display_Name, 0, teams[7]._Display_Name, 0);
        }
        else
        {
            SetBracketGameData(Bracket_Round2_Game1, string.Empty, 0,string.Empty, 0);
            SetBracketGameData(Bracket_Round2_Game2, string.Empty, 0,string.Empty, 0);
            SetBracketGameData(Bracket_Round2_Game3, string.Empty, 0,string.Empty, 0);
            SetBracketGameData(Bracket_Round2_Game4, string.Empty, 0,string.Empty, 0);
        }

        if(gameNum > 2)
        {
            teams = mDataManager.instance.GetTournementTeams(3);
            SetBracketGameData(Bracket_Round3_Game1, teams[0]._Display_Name, 0, teams[1]._Display_Name, 0);
            SetBracketGameData(Bracket_Round3_Game2, teams[2]._Display_Name, 0, teams[3]._Display_Name, 0);
        }
        else
        {
            SetBracketGameData(Bracket_Round3_Game1, string.Empty, 0,string.Empty, 0);
            SetBracketGameData(Bracket_Round3_Game2, string.Empty, 0,string.Empty, 0);
        }

        if(gameNum > 3)
        {
            teams = mDataManager.instance.GetTournementTeams(4);
            SetBracketGameData(Bracket_Round4_Game1, teams[0]._Display_Name, 0, teams[1]._Display_Name, 0);
        }
        else
        {
            SetBracketGameData(Bracket_Round4_Game1, string.Empty, 0,string.Empty, 0);
        }

        if (gameNum > 4)
        {
            teams = mDataManager.instance.GetTournementTeams(5);
            _Winner_Text.text = teams[0]._Display_Name;
        }   
        else
        {
            _Winner_Text.text = string.Empty;
        }

    }

    /// <summary>
    /// Shows two names with both seed numbers left blank.
    /// </summary>
    private void SetBracketGameData(mUITournementBurb _burb, string t1, string t2)
    {
        SetBracketGameData(_burb,t1,0,t2,0);
    }
    /// <summary>
    /// A number of 0 means "show no number", so seeds start at 1.
    /// </summary>
    private void SetBracketGameData(mUITournementBurb _burb, string t1, int num_1, string t2, int num_2)
    {
        _burb._Name_1.text = t1;
        if (num_1 != 0)
            _burb._Number_1.text = num_1.ToString();
        else
            _burb._Number_1.text = string.Empty;

        _burb._Name_2.text = t2;
        if (num_2 != 0)
            _burb._Number_2.text = num_2.ToString();
        else
            _burb._Number_2.text = string.Empty;

    }

    /// <summary>
    /// Builds the eight-team second round from the round-1 pairings, in the same order as the
    /// displayed bracket. A pairing that holds the player's team advances GameController's last
    /// game winner, or the player's team if that is null. Any other pairing is simulated: a result
    /// of 1 advances the first team and any other result advances the second. Adjacent results meet
    /// next; for example, the winner of 1v16 faces the winner of 8v9.
    /// </summary>
    public void MakeRoundTwo()
    {
        List<mTeamData> foundTeams = mDataManager.instance.GetTournementTeams(1);
        List<mTeamData> newTeams = new List<mTeamData>();

        int teamResult = 0;

        if (foundTeams[0].isPlayerTeam || foundTeams[15].isPlayerTeam)
        {
            if (GameController.instance._Last_Game_Winner == null)
            {
                newTeams.Add(GameController.instance._Team_Data);
            }
            else
            {
                newTeams.Add(GameController.instance._Last_Game_Winner);
            }
        }
        else
        {
            teamResult = mConstants.PlayTwoTeamsBehindScenes(foundTeams[0],foundTeams[15]);
            if(teamResult == 1)
            {
                newTeams.Add(foundTeams[0]);
            }
            else
            {
                newTeams.Add(foundTeams[15]);
            }
        }

        if (foundTeams[7].isPlayerTeam || foundTeams[8].isPlayerTeam)
        {
            if (GameController.instance._Last_Game_Winner == null)
            {
                newTeams.Add(GameController.instance._Team_Data);
            }
            else
            {
                newTeams.Add(GameController.instance._Last_Game_Winner);
            }
        }
        else
        {
            teamResult = mConstants.PlayTwoTeamsBehindScenes(foundTeams[7],foundTeams[8]);
            if(teamResult == 1)
            {
                newTeams.Add(foundTeams[7]);
            }
            else
            {
                newTeams.Add(foundTeams[8]);
            }
        }

        if (foundTeams[3].isPlayerTeam || foundTeams[12].isPlayerTeam)
        {
            if (GameController.instance._Last_Game_Winner == null)
            {
                newTeams.Add(GameController.instance._Team_Data);
            }
            else
            {
                newTeams.Add(GameController.instance._Last_Game_Winner);
            }
        }
        else
        {
            teamResult = mConstants.PlayTwoTeamsBehindScenes(foundTeams[3],foundTeams[12]);
            if(teamResult == 1)
            {
                newTeams.Add(foundTeams[3]);
            }
            else
            {
                newTeams.Add(foundTeams[12]);
            }
        }

        if (foundTeams[4].isPlayerTeam || foundTeams[11].isPlayerTeam)
        {
            if (GameController.instance._Last_Game_Winner == null)
            {
                newTeams.Add(GameController.instance._Team_Data);
            }
            else
            {
                newTeams.Add(GameController.instance._Last_Game_Winner);
            }
        }
        else
        {
            teamResult = mConstants.PlayTwoTeamsBehindScenes(foundTeams[4],foundTeams[11]);
            if(teamResult == 1)
            {
                newTeams.Add(foundTeams[4]);
            }
            else
            {
                newTeams.Add(foundTeams[11]);
            }
        }

        if (foundTeams[1].isPlayerTeam || foundTeams[14].isPlayerTeam)
        {
            if (GameController.instance._Last_Game_Winner == null)
            {
                newTeams.Add(GameController.instance._Team_Data);
            }
            else
            {
                newTeams.Add(GameController.instance._Last_Game_Winner);
            }
        }
        else
        {
            teamResult = mConstants.PlayTwoTeamsBehindScenes(foundTeams[1],foundTeams[14]);
            if(teamResult == 1)
            {
                newTeams.Add(foundTeams[1]);
            }
            else
            {
                newTeams.Add(foundTeams[14]);
            }
        }

        if (foundTeams[6].isPlayerTeam || foundTeams[9].isPlayerTeam)
        {
            if (GameController.instance._Last_Game_Winner == null)
            {
                newTeams.Add(GameController.instance._Team_Data);
            }
            else
            {
                newTeams.Add(GameController.instance._Last_Game_Winner);
            }
        }
        else
        {
            teamResult = mConstants.PlayTwoTeamsBehindScenes(foundTeams[6],foundTeams[9]);
            if(teamResult == 1)
            {
                newTeams.Add(foundTeams[6]);
            }
            else
            {
                newTeams.Add(foundTeams[9]);
            }
        }

        if (foundTeams[2].isPlayerTeam || foundTeams[13].isPlayerTeam)
        {
            if (GameController.instance._Last_Game_Winner == null)
            {
                newTeams.Add(GameController.instance._Team_Data);
            }
            else
            {
                newTeams.Add(GameController.instance._Last_Game_Winner);
            }
        }
        else
        {
            teamResult = mConstants.PlayTwoTeamsBehindScenes(foundTeams[2],foundTeams[13]);
            if(teamResult == 1)
            {
                newTeams.Add(foundTeams[2]);
            }
            else
            {
                newTeams.Add(foundTeams[13]);
            }
        }

        if (foundTeams[5].isPlayerTeam || foundTeams[10].isPlayerTeam)
        {
            if (GameController.instance._Last_Game_Winner == null)
            {
                newTeams.Add(GameController.instance._Team_Data);
            }
            else
            {
                newTeams.Add(GameController.instance._Last_Game_Winner);
            }
        }
        else
        {
            teamResult = mConstants.PlayTwoTeamsBehindScenes(foundTeams[5],foundTeams[10]);
            if(teamResult == 1)
            {
                newTeams.Add(foundTeams[5]);
            }
            else
            {
                newTeams.Add(foundTeams[10]);
            }
        }

        mDataManager.instance.SetTournementTeams(2, newTeams);
        
    }

    /// <summary>
    /// Halves the round-2 list into the semi-final round by pairing adjacent entries (0 with 1, 2
    /// with 3, and so on), using the same player and simulation rules as MakeRoundTwo. The list
    /// length must be even, or reading i + 1 goes out of range.
    /// </summary>
    public void MakeRoundThree()
    {
        List<mTeamData> foundTeams = mDataManager.instance.GetTournementTeams(2);
        List<mTeamData> newTeams = new List<mTeamData>();

        int cap = foundTeams.Count / 2;

        int teamResult = 0;

        for (int i = 0; i < foundTeams.Count; i += 2)
        {
            int ip1 = i + 1;
            if (foundTeams[ip1].isPlayerTeam || foundTeams[i].isPlayerTeam)
            {
                if (GameController.instance._Last_Game_Winner == null)
                {
                    Debug.Log("No game played last, use player");
                    newTeams.Add(GameController.instance._Team_Data);
                }
                else
                {
                    newTeams.Add(GameController.instance._Last_Game_Winner);
                }
            }
            else
            {
                teamResult = mConstants.PlayTwoTeamsBehindScenes(foundTeams[i],foundTeams[i+1]);
                if(teamResult == 1)
                {
                    newTeams.Add(foundTeams[i]);
                }
                else
                {
                    newTeams.Add(foundTeams[i+1]);
                }
            }
        }

        mDataManager.instance.SetTournementTeams(3, newTeams);
    }

    /// <summary>
    /// Pairs the four semi-finalists the same adjacent way and stores the two finalists as round 4.
    /// </summary>
    public void MakeRoundFour()
    {
        List<mTeamData> foundTeams = mDataManager.instance.GetTournementTeams(3);
        List<mTeamData> newTeams = new List<mTeamData>();

        int teamResult = 0;

        for (int i = 0; i < foundTeams.Count; i += 2)
        {
            int ip1 = i + 1;
            if (foundTeams[ip1].isPlayerTeam || foundTeams[i].isPlayerTeam)
            {
                if (GameController.instance._Last_Game_Winner == null)
                {
                    Debug.Log("No game played last, use player");
                    newTeams.Add(GameController.instance._Team_Data);
                }
                else
                {
                    newTeams.Add(GameController.instance._Last_Game_Winner);
                }
            }
            else
            {
                teamResult = mConstants.PlayTwoTeamsBehindScenes(foundTeams[i],foundTeams[i+1]);
                if(teamResult == 1)
                {
                    newTeams.Add(foundTeams[i]);
                }
                else
                {
                    newTeams.Add(foundTeams[i+1]);
                }
            }
        }

        mDataManager.instance.SetTournementTeams(4, newTeams);
    }

    /// <summary>
    /// Plays the final between the two finalists and stores the single champion as round 5;
    /// OpenTournementUI reads it for the winner label.
    /// </summary>
    public void MakeWinner()
    {
        List<mTeamData> foundTeams = mDataManager.instance.GetTournementTeams(4);
        List<mTeamData> newTeams = new List<mTeamData>();

        int teamResult = 0;
        
        for (int i = 0; i < foundTeams.Count; i += 2)
        {
            int ip1 = i + 1;
            if (foundTeams[ip1].isPlayerTeam || foundTeams[i].isPlayerTeam)
            {
                if (GameController.instance._Last_Game_Winner == null)
                {
                    Debug.Log("No game played last, use player");
                    newTeams.Add(GameController.instance._Team_Data);
                }
                else
                {
                    newTeams.Add(GameController.instance._Last_Game_Winner);
                }
            }
            else
            {
                teamResult = mConstants.PlayTwoTeamsBehindScenes(foundTeams[i],foundTeams[i+1]);
                if(teamResult == 1)
                {
                    newTeams.Add(foundTeams[i]);
                }
                else
                {
                    newTeams.Add(foundTeams[i+1]);
                }
            }
        }

        mDataManager.instance.SetTournementTeams(5, newTeams);
    }

    public void OnClickTournementBack()
    {
        _Tournement_Object.SetActive(false);
        MainMenuController.instance.OpenUI();
    }

    public void CloseTournementPopUp()
    {
        _Tournement_PopUp.SetActive(false);
    }

    /// <summary>
    /// Past game 4, pays coins for placements 1 to 3, then ends the tournament; fourth place and
    /// lower get nothing. Otherwise it finds the player's opponent in the current round's list.
    /// Round 1 is stored in seed order, so the opponent is at the mirrored index: index 0 meets 15,
    /// index 7 meets 8. Later rounds are stored in bracket order, so the opponent is the adjacent
    /// partner: index 4 meets 5, and index 5 meets 4. If the player's team is not in the list, a
    /// null opponent is passed on.
    /// </summary>
    public void OnClickTournementNextGame()
    {
        int num = mDataManager.instance.GetTournementGameNumber();

        if(num > 4)
        {
            int placement = mDataManager.instance.GetTournementPlacement(mDataManager.instance.GetTournementNumber());
            if (placement == 1)
            {
                // Coins are added to the saved total first, and then the main menu counter
                // animates up to it.
                mDataManager.instance.SetCoins(mDataManager.instance.GetCoins() + 2000);
                MainMenuController.instance.AddCoinsOverTime();
            }
            else if (placement == 2)
            {
                mDataManager.instance.SetCoins(mDataManager.instance.GetCoins() + 1000);
                MainMenuController.instance.AddCoinsOverTime();
            }
            else if (placement == 3)
            {
                mDataManager.instance.SetCoins(mDataManager.instance.GetCoins() + 500);
                MainMenuController.instance.AddCoinsOverTime();
            }
            EndTournement();
        }
        else
        {
            List<mTeamData> referenceList = mDataManager.instance.GetTournementTeams(num);

            mTeamData playerEnemy = null;
            for (int i = 0; i < referenceList.Count; i++)
            {
                if (referenceList[i].isPlayerTeam)
                {
                    if(num == 1)
                    {
                        playerEnemy = referenceList[referenceList.Count - i - 1];
                    }
                    else if ( i % 2 == 0 )
                    {
                        playerEnemy = referenceList[i+1];
                    }
                    else
                    {
                        playerEnemy = referenceList[i-1];
                    }
                }
            }

            GameController.instance.enemy_Team_Data = playerEnemy;
            OpenConfirmFromTournement();
        }
    }

    /// <summary>
    /// Lets mDataManager close out the tournament, hides the bracket, and returns to the main menu.
    /// </summary>
    public void EndTournement()
    {
        mDataManager.instance.EndTournement();
        _Tournement_Object.SetActive(false);
        MainMenuController.instance.OpenUI();
    }

    public void ClickAbandon()
    {
        _Abandon_PopUp.SetActive(true);
    }

    /// <summary>
    /// Hands the switch back to the new-season screen to the menu transition, then hides the
    /// confirmation popup.
    /// </summary>
    public void ConfirmAbandon()
    {
        mMenuTransitions.instance.LeagueContinueToLeagueNew();
        _Abandon_PopUp.SetActive(false);
    }

    public void CancleAbandon()
    {
        _Abandon_PopUp.SetActive(false);
    }
}
