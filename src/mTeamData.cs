/*
 * Models one team: ten fixed positional players, a variable list of substitutes, and the team's
 * name, flag, abbreviation, uniform hex colors and uniform part IDs. The constructor creates each
 * positional player, and RefreshPlayerList rebuilds the combined _Team_List. Every method here
 * that adds, removes or replaces players calls RefreshPlayerList afterwards, so GetTeamData and
 * GetPlayerFromUID see the current roster. Team state is stored in two ways: PlayerPrefs entries
 * under an id prefix (SaveTeamToData / LoadTeamFromData), or one '*'-delimited string
 * (SerializeForSave / SerializeForLoad). GeneratePlayerData fills every positional player at
 * random from a point seed.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System;

public class mTeamData
{
    #region KEYS
    /// <summary>
    /// Each key is appended to the caller's id with an underscore to form a PlayerPrefs key; for
    /// example, id "T1" with TEAM_NAME_KEY gives "T1_NAME".
    /// </summary>
    public static string TEAM_NAME_KEY = "NAME";
    public static string _FLAG_ID_KEY = "FLAG";
    public static string _TEAM_ABBREVIATION_KEY = "ABB";
    public static string _HEX_BASE = "HEX_BASE";
    public static string _HEX_PRIMARY = "HEX_PRIMARY";
    public static string _HEX_SECONDARY = "HEX_SECONDARY";
    public static string _HELM_ID = "HELM_ID";
    public static string _UPPER_ID = "UPPER_ID";
    public static string _LOWER_ID = "LOWER_ID";
    public static string _STICK_ID = "STICK_ID";
    #endregion

    public  int _TEAM_RANKING;

    #region PRIVATE VARIABLES
    /// <summary>
    /// The combined roster built by RefreshPlayerList. GetTeamData hands out this list object
    /// itself, so callers see later refreshes, and any changes they make land here.
    /// </summary>
    private List<mPlayerData> _Team_List = new List<mPlayerData>();
    #endregion

    #region PUBLIC VARIABLES
    public mTeam _Team;
    public string _Name;

    public string _Team_Flag_ID = string.Empty;
    public string _Abbrevation = string.Empty;
    public string _Display_Name = string.Empty;

    public mPlayerData Middie_1;
    public mPlayerData Middie_2;
    public mPlayerData Middie_3;
    public mPlayerData Attacker_1;
    public mPlayerData Attacker_2;
    public mPlayerData Attacker_3;
    public mPlayerData Defender_1;
    public mPlayerData Defender_2;
    public mPlayerData Defender_3;
    public mPlayerData Goalie;
    /// <summary>
    /// Subs can be any length. Both save paths write the count first, then each sub; in PlayerPrefs
    /// keys the subs are numbered from 1.
    /// </summary>
    public List<mPlayerData> _Subs = new List<mPlayerData>();

    /// <summary>
    /// The Color fields below are recomputed from these hex strings only in LoadTeamLogoData and
    /// SerializeForLoad. Changing a hex string does not update its color until one of those runs.
    /// </summary>
    public string _Base_Hex = "000000";
    public string _Primary_Hex = "000000";
    public string _Secondary_Hex = "000000";

    public Color _Base_Uniform_Color = Color.white;
    public Color _Primary_Uniform_Color = Color.white;
    public Color _Secondary_Uniform_Color = Color.white;

    /// <summary>
    /// Only stored and compared here; CompareTo orders teams by this value, and both save paths
    /// persist it.
    /// </summary>
    public int _Rating = 0;
    /// <summary>
    /// Set by GeneratePlayerData. It is persisted under a key built from the team name rather than
    /// the id.
    /// </summary>
    public bool isTeamGenerate;
    public bool isPlayerTeam;

    /// <summary>
    /// Stored and restored by both save paths; nothing else in this class reads it.
    /// </summary>
    public int _Index_In_Teams_List;


    public enum DIFFICULTY
    {
        REALLY_EASY,
        EASY,
        MEDIUM,
        HARD,
        VERY_HARD
    }

    /// <summary>
    /// Neither PlayerPrefs saving nor the serialized string includes this field, so a loaded team
    /// keeps whatever value its object already had.
    /// </summary>
    public DIFFICULTY _diffuculty = DIFFICULTY.MEDIUM;
    #endregion

    #region KEYS
    public static string TEAM_DISPLAY_NAME_KEY = "DISPLAY_NAME";
    public static string POSITION_KEY = "POSITION";
    public static string RATING_KEY = "RATING";
    #endregion

    /// <summary>
    /// Uniform part IDs are written by SaveTeamLogoData and read back with a default of 0.
    /// </summary>
    public int _Upper_Uniform_ID;
    public int _Lower_Uniform_ID;
    public int _Head_Uniform_ID;
    public int _Stick_Uniform_ID;

    #region TEST UI
    /// <summary>
    /// Persisted under POSITION_KEY and at index 12 of the serialized string.
    /// </summary>
    public int _Position;
    #endregion

    #region INITIALIZATION
    /// <summary>
    /// Each of the ten positional slots gets a fresh mPlayerData tagged with its formation
    /// position. The closing refresh leaves _Team_List with exactly these ten entries and no subs.
    /// </summary>
    public mTeamData()
    {
        Middie_1 = new mPlayerData();
        Middie_1._Position = mFormationManager.Position_Names.Midfielder_1;

        Middie_2 = new mPlayerData();
        Middie_2._Position = mFormationManager.Position_Names.Midfielder_2;

        Middie_3 = new mPlayerData();
        Middie_3._Position = mFormationManager.Position_Names.Midfielder_3;

        Attacker_1 = new mPlayerData();
        Attacker_1._Position = mFormationManager.Position_Names.Attacker_1;

        Attacker_2 = new mPlayerData();
        Attacker_2._Position = mFormationManager.Position_Names.Attacker_2;

        Attacker_3 = new mPlayerData();
        Attacker_3._Position = mFormationManager.Position_Names.Attacker_3;

        Defender_1 = new mPlayerData();
        Defender_1._Position = mFormationManager.Position_Names.Defender_1;

        Defender_2 = new mPlayerData();
        Defender_2._Position = mFormationManager.Position_Names.Defender_2;

        Defender_3 = new mPlayerData();
        Defender_3._Position = mFormationManager.Position_Names.Defender_3;

        Goalie = new mPlayerData();
        Goalie._Position = mFormationManager.Position_Names.Goalie;
        RefreshPlayerList();


    }

    #endregion

    #region RATING SYSTEM
    /// <summary>
    /// Compare this team with another by their rating
    /// </summary>
    public int CompareTo(mTeamData _B)
    {
        // Orders teams by _Rating in ascending order: a rating of 70 against 65 returns 1, 65
        // against 70 returns -1, and equal ratings return 0.
        if (_Rating > _B._Rating)
        {
            return 1;
        }
        else if (_Rating < _B._Rating)
        {
            return -1;
        }
        return 0;
    }

    #endregion

    #region SUB FUNCTIONS
    /// <summary>
    /// Appends without a duplicate check, then refreshes so the new sub appears in _Team_List after
    /// the goalie.
    /// </summary>
    public void AddSubToRoster(mPlayerData new_Player)
    {
        _Subs.Add(new_Player);
        RefreshPlayerList();
    }

    /// <summary>
    /// Removes the first matching entry; if the player is not in _Subs, nothing changes apart from
    /// the refresh.
    /// </summary>
    public void RemoveSubFromRoster(mPlayerData new_Player)
    {
        _Subs.Remove(new_Player);
        RefreshPlayerList();
    }
    #endregion

    #region GENERATION
    /// <summary>
    /// Generates All the players on the team based on a seed
    /// </summary>
    /// <param name="_Team_Point_Seed"></param>
    public void GeneratePlayerData(int _Team_Point_Seed)
    {
        // Draws ten distinct jersey numbers from 0 to 99 (Random.Range with int bounds excludes
        // 100). When a draw repeats, i is decremented so that slot is drawn again.
        List<int> Rand_Nums = new List<int>();
        for (int i = 0; i < 10; ++i)
        {
            int num = UnityEngine.Random.Range(0, 100);
            if (Rand_Nums.Contains(num))
            {
                i--;
            }
            else
            {
                Rand_Nums.Add(num);
            }
        }

        // The seed maps to a rarity tier: below 400 gives 1, 400–599 gives 2, 600–799 gives 3, and
        // 800–1499 gives 4. A seed of 1500 or more leaves it at 0. For example, a seed of 650
        // gives rarity 3.
        int _Rarity = 0;
        if (_Team_Point_Seed < 400)
        {
            _Rarity = 1;
        }
        else if (_Team_Point_Seed < 600)
        {
            _Rarity = 2;
        }
        else if (_Team_Point_Seed < 800)
        {
            _Rarity = 3;
        }
        else if (_Team_Point_Seed < 1500)
        {
            _Rarity = 4;
        }

        // Jersey numbers are assigned in draw order: midfielders take Rand_Nums[0..2], attackers
        // [3..5], defenders [6..8] and the goalie [9].
        Middie_1.RandomizeBasedOnSeed(mFormationManager.Position_Names.Midfielder_1, _Rarity);
        Middie_1._Jersey_Number = Rand_Nums[0];
        Middie_2.RandomizeBasedOnSeed(mFormationManager.Position_Names.Midfielder_2, _Rarity);
        Middie_2._Jersey_Number = Rand_Nums[1];
        Middie_3.RandomizeBasedOnSeed(mFormationManager.Position_Names.Midfielder_3, _Rarity);
        Middie_3._Jersey_Number = Rand_Nums[2];

        Attacker_1.RandomizeBasedOnSeed(mFormationManager.Position_Names.Attacker_1, _Rarity);
        Attacker_1._Jersey_Number = Rand_Nums[3];
        Attacker_2.RandomizeBasedOnSeed(mFormationManager.Position_Names.Attacker_2, _Rarity);
        Attacker_2._Jersey_Number = Rand_Nums[4];
        Attacker_3.RandomizeBasedOnSeed(mFormationManager.Position_Names.Attacker_3, _Rarity);
        Attacker_3._Jersey_Number = Rand_Nums[5];

        Defender_1.RandomizeBasedOnSeed(mFormationManager.Position_Names.Defender_1, _Rarity);
        Defender_1._Jersey_Number = Rand_Nums[6];
        Defender_2.RandomizeBasedOnSeed(mFormationManager.Position_Names.Defender_1, _Rarity);
        Defender_2._Jersey_Number = Rand_Nums[7];
        Defender_3.RandomizeBasedOnSeed(mFormationManager.Position_Names.Defender_1, _Rarity);
        Defender_3._Jersey_Number = Rand_Nums[8];

        Goalie.RandomizeBasedOnSeed(mFormationManager.Position_Names.Goalie, _Rarity);
        Goalie._Jersey_Number = Rand_Nums[9];
        // Marks the team as generated; SaveTeamToData then writes 1 for its generated flag.
        isTeamGenerate = true;
        RefreshPlayerList();
    }
    #endregion

    /// <summary>
    /// Returns the list of all players on the team
    /// </summary>
    /// <returns></returns>
    public List<mPlayerData> GetTeamData()
    {
        // Returns the live roster list rather than a copy; it is only current if RefreshPlayerList
        // ran after the last roster change.
        return _Team_List;
    }

    #region SAVE / LOAD PLAYER DATA
    /// <summary>
    /// Save Team Data to the database
    /// </summary>
    public void SaveTeamToData(string id)
    {
        // Save the name
        PlayerPrefs.SetString(id + "_" + TEAM_NAME_KEY, _Name);

        // Save the icon
        SaveIconData(id);

        // Save the abbreviation of the name
        PlayerPrefs.SetString(id + "_" + _TEAM_ABBREVIATION_KEY, _Abbrevation);

        // Save the display name of the name
        PlayerPrefs.SetString(id + "_" + TEAM_DISPLAY_NAME_KEY, _Display_Name);

        // Save the averag rating of the team
        PlayerPrefs.SetInt(id + "_" + RATING_KEY, _Rating);

        // Save the position
        PlayerPrefs.SetInt(id + "_" + POSITION_KEY, _Position);

        // This flag is keyed by "AI_" plus the team name rather than the id. LoadTeamFromData must
        // therefore read _Name before it can look the flag up.
        if (isTeamGenerate)
        {
            PlayerPrefs.SetInt("AI_" + _Name + "_Is_Team_Generated",1);
        }
        else
        {
            PlayerPrefs.SetInt("AI_" + _Name + "_Is_Team_Generated", 0);
        }

        PlayerPrefs.SetInt(id + "_Index_In_Teams", _Index_In_Teams_List);

        // Each positional player saves under the id plus its mDataManager slot key.
        // LoadTeamFromData reads the same keys.
        Middie_1.SavePlayerToDataEntry(id + "_" + mDataManager._MIDDIE_1_KEY);
        Middie_2.SavePlayerToDataEntry(id + "_" + mDataManager._MIDDIE_2_KEY);
        Middie_3.SavePlayerToDataEntry(id + "_" + mDataManager._MIDDIE_3_KEY);

        Defender_1.SavePlayerToDataEntry(id + "_" + mDataManager._DEFENDER_1_KEY);
        Defender_2.SavePlayerToDataEntry(id + "_" + mDataManager._DEFENDER_2_KEY);
        Defender_3.SavePlayerToDataEntry(id + "_" + mDataManager._DEFENDER_3_KEY);

        Attacker_1.SavePlayerToDataEntry(id + "_" + mDataManager._ATTACKER_1_KEY);
        Attacker_2.SavePlayerToDataEntry(id + "_" + mDataManager._ATTACKER_2_KEY);
        Attacker_3.SavePlayerToDataEntry(id + "_" + mDataManager._ATTACKER_3_KEY);

        Goalie.SavePlayerToDataEntry(id + "_" + mDataManager._GOALIE_KEY);

        // The sub count is stored first; each sub goes under the id, the sub key and a 1-based
        // index, so the second sub uses suffix "_2".
        PlayerPrefs.SetInt(id + "_" + mDataManager._SUB_COUNT_KEY, _Subs.Count);
        for(int i =0; i < _Subs.Count; ++i)
        {
            _Subs[i].SavePlayerToDataEntry(id + "_" + mDataManager._SUB_KEY + "_" + (i+1).ToString());
        }

        // Colors and uniform IDs are written last, through the same keys that LoadTeamLogoData
        // reads.
        SaveTeamLogoData(id);

        RefreshPlayerList();

    }

    /// <summary>
    /// Clearing first keeps repeated calls from duplicating entries. Players are added as
    /// midfielders, defenders, attackers, then goalie, which is not their declaration order; subs
    /// always start at index 10.
    /// </summary>
    public void RefreshPlayerList()
    {
        // Add all the players to THeir list...
        _Team_List.Clear();
        _Team_List.Add(Middie_1);
        _Team_List.Add(Middie_2);
        _Team_List.Add(Middie_3);
        _Team_List.Add(Defender_1);
        _Team_List.Add(Defender_2);
        _Team_List.Add(Defender_3);
        _Team_List.Add(Attacker_1);
        _Team_List.Add(Attacker_2);
        _Team_List.Add(Attacker_3);
        _Team_List.Add(Goalie);

        for (int i = 0; i < _Subs.Count; ++i)
        {
            _Team_List.Add(_Subs[i]);
        }
    }

    /// <summary>
    /// Load the team data from the data.
    /// </summary>
    /// <param name="id"></param>
    public void LoadTeamFromData(string id)
    {
       
        // Missing string entries load as "FAILED LOAD" and missing numbers load as 0.
        _Name = PlayerPrefs.GetString(id + "_" + TEAM_NAME_KEY, "FAILED LOAD");
        _Team_Flag_ID = PlayerPrefs.GetString(id + "_" + _FLAG_ID_KEY, "FAILED LOAD");
        _Abbrevation = PlayerPrefs.GetString(id + "_" + _TEAM_ABBREVIATION_KEY, "FAILED LOAD");
        _Rating = PlayerPrefs.GetInt(id + "_" + RATING_KEY, 0);
        _Index_In_Teams_List = PlayerPrefs.GetInt(id + "_Index_In_Teams", 0);

        // The display name falls back to the _Name just loaded, so this line must stay after the
        // name is read.
        _Display_Name = PlayerPrefs.GetString(id + "_" + TEAM_DISPLAY_NAME_KEY, _Name);

        _Position = PlayerPrefs.GetInt(id + "_" + POSITION_KEY, 0);

        // A missing flag defaults to 1, so a team with no stored value counts as generated.
        int _Gen = PlayerPrefs.GetInt("AI_" + _Name + "_Is_Team_Generated", 1);
        if (_Gen == 1)
        {
            isTeamGenerate = true;
        }
        else
        {
            isTeamGenerate = false;
        }

        // Positional players load into the existing objects, unlike SerializeForLoad, which
        // replaces them with new ones.
        Middie_1.LoadPlayerFromData(id + "_" + mDataManager._MIDDIE_1_KEY);
        Middie_2.LoadPlayerFromData(id + "_" + mDataManager._MIDDIE_2_KEY);
        Middie_3.LoadPlayerFromData(id + "_" + mDataManager._MIDDIE_3_KEY);

        Defender_1.LoadPlayerFromData(id + "_" + mDataManager._DEFENDER_1_KEY);
        Defender_2.LoadPlayerFromData(id + "_" + mDataManager._DEFENDER_2_KEY);
        Defender_3.LoadPlayerFromData(id + "_" + mDataManager._DEFENDER_3_KEY);

        Attacker_1.LoadPlayerFromData(id + "_" + mDataManager._ATTACKER_1_KEY);
        Attacker_2.LoadPlayerFromData(id + "_" + mDataManager._ATTACKER_2_KEY);
        Attacker_3.LoadPlayerFromData(id + "_" + mDataManager._ATTACKER_3_KEY);

        Goalie.LoadPlayerFromData(id + "_" + mDataManager._GOALIE_KEY);

        // Existing subs are cleared, then replaced by the stored ones.
        _Subs.Clear();
        // A missing count reads as 0, which leaves the team with no subs.
        int _Data_Sub_Count_KEY = PlayerPrefs.GetInt(id + "_" + mDataManager._SUB_COUNT_KEY, 0);
        for(int i =0; i < _Data_Sub_Count_KEY; ++i)
        {
            mPlayerData _New_Sub = new mPlayerData();
            _New_Sub.LoadPlayerFromData(id + "_" + mDataManager._SUB_KEY + "_" + (i+1).ToString());
            _Subs.Add(_New_Sub);
        }

        // The logo colors load last, and the closing refresh puts the newly created subs into
        // _Team_List.
        LoadTeamLogoData(id);
        RefreshPlayerList();
    }

    /// <summary>
    /// Writes only the flag ID; LoadTeamFromData reads it back directly under the same key.
    /// </summary>
    public void SaveIconData(string id)
    {
        PlayerPrefs.SetString(id + "_" + _FLAG_ID_KEY, _Team_Flag_ID);
    }

    public void SaveTeamLogoData(string id)
    {
        PlayerPrefs.SetString(id + "_" + _HEX_BASE, _Base_Hex);
        PlayerPrefs.SetString(id + "_" + _HEX_PRIMARY, _Primary_Hex);
        PlayerPrefs.SetString(id + "_" + _HEX_SECONDARY, _Secondary_Hex);

        PlayerPrefs.SetInt(id + "_" + _HELM_ID, _Head_Uniform_ID);
        PlayerPrefs.SetInt(id + "_" + _UPPER_ID, _Upper_Uniform_ID);
        PlayerPrefs.SetInt(id + "_" + _LOWER_ID, _Lower_Uniform_ID);
        PlayerPrefs.SetInt(id + "_" + _STICK_ID, _Stick_Uniform_ID);
    }

    /// <summary>
    /// Missing hex strings default to "000000" and missing uniform IDs to 0. The Color fields are
    /// then rebuilt from the hex strings through mConstants.hexToColor.
    /// </summary>
    public void LoadTeamLogoData(string id)
    {

        _Base_Hex = PlayerPrefs.GetString(id + "_" + _HEX_BASE, "000000");
        _Primary_Hex = PlayerPrefs.GetString(id + "_" + _HEX_PRIMARY, "000000");
        _Secondary_Hex = PlayerPrefs.GetString(id + "_" + _HEX_SECONDARY, "000000");

        _Head_Uniform_ID = PlayerPrefs.GetInt(id + "_" + _HELM_ID, 0);
        _Upper_Uniform_ID = PlayerPrefs.GetInt(id + "_" + _UPPER_ID, 0);
        _Lower_Uniform_ID = PlayerPrefs.GetInt(id + "_" + _LOWER_ID, 0);
        _Stick_Uniform_ID = PlayerPrefs.GetInt(id + "_" + _STICK_ID, 0);

        _Base_Uniform_Color = mConstants.hexToColor(_Base_Hex);
        _Primary_Uniform_Color = mConstants.hexToColor(_Primary_Hex);
        _Secondary_Uniform_Color = mConstants.hexToColor(_Secondary_Hex);
    }

    /// <summary>
    /// Searches _Team_List in order and returns the first player whose _U_ID matches, or null if
    /// none does.
    /// </summary>
    public mPlayerData GetPlayerFromUID(string u_ID)
    {
        for(int i =0; i < _Team_List.Count; ++i)
        {
            if(_Team_List[i]._U_ID == u_ID)
            {
                return _Team_List[i];
            }
        }
        return null;
    }


    #endregion

    #region SERIALIZATION
    /// <summary>
    /// Nuclear option, serializes all the stats to a string and returns it
    /// </summary>
    /// <returns></returns>
    public string SerializeForSave()
    {
        // Layout of the '*'-joined string: fields 0–3 are name, display name, flag and
        // abbreviation; 4–7 are uniform IDs; 8–10 are hex colors; 11–13 are rating, position and
        // index; 14–23 are players (M1–M3, D1–D3, A1–A3, goalie); 24 is the sub count; subs follow
        // from 25. The layout requires that no field, including each player's own serialized
        // string, contains '*'.
        string _Data_To_Serialize = string.Empty;

        _Data_To_Serialize += _Name;
        _Data_To_Serialize += "*" + _Display_Name;
        _Data_To_Serialize += "*" + _Team_Flag_ID;
        _Data_To_Serialize += "*" + _Abbrevation;

        _Data_To_Serialize += "*" + _Head_Uniform_ID;
        _Data_To_Serialize += "*" + _Upper_Uniform_ID;
        _Data_To_Serialize += "*" + _Lower_Uniform_ID;
        _Data_To_Serialize += "*" + _Stick_Uniform_ID;

        _Data_To_Serialize += "*" + _Base_Hex;
        _Data_To_Serialize += "*" + _Primary_Hex;
        _Data_To_Serialize += "*" + _Secondary_Hex;

        _Data_To_Serialize += "*" + _Rating;
        _Data_To_Serialize += "*" + _Position;
        _Data_To_Serialize += "*" + _Index_In_Teams_List;

        _Data_To_Serialize += "*" + Middie_1.SerializeForSave();
        _Data_To_Serialize += "*" + Middie_2.SerializeForSave();
        _Data_To_Serialize += "*" + Middie_3.SerializeForSave();

        _Data_To_Serialize += "*" + Defender_1.SerializeForSave();
        _Data_To_Serialize += "*" + Defender_2.SerializeForSave();
        _Data_To_Serialize += "*" + Defender_3.SerializeForSave();

        _Data_To_Serialize += "*" + Attacker_1.SerializeForSave();
        _Data_To_Serialize += "*" + Attacker_2.SerializeForSave();
        _Data_To_Serialize += "*" + Attacker_3.SerializeForSave();

        _Data_To_Serialize += "*" + Goalie.SerializeForSave();

        _Data_To_Serialize += "*" + _Subs.Count;
        for (int i = 0; i < _Subs.Count; ++i)
        {
            _Data_To_Serialize += "*" + _Subs[i].SerializeForSave();
        }

        return _Data_To_Serialize;

    }

    public void SerializeForLoad(string _Serial)
    {
        // Field positions must match SerializeForSave. A non-numeric field makes int.Parse throw
        // FormatException, and a string with too few fields throws IndexOutOfRangeException.
        string[] s = _Serial.Split('*');

        _Name = s[0];
        _Display_Name = s[1];
        _Team_Flag_ID = s[2];
        _Abbrevation = s[3];

        _Head_Uniform_ID = int.Parse(s[4]);
        _Upper_Uniform_ID = int.Parse(s[5]);
        _Lower_Uniform_ID = int.Parse(s[6]);
        _Stick_Uniform_ID = int.Parse(s[7]);

        _Base_Hex = s[8];
        _Primary_Hex = s[9];
        _Secondary_Hex = s[10];

        // The colors are recomputed here because only the hex strings are stored.
        _Base_Uniform_Color = mConstants.hexToColor(_Base_Hex);
        _Primary_Uniform_Color = mConstants.hexToColor(_Primary_Hex);
        _Secondary_Uniform_Color = mConstants.hexToColor(_Secondary_Hex);

        _Rating = int.Parse(s[11]);
        _Position = int.Parse(s[12]);
        _Index_In_Teams_List = int.Parse(s[13]);

        // New mPlayerData objects replace the old ones, so references to the previous players held
        // elsewhere do not receive the loaded values.
        Middie_1 = new mPlayerData();
        Middie_1.SerializeForLoad(s[14]);
        Middie_2 = new mPlayerData();
        Middie_2.SerializeForLoad(s[15]);
        Middie_3 = new mPlayerData();
        Middie_3.SerializeForLoad(s[16]);

        Defender_1 = new mPlayerData();
        Defender_1.SerializeForLoad(s[17]);
        Defender_2 = new mPlayerData();
        Defender_2.SerializeForLoad(s[18]);
        Defender_3 = new mPlayerData();
        Defender_3.SerializeForLoad(s[19]);

        Attacker_1 = new mPlayerData();
        Attacker_1.SerializeForLoad(s[20]);
        Attacker_2 = new mPlayerData();
        Attacker_2.SerializeForLoad(s[21]);
        Attacker_3 = new mPlayerData();
        Attacker_3.SerializeForLoad(s[22]);

        Goalie = new mPlayerData();
        Goalie.SerializeForLoad(s[23]);
        // With a count of 2, the subs are read from s[25] and s[26].
        int _SUB_COUNT = int.Parse(s[24]);
        // Like LoadTeamFromData, this clears _Subs first, then rebuilds _Team_List from the
        // loaded players.
        _Subs.Clear();
        for (int i = 0; i < _SUB_COUNT;++i)
        {
            mPlayerData _New = new mPlayerData();
            _New.SerializeForLoad(s[25+i]);
            _Subs.Add(_New);
        }
        RefreshPlayerList();


    }
    #endregion
}
