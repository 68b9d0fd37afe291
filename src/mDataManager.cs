/*
 * Saves and loads game state through Unity PlayerPrefs under fixed or composed string keys: the
 * player's team, the AI teams built from a CSV table, season counters, tournament brackets, shop,
 * icon and color unlock flags, and coins. Constructing an instance registers it in the static
 * field. InitData loads or creates the player team before it ranks the AI teams against it, and
 * creating the AI teams reads the CSV asset held by GameController. Most season getters and
 * setters build their key from the current season number, so changing that number redirects every
 * later read and write. SerializeSaveData and UnserializeLoadData pack coins, team, icon and
 * customization data into one '?'-separated string.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// Apart from the AI team lists and the tournament flag, values live in PlayerPrefs and are read
/// fresh on each call, so two calls can see different values if something writes between them.
/// </summary>
public class mDataManager
{
    //Instance
    public static mDataManager instance;

    #region Team Data Keys
    /// <summary>
    /// Flags the player's team as created (1) or not (0); the same string is also the prefix of the
    /// per-position draft flags, with the position enum name appended.
    /// </summary>
    public static string _TEAM_VALID_KEY = "Team_Vald";
    public static string _TEAM_ID = "Team";

    public static string _SUB_COUNT_KEY = "Sub_Count";

    public static string _MIDDIE_1_KEY = "Middie_1";
    public static string _MIDDIE_2_KEY = "Middie_2";
    public static string _MIDDIE_3_KEY = "Middie_3";

    public static string _ATTACKER_1_KEY = "Attacker_1";
    public static string _ATTACKER_2_KEY = "Attacker_2";
    public static string _ATTACKER_3_KEY = "Attacker_3";

    public static string _DEFENDER_1_KEY = "Defender_1";
    public static string _DEFENDER_2_KEY = "Defender_2";
    public static string _DEFENDER_3_KEY = "Defender_3";

    public static string _GOALIE_KEY = "Goalie";
    public static string _SUB_KEY = "Sub";

    #endregion

    #region AI Team Data Keys

    /// <summary>
    /// Followed by a team's list index, e.g. "AI_TEAM_INDEX_0", for each saved AI team;
    /// CreateTeamsData, LoadTeamsData and SaveAITeamData must all use the same index for a team.
    /// </summary>
    public static string AI_SAVE_KEY = "AI_TEAM_INDEX_";

    #endregion



    #region Shop Data Keys

    public static string SHOP_KEY = "SHOP";
    #endregion

    #region SEASON_DATA
    public static string _IS_SEASON_ACTIVE = "is_season_active";
    public static string _SEASON_ID = "SEASON";
    #endregion

    #region Misc Data
    public static string _COINS = "COINS";
    public static string _FULL_GAME= "FULL_GAME_BOUGHT";
    #endregion

    #region Variables

    /// <summary>
    /// Set only by GenerateTournement and kept in memory; nothing here writes it to PlayerPrefs, so
    /// a new instance starts with false until a tournament is generated again.
    /// </summary>
    public bool isPlayerTeamInTournement;

    /// <summary>
    /// Holds AI teams only; after CreateTeamsData on an empty list, a team's place here matches its
    /// _Index_In_Teams_List and its save key suffix.
    /// </summary>
    public List<mTeamData> _Teams_Data = new List<mTeamData>();
    /// <summary>
    /// Holds the same team objects as _Teams_Data, reordered by UpdateTeamPositions with the
    /// player's team removed; it stays empty until that method runs.
    /// </summary>
    public List<mTeamData> sorted_Teams_Data = new List<mTeamData>();

    #endregion

      //setup this class as singelton
    public mDataManager()
    {
        // Each construction overwrites the static instance, so the most recently built manager is
        // the one reached through instance in InitData and EndTournement.
        instance = this;
    }

    //Initilize all data
    public void InitData()
    {
        // The player's team is set first because UpdateTeamPositions below adds
        // GameController.instance._Team_Data to the ranking; a fresh mTeamData is used when the
        // valid flag is 0 or missing.
        if (isTeamCreated() == false) //Was team data created?
        { 
            GameController.instance._Team_Data = new mTeamData();
        }
        else //if so load team data
        {
			GameController.instance._Team_Data = instance.LoadTeamData();
        }

        // On a first run the AI teams are built from CSV and saved; that branch does not call
        // UpdateTeamPositions, so positions, difficulties and sorted_Teams_Data are not recomputed
        // here.
        if (PlayerPrefs.GetInt("IS_ENEMY_DATA_CREATED", 0) == 0) //were enemy teams not created yet
        {
            instance.CreateTeamsData();
        }
        else //if so then load them and sort
        {
            LoadTeamsData();
			instance.UpdateTeamPositions();
        }

        //---Used For mTeamData.isPlayerTeam check
        GameController.instance._Team_Data.isPlayerTeam = true;
        //---

        mTrainingManager.instance.InitilizedTrainingData();
  

        ///VERSION NUMBER
        if(PlayerPrefs.GetFloat("VERSION_NO",0) != 1.0f)
        {
            // Writes 1.0 whenever the stored value differs, including the 0 default on a first
            // run.
            PlayerPrefs.SetFloat("VERSION_NO", 1.0f);
        }


    }

    public void SetCoins(int value)
    {
        // Calls PlayerPrefs.Save at once, unlike most setters in this class, which leave writing
        // to disk to a later Save or to Unity's own flush.
        PlayerPrefs.SetInt(_COINS, value);
        PlayerPrefs.Save();
    }
    public int GetCoins()
    {
        return PlayerPrefs.GetInt(_COINS, 0);
    }
    /// <summary>
    /// Gets the curent IAP of the game
    /// </summary>
    public bool IsGameBought()
    {
        // Only the stored value 1 counts as bought; a missing key reads as 0.
        if (PlayerPrefs.GetInt(_FULL_GAME,0) == 1) return true;
        else return false;
        
    }

    /// <summary>
    /// sets if the game is bough or not
    /// </summary>
    public void SetGameBought(bool b)
    {
        // Does not call PlayerPrefs.Save, so the change reaches disk only with a later Save.
        if (b) 
            PlayerPrefs.SetInt(_FULL_GAME,1);
        else 
            PlayerPrefs.SetInt(_FULL_GAME,0);
    }



    #region Teams Data & Save

    /// <summary>
    /// Creates all team data for the enemy teams
    /// </summary>
    public void CreateTeamsData()
    {
        // Each CSV line becomes one team and each comma-separated column one attribute; the grid
        // is indexed [column, row].
        string[,] grid = SplitCsvGrid(GameController.instance.csvTeamData.text);
        // SplitCsvGrid allocates one spare row, so subtracting 1 gives the line count: 3 lines
        // give GetLength(1) = 4 and size = 3. Rows start at 0, so the first line is read as a team
        // rather than skipped as a header.
        int size = grid.GetLength(1) - 1;

        for (int i = 0; i < size; ++i)
        {

            mTeamData _d = new mTeamData();

            //Atvanced Data
            _d._Name = grid[0, i];
            _d._Display_Name = _d._Name;
            _d._Abbrevation = grid[1, i];
            _d._Team_Flag_ID = grid[2, i];
            _d._Primary_Hex = grid[4,i];
            _d._Secondary_Hex = grid[5,i];
            _d._Base_Hex = grid[3,i];
            // Column 6 holds one uniform ID applied to all four uniform parts; int.Parse throws on
            // an empty, missing or non-numeric cell, which ends the whole load.
            int uniform_ID = int.Parse(grid[6, i]);
            _d._Head_Uniform_ID = uniform_ID;
            _d._Lower_Uniform_ID = uniform_ID;
            _d._Stick_Uniform_ID = uniform_ID;
            _d._Upper_Uniform_ID = uniform_ID;
            // Records the row index, which is also the save key suffix below and the ID stored in
            // tournament brackets.
            _d._Index_In_Teams_List = i;
            // Column 7 gives the seeding position; lower positions produce higher ratings below.
            _d._Position = int.Parse(grid[7, i]);
            // Rating scales linearly from position: with 60 rows, position 1 gives 1000 * 60 / 60
            // = 1000 and position 60 gives 1000 * 1 / 60, truncated to 16. A position above size +
            // 1 yields a negative rating.
            _d._Rating = (int)(1000 * ((float)size - (float)_d._Position+1) / size);

            _d._Base_Uniform_Color = mConstants.hexToColor(_d._Base_Hex);
            _d._Primary_Uniform_Color = mConstants.hexToColor(_d._Primary_Hex);
            _d._Secondary_Uniform_Color = mConstants.hexToColor(_d._Secondary_Hex);
            

            //Generate Team Player Roster based on csv
            _d.GeneratePlayerData(_d._Rating);

            // Appends without clearing, so calling this when _Teams_Data already holds teams adds
            // a second set after the first.
            _Teams_Data.Add(_d);
        }

        //Save Everything
        PlayerPrefs.SetInt("IS_ENEMY_DATA_CREATED",1);
        // AI_TEAMS_COUNT tells LoadTeamsData how many indexed keys to read back; each team is
        // saved under its list index, which equals _Index_In_Teams_List when the list started
        // empty.
        SaveCurrentTeamList();
        for (int i = 0; i < _Teams_Data.Count; i ++)
        {
            _Teams_Data[i].SaveTeamToData(AI_SAVE_KEY + i);
        }

        //Save
        PlayerPrefs.Save();
    }
    /// <summary>
    /// Saves the current list of teams in the universe
    /// </summary>
    public void SaveCurrentTeamList()
    {
        // Only the count is stored; the teams themselves are written by SaveTeamToData under
        // AI_SAVE_KEY plus their index.
        PlayerPrefs.SetInt("AI_TEAMS_COUNT", _Teams_Data.Count);
    }

    /// <summary>
    /// Loadas the previous team list
    /// </summary>
    void LoadTeamsData()
    {

        // Clears first, so repeated loads replace the list instead of appending to it.
        _Teams_Data.Clear();

		// With the count missing, 0 is read and the list stays empty.
		int _Count = PlayerPrefs.GetInt("AI_TEAMS_COUNT",0);
        for (int i = 0; i < _Count; i ++)
        {
            mTeamData _d = new mTeamData();
        	_d.LoadTeamFromData(AI_SAVE_KEY + i);
            _Teams_Data.Add(_d);
        }

    }

    /// <summary>
    /// Refreshes and gerenated the team positionsinthe list
    /// </summary>
    public void UpdateTeamPositions()
    {
        // Works on a copy so _Teams_Data keeps its save order while positions are recomputed.
        List<mTeamData> _Temp = new List<mTeamData>(); //Empty temp list

        //Adds all teams to the list
        for (int i = 0; i < _Teams_Data.Count; i++)
        {
            _Temp.Add(_Teams_Data[i]);
        }

        //Adds player's team to the list
        _Temp.Add(GameController.instance._Team_Data);

        //Sort them 
        _Temp.Sort((c1, c2) => c2.CompareTo(c1));

        //Update rank accordingly
        for(int i = 0; i < _Temp.Count; i++)
        {
            // The sort above swaps the arguments of mTeamData.CompareTo, giving descending order,
            // and List.Sort is not stable, so teams that compare equal may land in any order.
            // Positions are 1-based and count the player's team, so an AI team ranked below the
            // player sits one place lower than among AI teams alone.
            _Temp[i]._Position = i+1;

            //Find Diffucult for team
            if (_Temp[i]._Position < 4)
            {
                // Bands by position: 1–3 very hard, 4–15 hard, 16–44 medium, 45–59 easy, 60 and
                // above really easy; position 16, for instance, falls through to medium.
                _Temp[i]._diffuculty = mTeamData.DIFFICULTY.VERY_HARD;
            }
            else if (_Temp[i]._Position < 16)
            {
                _Temp[i]._diffuculty = mTeamData.DIFFICULTY.HARD;
            }
            else if (_Temp[i]._Position < 45)
            {
                _Temp[i]._diffuculty = mTeamData.DIFFICULTY.MEDIUM;
            }
            else if (_Temp[i]._Position < 60)
            {
                _Temp[i]._diffuculty = mTeamData.DIFFICULTY.EASY;
            }
            else _Temp[i]._diffuculty = mTeamData.DIFFICULTY.REALLY_EASY;

        }

        //Remove Player Team From the list and save it.
        _Temp.Remove(GameController.instance._Team_Data);
        // The player's team, removed just above, keeps the position and difficulty set in the
        // loop, since it is the same object.
        sorted_Teams_Data = _Temp;

    }

    public void UpdatePlayerTeamRank()
    {
		  // Stores the player's current rating; UpdatePlayerRank below writes the same key and
		  // value.
		  PlayerPrefs.SetInt("_Player_Rating", GameController.instance._Team_Data._Rating);

    }
    public int GetTeamPosition(string team_id)
    {
        // Reads a per-team position key, returning -1 when it is absent; UpdateTeamPositions keeps
        // positions on the team objects and does not write this key.
        return PlayerPrefs.GetInt("_Team_Position_" + team_id + "_Position", -1);
    }
    public void UpdateAllTeamRanks()
    {
        // Recomputes positions and difficulty for every AI team plus the player's team and
        // replaces sorted_Teams_Data.
        UpdateTeamPositions();
    }
    public void UpdatePlayerRank()
    {
        PlayerPrefs.SetInt("_Player_Rating", GameController.instance._Team_Data._Rating);
    }
    #endregion

    #region ICONS MANAGEMENT/SAVE
    //Gets The Icon sprite requested
    public Sprite GetIconSprite(string id)
    {
        // Delegates to mIconManager; this class stores no sprites.
        return mIconManager.instance.GetIcon(id);
    }

    //Have all the icons in the game loaded 
    public List<mIconData> GetAllIcons()
    {
        return mIconManager.instance._All_Icons;
    }
    public bool isIconUnlocked(string str)
    {
        // The icon ID is used as the PlayerPrefs key with no prefix; any nonzero value counts as
        // unlocked.
        if (PlayerPrefs.GetInt(str, 0) == 0)
        {
            return false;
        }
        else return true;
    }


    public void SetIconUnLocked(string str, bool b)
    {
        if (b)
        {
            PlayerPrefs.SetInt(str, 1);
        }
        else
        {
            PlayerPrefs.SetInt(str, 0);
        }
    }
    #endregion



    public bool isSeasonActive()
    {
        // Any nonzero stored value reads as active; setSeasonActive and setSeasonInactive write 1
        // and 0.
        if (PlayerPrefs.GetInt(_IS_SEASON_ACTIVE, 0) == 0) return false;
        else return true;
    }


    #region Team Data & Save
    public bool isTeamCreated()
    {
        // Reads the flag SetTeamCreated sets and ClearTeam resets; ClearTeam leaves the saved team
        // data itself in place.
        if (PlayerPrefs.GetInt(_TEAM_VALID_KEY, 0) == 0) return false;
        else return true;
    }
    public void SetTeamCreated()
    {
        PlayerPrefs.SetInt(_TEAM_VALID_KEY, 1);
    }
    public void ClearTeam()
    {
        PlayerPrefs.SetInt(_TEAM_VALID_KEY, 0);
    }


    public void SetDraftPositionCreated(mFormationManager.Position_Names _pos)
    {
        // One flag per position: the key is _TEAM_VALID_KEY followed by the enum name.
        PlayerPrefs.SetInt(_TEAM_VALID_KEY + _pos.ToString(), 1);
    }
    public void ClearDraftPosition(mFormationManager.Position_Names _pos)
    {
        PlayerPrefs.SetInt(_TEAM_VALID_KEY + _pos.ToString(), 0);
    }
    public bool isDraftPositionCreated(mFormationManager.Position_Names _pos)
    {
        if (PlayerPrefs.GetInt(_TEAM_VALID_KEY + _pos.ToString(), 0) == 0)
        {
            return false;
        }
        else return true;
    }




    //Save The Packs Generatated
    public bool isPackGenerated()
    {
        // A missing key reads as 0, so packs count as not generated on a first run.
        if (PlayerPrefs.GetInt("PLAYER_PACK_GENERATED", 0) == 0) return false;
        else return true;
    }
    public void setPackGenerated(bool b)
    {
        if (!b) PlayerPrefs.SetInt("PLAYER_PACK_GENERATED", 0);
        else PlayerPrefs.SetInt("PLAYER_PACK_GENERATED", 1);
    }



    /// <summary>
    /// Loads the player's team from data
    /// </summary>
    public mTeamData LoadTeamData()
    {
        mTeamData obj = new mTeamData();
        // Reads the player's team from the keys SaveTeamData writes under _TEAM_ID; a new object
        // is returned on each call.
        obj.LoadTeamFromData(_TEAM_ID);
        return obj;
    }

    /// <summary>
    /// Saves player's team to data
    /// </summary>
    public void SaveTeamData()
    {
        // Saves the team held by GameController, not one passed in, and flushes to disk.
        GameController.instance._Team_Data.SaveTeamToData(_TEAM_ID);
        PlayerPrefs.Save();
    }

    #endregion

    #region AI Team Data
    /// <summary>
    /// Saves an AI Team
    /// </summary>
    public void SaveAITeamData(mTeamData _Data)
    {
        // The key suffix must be the index CreateTeamsData used for this team, since LoadTeamsData
        // reads only indices 0 to AI_TEAMS_COUNT - 1.
        _Data.SaveTeamToData(AI_SAVE_KEY + _Data._Index_In_Teams_List);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Checks if an AI team is created
    /// </summary>
    public bool IsTeamCreated(mTeamData _Data)
    {
        // Keyed by team name rather than list index, unlike the AI save keys.
        int _t = PlayerPrefs.GetInt("AI_" + _Data._Name + "_Is_Team_Generated", 0);
        if (_t == 1)
            return true; //created
        else return false;
    }

    /// <summary>
    /// Gets the Display Name of an AI team
    /// </summary>
    public string GetDisplayName(string _ID)
    {
        // Returns an empty string when no display name was set for the ID.
        string s = PlayerPrefs.GetString("AI_DISPLAY_NAME_" + _ID, string.Empty);
        return s;
    }
    /// <summary>
    /// Sets the Display of an AI Team
    /// </summary>
    public void SetDisplayName(string _ID, string _Name)
    {
		PlayerPrefs.SetString("AI_DISPLAY_NAME_" + _ID, _Name);
    }
    #endregion


    #region CSV SPLITTER
    public static string[,] SplitCsvGrid(string csvText)
    {
        // "\n"[0] is the newline char; a trailing "\r" from Windows line endings stays on each
        // line and is kept out of field values by SplitCsvLine.
        string[] lines = csvText.Split("\n"[0]);

        // finds the max width of row
        int width = 0;
        // The first pass finds the widest row so the grid can hold every cell; each line is
        // therefore parsed twice, here and below.
        for (int i = 0; i < lines.Length; i++)
        {
            string[] row = SplitCsvLine(lines[i]);
            width = Mathf.Max(width, row.Length);
        }

        // creates new 2D string grid to output to
        string[,] outputGrid = new string[width + 1, lines.Length + 1];
        // Cells past a row's own length stay null, as do the extra column and row that the +1
        // sizes add.
        for (int y = 0; y < lines.Length; y++)
        {
            string[] row = SplitCsvLine(lines[y]);
            for (int x = 0; x < row.Length; x++)
            {
                outputGrid[x, y] = row[x];

                // This line was to replace "" with " in my output. 
                // Include or edit it as you wish.
                outputGrid[x, y] = outputGrid[x, y].Replace("\"\"", "\"");
            }
        }

        return outputGrid;
    }
    public static string[] SplitCsvLine(string line)
    {
        // Each match is one field: an empty field found by look-ahead at a comma or line break, a
        // quoted field that may contain doubled quotes, or an unquoted run without commas or line
        // breaks, each followed by an optional comma. ExplicitCapture leaves only the named group
        // x captured, so Groups[1] is that field without surrounding quotes; a,,"b,c" yields a, an
        // empty field, and b,c.
        return (from System.Text.RegularExpressions.Match m in System.Text.RegularExpressions.Regex.Matches(line,
        @"(((?<x>(?=[,\r\n]+))|""(?<x>([^""]|"""")+)""|(?<x>[^,\r\n]+)),?)",
        System.Text.RegularExpressions.RegexOptions.ExplicitCapture)
                select m.Groups[1].Value).ToArray();
    }
    #endregion


    #region SEASON DATA
    /// <summary>
    /// These 12 team will enter into a season
    /// </summary>
    public void ConfirmSeasonData(List<mTeamData> season_teams)
    {
        for (int i = 0; i < season_teams.Count; i ++)
        {
            // Slot keys run SEASON_0_Name, SEASON_1_Name and so on; only the passed teams are
            // written, so slots beyond the list's count keep whatever an earlier call stored.
            string _SEASON = _SEASON_ID;
            _SEASON += "_" + i;
            PlayerPrefs.SetString(_SEASON + "_Name", season_teams[i]._Name); //time save

        }
    }
    /// <summary>
    /// Load the previsouly enetered 12 into this season
    /// </summary>
    public List<mTeamData> LoadSeasonData()
    {
        List<mTeamData> _Data = new List<mTeamData>();
        // Always reads 12 slots and matches each name against _Teams_Data, so _Teams_Data must be
        // loaded first. A missing slot reads "NO TEAM ID", which matches no team unless one has
        // that name, so the result can hold fewer than 12 teams, or more if names repeat.
        for (int i = 0; i < 12; i++)
        {
            string _SEASON = _SEASON_ID;
            _SEASON += "_" + i;
            string team_name = PlayerPrefs.GetString(_SEASON + "_Name", "NO TEAM ID");

            //get the appropriare team
            for (int a = 0; a < _Teams_Data.Count; a++)
            {
                if (_Teams_Data[a]._Name == team_name)
                {
                    _Data.Add(_Teams_Data[a]);
                }
            }
        }
        return _Data;
    }


    /// <summary>
    /// gets season number
    /// </summary>
    public int GetCurrentSeason()
    {
        // Defaults to season 1 when nothing is stored; every per-season key below is built from
        // this value.
        return PlayerPrefs.GetInt("SEASON_NUMBER", 1);
    }
    /// <summary>
    /// Sets current season
    /// </summary>
    public void SetCurrentSeason(int val)
    {
        PlayerPrefs.SetInt("SEASON_NUMBER", val);
    }
    /// <summary>
    /// Gets current season game number
    /// </summary>
    public int GetCurrentSeasonGame()
    {
        return PlayerPrefs.GetInt("SEASON_GAME_NUMBER", 1);
    }
    /// <summary>
    /// sets current season game
    /// </summary>
    public void SetCurrentSeasonGame(int val)
    {
        PlayerPrefs.SetInt("SEASON_GAME_NUMBER", val);
    }

    /// <summary>
    /// If a season is active
    /// </summary>
    public void setSeasonActive() { PlayerPrefs.SetInt(_IS_SEASON_ACTIVE, 1); }
    /// <summary>
    /// If seaosn isn't active
    /// </summary>
    public void setSeasonInactive() { PlayerPrefs.SetInt(_IS_SEASON_ACTIVE, 0); }

    /// <summary>
    /// Gets the season'game stats
    /// </summary>
    public string GetStatsDataForCurrentGame()
	{
        // Returns a key name, not the stats themselves: season 2, game 5 gives
        // "SEASON_2_GAME_5_STATS".
        string _SEASON = "SEASON_" + GetCurrentSeason().ToString() + "_GAME_" + GetCurrentSeasonGame().ToString() + "_STATS"; //SEASON_i
        return _SEASON;
    }

    #region ECONOMY UPDATES
    public void SetWinsCurrentSeason(int val)
    {
        // Each stat getter and setter in this region builds "SEASON_" + current season + a suffix,
        // so after SetCurrentSeason the same calls read and write a different key set; season 3
        // wins live under "SEASON_3_WINS".
        string _SEASON = "SEASON_" + GetCurrentSeason().ToString() + "_WINS"; //SEASON_i  //
        PlayerPrefs.SetInt(_SEASON, val);
    }
    public int GetWinsCurrentSeason()
    {
        string _SEASON = "SEASON_" + GetCurrentSeason().ToString() + "_WINS"; //SEASON_i //
        return PlayerPrefs.GetInt(_SEASON, 0);
    }
    public void SetLosesCurrentSeason(int val)
    {
        string _SEASON = "SEASON_" + GetCurrentSeason().ToString() + "_LOSES"; //SEASON_i
        PlayerPrefs.SetInt(_SEASON, val);
    }
    public int GetLosesCurrentSeason()
    {
        string _SEASON = "SEASON_" + GetCurrentSeason().ToString() + "_LOSES"; //SEASON_i //
        return PlayerPrefs.GetInt(_SEASON, 0);
    }
    public void SetTiesCurrentSeason(int val)
    {
        string _SEASON = "SEASON_" + GetCurrentSeason().ToString() + "_TIES"; //SEASON_i
        PlayerPrefs.SetInt(_SEASON, val);
    }
    public int GetTiesCurrentSeason()
    {
        string _SEASON = "SEASON_" + GetCurrentSeason().ToString() + "_TIES"; //SEASON_i
        return PlayerPrefs.GetInt(_SEASON, 0);
    }
    public void SetStreakCurrentSeason(int val)
    {
        string _SEASON = "SEASON_" + GetCurrentSeason().ToString() + "_STREAK"; //SEASON_i
        PlayerPrefs.SetInt(_SEASON, val);
    }
    public int GetStreakCurrentSeason()
    {
        string _SEASON = "SEASON_" + GetCurrentSeason().ToString() + "_STREAK"; //SEASON_i
        return PlayerPrefs.GetInt(_SEASON, 0);
    }
    public void SetFaceOffWinsCurrentSeason(int val)
    {
        string _SEASON = "SEASON_" + GetCurrentSeason().ToString() + "_FACE_OFF_WINS"; //SEASON_i
        PlayerPrefs.SetInt(_SEASON, val);
    }
    public int GetFaceOffWinsCurrentSeasons()
    {
        string _SEASON = "SEASON_" + GetCurrentSeason().ToString() + "_FACE_OFF_WINS"; //SEASON_i
        return PlayerPrefs.GetInt(_SEASON, 0);
    }
    public void SetFaceOffLosesCurrentSeason(int val)
    {
        string _SEASON = "SEASON_" + GetCurrentSeason().ToString() + "_FACE_OFF_LOSES"; //SEASON_i
        PlayerPrefs.SetInt(_SEASON, val);
    }
    public int GetFaceOffLosesCurrentSeason()
    {
        string _SEASON = "SEASON_" + GetCurrentSeason().ToString() + "_FACE_OFF_LOSES"; //SEASON_i
        return PlayerPrefs.GetInt(_SEASON, 0);
    }
    public void SetShotsCurrentSeason(int val)
    {
        string _SEASON = "SEASON_" + GetCurrentSeason().ToString() + "_TOTAL_SHOTS"; //SEASON_i
        PlayerPrefs.SetInt(_SEASON, val);
    }
    public int GetShotsCurrentSeason()
    {
        string _SEASON = "SEASON_" + GetCurrentSeason().ToString() + "_TOTAL_SHOTS"; //SEASON_i
        // Relies on the PlayerPrefs default of 0 for a missing key, the same result as the
        // explicit 0 the other getters pass.
        return PlayerPrefs.GetInt(_SEASON);
    }
    public void SetGoalsCurrentSeason(int val)
    {
        string _SEASON = "SEASON_" + GetCurrentSeason().ToString() + "_TOTAL_GOALS"; //SEASON_i
        PlayerPrefs.SetInt(_SEASON, val);
    }
    public int GetGoalsCurrentSeason()
    {
        string _SEASON = "SEASON_" + GetCurrentSeason().ToString() + "_TOTAL_GOALS"; //SEASON_i
        return PlayerPrefs.GetInt(_SEASON, 0);
    }
    public void SetShotsOnGoalCurrentSeason(int val)
    {
        string _SEASON = "SEASON_" + GetCurrentSeason().ToString() + "_TOTAL_SHOTS_ON_GOAL"; //SEASON_i
        PlayerPrefs.SetInt(_SEASON, val);
    }
    public int GetShotsOnGOalCurrentSeason()
    {
        string _SEASON = "SEASON_" + GetCurrentSeason().ToString() + "_TOTAL_SHOTS_ON_GOAL"; //SEASON_i
        return PlayerPrefs.GetInt(_SEASON, 0);
    }
    public void SetTurnoversCurrentSeason(int val)
    {
        string _SEASON = "SEASON_" + GetCurrentSeason().ToString() + "_TURNOVERS"; //SEASON_i
        PlayerPrefs.SetInt(_SEASON, val);
    }
    public int GetTurnoversCurrentSeason()
    {
        string _SEASON = "SEASON_" + GetCurrentSeason().ToString() + "_TURNOVERS"; //SEASON_i
        return PlayerPrefs.GetInt(_SEASON, 0);
    }
    public void SetGroundballsCurrentSeason(int val)
    {
        string _SEASON = "SEASON_" + GetCurrentSeason().ToString() + "_GROUNDBALLS"; //SEASON_i
        PlayerPrefs.SetInt(_SEASON, val);
    }
    public int GetGroundballsCurrentSeason()
    {
        string _SEASON = "SEASON_" + GetCurrentSeason().ToString() + "_GROUNDBALLS"; //SEASON_i
        return PlayerPrefs.GetInt(_SEASON, 0);
    }
    public void SetGoalSavesCurrentSeason(int val)
    {
        string _SEASON = "SEASON_" + GetCurrentSeason().ToString() + "_GOAL_SAVES"; //SEASON_i
        PlayerPrefs.SetInt(_SEASON, val);
    }
    public int GetGoalSavesCurrentSeason()
    {
        string _SEASON = "SEASON_" + GetCurrentSeason().ToString() + "_GOAL_SAVES"; //SEASON_i
        return PlayerPrefs.GetInt(_SEASON, 0);
    }

    public void SetGameScoreCurrentSeason(string val,int game)
    {
        // Setter and getter build the same key, including the space before "_GAME_", so a score is
        // found only with exactly this spelling; game 1 of season 2 is "SEASON_2 _GAME_1_SCORE".
        string _SEASON = "SEASON_" + GetCurrentSeason().ToString() + " _GAME_"+game.ToString()+"_SCORE"; //SEASON_i
        PlayerPrefs.SetString(_SEASON, val);
    }
    public string GetGameScoreCurrentSeason(int game)
    {
        string _SEASON = "SEASON_" + GetCurrentSeason().ToString() + " _GAME_" + game.ToString() + "_SCORE"; //SEASON_i
        return PlayerPrefs.GetString(_SEASON, string.Empty);
    }

    #endregion

    #region SEASON HISTORY
    public void SetTotalSeasonsPlayed(int id)
    {
        // Defaults to 1 when unset, so the first EndCurrentSeason stores 2.
        PlayerPrefs.SetInt("SEASONS_PLAYED", id);
    }
    public int GetTotalSeasonsPlayed()
    {
        return PlayerPrefs.GetInt("SEASONS_PLAYED", 1);
    }



    public void SetTotalGamesPlayedInASeason(int _SEADON_ID,int _Games_Played)
    {
        // Takes the season explicitly, unlike the current-season stats, so past seasons stay
        // addressable.
        string _SEASON = "SEASON_" + _SEADON_ID.ToString() + "_GAME_COUNT"; //SEASON_i
        PlayerPrefs.SetInt(_SEASON, _Games_Played);
    }
    public int GetTotalGamesPlayedInASeason(int _SEADON_ID)
    {
        string _SEASON = "SEASON_" + _SEADON_ID.ToString() + "_GAME_COUNT"; //SEASON_i
        return PlayerPrefs.GetInt(_SEASON, 0);
    }

    public string GetMatchNameBySeason(int season,int game)
    {
        // Returns "NO GAME FOUND" when the season and game pair was never written; the key has a
        // space before "_Game_Name".
        string _SEASON = "SEASON_"+season.ToString()+"_Game_"+game.ToString()+" _Game_Name";
        return PlayerPrefs.GetString(_SEASON, "NO GAME FOUND");
    }
    public void SetMatchNameBySeason(int season, int game, string GameData)
    {
        string _SEASON = "SEASON_" + season.ToString() + "_Game_" + game.ToString() + " _Game_Name";
        PlayerPrefs.SetString(_SEASON, GameData);
    }

    #endregion


    /// <summary>
    /// Ends the current seaosn and starts a new one
    /// </summary>
    public void EndCurrentSeason()
    {
        // The season number rises before ClearCurrentSeasonData runs, so the zeroing hits the new
        // season's keys and the finished season's totals stay stored: ending season 3 moves to
        // season 4 and zeroes SEASON_4_WINS, while SEASON_3_WINS keeps its value.
        SetCurrentSeason(GetCurrentSeason() + 1);
        SetCurrentSeasonGame(1);
        setSeasonInactive();

        SetTotalSeasonsPlayed(GetTotalSeasonsPlayed()+1);


        //econmony reset
        ClearCurrentSeasonData();
        
    }
    public void ClearCurrentSeasonData()
    {
        // Clears the counters of whatever season is current when called; called on its own, it
        // wipes the running season.
        SetLosesCurrentSeason(0);
        SetWinsCurrentSeason(0);
        SetTiesCurrentSeason(0);
        SetStreakCurrentSeason(0);
        SetFaceOffWinsCurrentSeason(0);
        SetFaceOffLosesCurrentSeason(0);
        SetShotsCurrentSeason(0);
        SetGoalsCurrentSeason(0);
        SetShotsOnGoalCurrentSeason(0);
        SetTurnoversCurrentSeason(0);
        SetGroundballsCurrentSeason(0);
        SetGoalSavesCurrentSeason(0);


        // Clears scores for games 1 to 12 by writing empty strings, matching the 12 slots that
        // season lists use.
        for (int i = 0; i < 12; i++)
        {
            SetGameScoreCurrentSeason(string.Empty, i+1);
        }

    }

    /// <summary>
    /// Gets the rating of a team
    /// </summary>
    public int GetSeasonTeamRating(string _Team_Name)
    {
        // Returns 500 for a team name with no stored rating.
        return PlayerPrefs.GetInt("_Team_Rating_" + _Team_Name, 500);

    }
    #endregion


    #region TOURNEMENT DATA

    /// <summary>
    /// Is a tournement being created or not
    /// </summary>
    public bool isTournementActive()
    {
        // Any nonzero value reads as active.
        if (PlayerPrefs.GetInt("_Is_Tournement_Active", 0) == 0) return false;
        else return true;
    }
    /// <summary>
    /// sets the tournement active
    /// </summary>
    public void SetTournementActive(bool b)
    {
        if (!b) 
            PlayerPrefs.SetInt("_Is_Tournement_Active", 0);
        else 
            PlayerPrefs.SetInt("_Is_Tournement_Active", 1);
    }

    /// <summary>
    /// is a tournement queued or not
    /// </summary>
    public bool isTournementGenerated()
    {
        if (PlayerPrefs.GetInt("_Is_Tournement_Generated", 0) == 0) return false;
        else return true;
    }
    /// <summary>
    /// Ends the current tournenet and started a new one
    /// </summary>
    public void EndTournement()
    {
        // Clears both the active and generated flags, restarts game numbering at 1, advances the
        // tournament count and resets the player's lose flag; stored bracket slots are left in
        // place.
        SetTournementActive(false);
        PlayerPrefs.SetInt("_Is_Tournement_Generated", 0);

        SetTournementGameNumber(1);
        SetTournementNumber(GetTournementNumber() + 1);

		instance.SetPlayerLose (false);
    }

    /// <summary>
    /// Gerenated the tournement teams
    /// </summary>
    public void GenerateTournement()
    {
        //Set active
        PlayerPrefs.SetInt("_Is_Tournement_Generated",1);

        //Used For saving
        List<mTeamData> _Data = new List<mTeamData>();

        //Temp arry
        List<mTeamData> _T = new List<mTeamData>();

        //Add all teams in league to this one
        for (int i = 0; i < _Teams_Data.Count; i++)
        {
            _T.Add(_Teams_Data[i]);
        }

        //add player team as well, first: on a tied rating it goes ahead, as GetPlayerRankRelativeToTeams ranks it
        _T.Insert(0, GameController.instance._Team_Data);

        //Sort high to low order based on rating (a stable sort, so ties keep that order)
        _T = _T.OrderByDescending(t => t._Rating).ToList();

        // Takes the 16 highest ratings; with fewer than 16 teams in total, counting the player's,
        // _T[i] throws ArgumentOutOfRangeException.
        for (int i = 0; i < 16; i++)
        {
            _Data.Add(_T[i]);
        }


        //-Check if the player's team in the tournement
        if (!_Data.Contains(GameController.instance._Team_Data))
        {
            // The player's team is in only if its rating reaches the top 16 of the combined list.
            isPlayerTeamInTournement = false;
        }
        else isPlayerTeamInTournement = true;
        


        // Writes the 16 as round 1 of the bracket; the player's team is stored as -1 through its
        // isPlayerTeam flag, which InitData sets.
        SetTournementGameNumber(1);
        SetTournementTeams(1, _Data);
    }


    /// <summary>
    /// Sets the index/number of the tournement games
    /// </summary>
    public void SetTournementGameNumber(int number)
    {
        PlayerPrefs.SetInt("_Tournement_Game_Number", number);
    }
    /// <summary>
    /// Gets the index/nubmer of the tournemnet games
    /// </summary>
    public int GetTournementGameNumber()
    {
        return PlayerPrefs.GetInt("_Tournement_Game_Number", 1);
    }


    public List<mTeamData> GetTournementTeams(int index)
    {
        List<mTeamData> _Data = new List<mTeamData>();

        //16 by default
        int size = 16;
        // Round index maps to bracket size: 1 or any other value gives 16, 2 gives 8, 3 gives 4, 4
        // gives 2 and 5 gives 1.
        if (index == 2)
        {
            size = 8;
        }
        else if (index == 3)
        {
            size = 4;
        }
        else if (index == 4)
        {
            size = 2;
        }
        else if (index == 5)
        {
            size = 1;
        }

        //Get Teams
        for (int i = 0; i < size; i ++)
        {
            // -1 marks the player's team, -2 is the default for an unwritten slot, and any other
            // value is an AI team's _Index_In_Teams_List.
            int _ID = PlayerPrefs.GetInt("TOURNEMENT_GAME_" + index + "_TEAM_ID_" + i, -2);

            //player
            if (_ID == -1)
            {
                _Data.Add(GameController.instance._Team_Data);
            }
            else if (_ID == -2) //not initilized yet
            {
                // Skipped slots shorten the result, so the list can hold fewer teams than the
                // round size.
                continue;
            }
            else //AI
            {
                // If no AI team carries the stored index, this blank mTeamData is added in its
                // place.
                mTeamData data = new mTeamData();
                //Serach them down
                for (int a = 0; a < _Teams_Data.Count; a ++)
                {
                    if (_Teams_Data[a]._Index_In_Teams_List == _ID)
                    {
                        data = _Teams_Data[a];
                        break;
                    }
                }
                _Data.Add(data);
            }
        }
        return _Data;
    }

    public void SetAITeamWinsForGameAndSeason(string team, int season, int val)
    {
        // Keyed by team string and an explicit season, separately from the player's current-season
        // counters.
        string _KEY = "GAMES_WON_SEASON_"+season.ToString()+"_TEAM_"+team;
        PlayerPrefs.SetInt(_KEY,val);
    }
    public int GetAITeamWinsForGameAndSeason(string team, int season)
    {
        string _KEY = "GAMES_WON_SEASON_" + season.ToString() + "_TEAM_" + team;
        return PlayerPrefs.GetInt(_KEY, 0);
    }
    public void SetAITeamLosesForGameAndSeason(string team, int season, int val)
    {
        string _KEY = "GAMES_LOST_SEASON_" + season.ToString() + "_TEAM_" + team;
        PlayerPrefs.SetInt(_KEY, val);
    }
    public int GetAITeamLosesForGameAndSeason(string team, int season)
    {
        string _KEY = "GAMES_LOST_SEASON_" + season.ToString() + "_TEAM_" + team;
        return PlayerPrefs.GetInt(_KEY, 0);
    }



	public void SetTournementTeams(int index, List<mTeamData> _Victors)
	{

        // Writes one slot per team in the given order; slots above the list's count keep earlier
        // values, which GetTournementTeams still reads when the round size reaches them.
        for (int i = 0; i < _Victors.Count; i ++)
		{
            if (_Victors[i].isPlayerTeam)
            {
                PlayerPrefs.SetInt("TOURNEMENT_GAME_" + index + "_TEAM_ID_" + i, -1);
            }
            else PlayerPrefs.SetInt("TOURNEMENT_GAME_" + index + "_TEAM_ID_" + i, _Victors[i]._Index_In_Teams_List);
        }
            
        

    }


    #endregion


    #region Player Rank
    //Finds and returns the playwe rrank relative to all other teams
    public int GetPlayerRankRelativeToTeams()
    {
        //Trasform team data to ints
        List<int> _Elems = new List<int>();
        // Compares ratings only, ignoring the positions set by UpdateTeamPositions.
        for (int i = 0; i < _Teams_Data.Count; i++)
        {
            _Elems.Add(_Teams_Data[i]._Rating);
        }

        //Sort them
        _Elems.Sort((c1, c2) => c2.CompareTo(c1));

        // Below every team, the player ranks last.
        int _Index = _Elems.Count + 1;
        //Find Player RT in the list
        for (int i = 0; i < _Elems.Count; i ++)
        {
            //if place found
            if(GameController.instance._Team_Data._Rating >= _Elems[i])
            {
                _Index = i+1;
                break;
            }
        }
        // Ratings are sorted high to low, and the player's rank is one past the count of AI teams
        // rated strictly higher. With AI ratings 900, 700 and 500, a player rating of 700 ranks 2
        // and 400 ranks 4; with no AI teams the rank is 1.
        return _Index;
    }





    #endregion


    #region Tournement History
    public void SetTournementNumber(int val)
    {
        PlayerPrefs.SetInt("Current_Tournement_Number", val);
    }
    public int GetTournementNumber()
    {
        return PlayerPrefs.GetInt("Current_Tournement_Number", 1);
    }
    public void SetTournementPlacement(int _Season, int _Place)
    {
        // Placements are keyed by the number passed in; an unset one reads 0.
        PlayerPrefs.SetInt("Tournement_Placement_" + _Season, _Place);
    }
    public int GetTournementPlacement(int _Season)
    {
        return PlayerPrefs.GetInt("Tournement_Placement_" + _Season, 0);
    }
    #endregion


    #region Tournement Player LOSE UI
    public void SetPlayerLose(bool b)
    {
        // EndTournement resets this to false.
        if (b)
            PlayerPrefs.SetInt("Tournement_Player_Lose", 1);
        else PlayerPrefs.SetInt("Tournement_Player_Lose", 0);
    }
    public bool GetPlayerLose()
    {
        if (PlayerPrefs.GetInt("Tournement_Player_Lose", 0) == 1) return true;
        else return false;

    }
    #endregion


    #region SHOP FUNCTIONS
    /// <summary>
    /// is the initilzied shop data created or no
    /// </summary>
    public bool AreShopCharactersGenerated()
    {
        // Only the value 1 counts as generated; nothing in this class sets this key.
        if (PlayerPrefs.GetInt(SHOP_KEY + "_Is_Generated", 0) == 1)
        {
            return true;
        }
        else return false;
    }




    /// <summary>
    /// sees if a player is the shop is available
    /// </summary>
    public bool isShopCharacterAvailable(int id)
    {

        // IDs with no stored value read as unavailable.
        int _v = PlayerPrefs.GetInt("IS_SHOP_CHARACTER_AVAILABLE_ID_" + id.ToString(), 0);
        if (_v == 0) return false;
        else return true;

    }

    public void SetShopCharacterAvailability(int id, bool _Val)
    {
        if (!_Val) PlayerPrefs.SetInt("IS_SHOP_CHARACTER_AVAILABLE_ID_" + id.ToString(), 0);
        else PlayerPrefs.SetInt("IS_SHOP_CHARACTER_AVAILABLE_ID_" + id.ToString(), 1);
    }

    public List<mPlayerData> GetShopPlayers()
    {
        List<mPlayerData> _d = new List<mPlayerData>();
        // Always returns six players, loaded from slots "SHOP_1" to "SHOP_6" even if those slots
        // were never saved.
        for (int i = 1; i < 7; i ++)
        {
            mPlayerData p = new mPlayerData();
            p.LoadPlayerFromData(SHOP_KEY + "_" + i.ToString());
            _d.Add(p);
        }
        return _d;
    }

    #endregion

    #region COLOR MANAGER
    public bool isColorIDAvailable(string id)
    {

        // Any nonzero value counts as available; unset IDs are unavailable.
        int _v = PlayerPrefs.GetInt("IS_COLOR_AVAILABLE_" + id, 0);
        if (_v == 0) return false;
        else return true;

    }
    public void SetColorIDAvailable(string id, bool b)
    {
        if (b) PlayerPrefs.SetInt("IS_COLOR_AVAILABLE_" + id, 1);
        else PlayerPrefs.SetInt("IS_COLOR_AVAILABLE_" + id, 0);
    }
    #endregion
    #region SERALIZATION METHODS
    /// <summary>
    /// Saves seralized data
    /// </summary>
    public string SerializeSaveData()
    {
        // Fields are joined by '?' in the order coins, the player's team, icon unlocks, then
        // customization data, which is the order UnserializeLoadData reads them back.
        string _seralized = "";

        _seralized = GetCoins().ToString();
        _seralized += "?";
        _seralized += GameController.instance._Team_Data.SerializeForSave();
        _seralized += "?";
        _seralized += mIconManager.instance.SeralizeSaveData();
        _seralized += "?";
        _seralized += mCustomizeDataManager.instance.SeralizeSaveData();

        return _seralized;
    }
    /// <summary>
    /// Loads seralized data
    /// </summary>
    public bool UnserializeLoadData(string _Seralize)
    {
        try
        {
            // Splitting on '?' means any '?' inside the team, icon or customization text would
            // shift the later fields.
            string[] _All_Data = _Seralize.Split(new char[] { '?' });


            // Fields are applied one by one, and SetCoins saves at once, so a failure in a later
            // field leaves the earlier ones applied while the method returns false.
            SetCoins(int.Parse(_All_Data[0]));
            GameController.instance._Team_Data.SerializeForLoad(_All_Data[1]);
            mIconManager.instance.UnlockSeralizedData(_All_Data[2]);
            mCustomizeDataManager.instance.UnlockSeralizedData(_All_Data[3]);
            return true;
        }
        catch 
        {
            // Any exception, such as a non-integer coin field or fewer than four fields, lands
            // here.
            return false;
        }
    }
    #endregion
}
