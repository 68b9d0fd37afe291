/*
 * Drives a statistics screen that lists per-player stat rows for one game of one season. OpenUI
 * fills the season dropdown, resets to season 1, and fills the game dropdown with match names and
 * builds rows for game 1, unless the current season and game are both 1. Each row is a prefab
 * instance parented under the content rect and given one entry from an mTeamStatsData loaded by a
 * key built from the season and game numbers. Dropdown changes destroy the existing rows before
 * rebuilding, and CloseUI destroys them and hides the panel.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class mUIStats : MonoBehaviour
{
    public GameObject _Obj;
    public GameObject _Content_Rect;
    public GameObject _Blub_Prefab;
    private mTeamStatsData _active_data;

    public static mUIStats instance;

    private List<GameObject> _UI_Elements = new List<GameObject>();

    /// <summary>
    /// One-based season number used to build storage keys; dropdown entries are zero-based, so the
    /// handlers add one.
    /// </summary>
    private int _active_season_index = 1;

    public Dropdown _Dropdown_Games;
    public Dropdown _Dropdown_Seasons;

    public Text _Game_Title;
    public Text _NO_GAMES_FOUND;

    private int _active_game_index;

    /// <summary>
    /// Rows are added both here and to _UI_Elements; ClearListObjects empties only this list, while
    /// CloseUI empties both.
    /// </summary>
    List<GameObject> _List_Objects = new List<GameObject>();

    public Sprite _Panel_1_Backdrop;
    public Sprite _Panel_2_Backdrop;

    void Awake()
    {
        instance = this;
        _Obj.SetActive(false);
        _NO_GAMES_FOUND.gameObject.SetActive(false);
    }

    public void OpenUI()
    {
        _Obj.SetActive(true);
        MainMenuController.instance._Menu_Label.text = "Statistics";
        MainMenuController.instance._Control_Button.onClick.RemoveAllListeners();
        MainMenuController.instance._Control_Button.onClick.AddListener(mMenuTransitions.instance.StatsToTeam);
        _Game_Title.text = string.Empty;
        // The season dropdown is shown at its first entry, matching _active_season_index = 1
        // below; a change fires OnClickDropDownSeasons, whose rows are cleared before the rebuild.
        _Dropdown_Seasons.value = 0;

        int _total_seasons = mDataManager.instance.GetTotalSeasonsPlayed();

        List<string> season_names = new List<string>();

        _Dropdown_Seasons.ClearOptions();

        // Labels start at Season 1, so three seasons played produce Season 1, Season 2 and Season
        // 3.
        for (int i = 0; i < _total_seasons; i++)
        {
            season_names.Add("Season " + (i + 1));
        }

        _Dropdown_Seasons.AddOptions(season_names);

        _Dropdown_Games.ClearOptions();

        _active_season_index = 1;

        int _maxinds = mDataManager.instance.GetCurrentSeason();
        int _maxskag = mDataManager.instance.GetCurrentSeasonGame();

        // When the current season and game are both 1, only the no-games label is shown, and no
        // game entries or rows are built.
        if (_maxinds == 1 && _maxskag == 1)
        {
            _NO_GAMES_FOUND.gameObject.SetActive(true);
        }
        else
        {
            _NO_GAMES_FOUND.gameObject.SetActive(false);
            ClearListObjects();
            BuildGameDropdownData();
            BuildGameData(1);
        }        
    }

    /// <summary>
    /// Loads stats for the given one-based game in _active_season_index and builds one row per
    /// entry; for season 2 and index 3 the key is SEASON_2_GAME_3_STATS. The title reads the game
    /// dropdown's selected option, so the dropdown must already have options.
    /// </summary>
    void BuildGameData(int index)
    {
        _active_game_index = index;

        string key_root = "SEASON_" + _active_season_index;
        _active_data = new mTeamStatsData();
        _active_data.LoadData(key_root + "_GAME_" + index + "_STATS");

        for (int i = 0; i < _active_data.GetData().Count; i++)
        {
            GameObject _stat_blub = Instantiate(_Blub_Prefab) as GameObject;
            _UI_Elements.Add(_stat_blub);
            _stat_blub.transform.SetParent(_Content_Rect.transform);
            _stat_blub.transform.localScale = new Vector3(1, 1, 1);

            _stat_blub.GetComponent<mPlayerStatBlub>().SetData(_active_data.GetData()[i]);

            // Even rows get the first backdrop and odd rows the second, so rows alternate starting
            // with panel 1.
            if (i % 2 == 0)
            {
                _stat_blub.GetComponent<mPlayerStatBlub>()._Background.sprite = _Panel_1_Backdrop;
            }
            else
            {
                _stat_blub.GetComponent<mPlayerStatBlub>()._Background.sprite = _Panel_2_Backdrop;
            }

            _List_Objects.Add(_stat_blub);
        }

        _Game_Title.text = _Dropdown_Games.options[_Dropdown_Games.value].text;
    }

    public void CloseUI()
    {
        for (int i = 0; i < _UI_Elements.Count; i++)
        {
            Destroy(_UI_Elements[i]);
        }
        _UI_Elements.Clear();
        _Obj.SetActive(false);

        ClearListObjects();
    }

    void ClearListObjects()
    {
        for (int i = 0; i < _List_Objects.Count; i++)
        {
            Destroy(_List_Objects[i]);
        }
        _List_Objects.Clear();
    }

    public void OnClickDropDownGames(int index)
    {        
        ClearListObjects();

        // The selected zero-based entry maps to a one-based game number, so entry 0 loads game 1.
        BuildGameData(_Dropdown_Games.value + 1);
    }

    public void OnClickDropDownSeasons(int index)
    {
        _active_season_index = _Dropdown_Seasons.value + 1;
        ClearListObjects();
        // Rows are cleared before this check, so a season with zero games leaves an empty list
        // with the no-games label.
        int max_games = mDataManager.instance.GetTotalGamesPlayedInASeason(_active_season_index);
        if (max_games == 0)
        {
            _NO_GAMES_FOUND.gameObject.SetActive(true);
        }
        else
        {
            _NO_GAMES_FOUND.gameObject.SetActive(false);
            BuildGameDropdownData();
            BuildGameData(1);
        }
    }

    void BuildGameDropdownData()
    {
        List<string> stat_names = new List<string>();

        string key_root = "SEASON_" + _active_season_index;
        // Entry i holds the match name for game i+1, which keeps entry positions aligned with the
        // game numbers BuildGameData uses.
        int _total_games = mDataManager.instance.GetTotalGamesPlayedInASeason(_active_season_index);

        _Dropdown_Games.ClearOptions();

        for(int i = 0; i < _total_games; i++)
        {
            mTeamStatsData _data = new mTeamStatsData();            

            stat_names.Add(mDataManager.instance.GetMatchNameBySeason(_active_season_index, i+1));
        }
        _Dropdown_Games.AddOptions(stat_names);
    }
}
