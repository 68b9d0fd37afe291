/*
 * Holds one player's identity, six attribute ratings, appearance ids, rarity and training
 * counters. It moves them between memory and storage in two ways: keyed PlayerPrefs entries
 * (SavePlayerToDataEntry / LoadPlayerFromData) and a single comma-separated string
 * (SerializeForSave / SerializeForLoad). RandomizeBasedOnSeed fills a fresh player by handing the
 * stat rolls to mConstants by position group, then derives the average rating, a headshot and a
 * unique id. Every load path recomputes _AVG_Rating from the six stats instead of reading it, and
 * CalculateSellPrice prices a player from rarity and training count.
 */
using UnityEngine;

public class mPlayerData  {
    //Saved data on PlayerPrefs
    public string _Name = string.Empty;
    public string _Display_Name = string.Empty;
    public int _Jersey_Number = 50;
    public int SPEED = 50;
    public int STRENGTH = 50;
    public int REACTION = 50;
    public int SHOOTING = 50;
    public int PASSING = 50;
    public int HANDLES = 50;
    public mFormationManager.Position_Names _Position;

    public int _Headshot_ID;

    public int _Hair_ID;
    public int _Beard_ID;
    public int _Hair_Color_ID;
    public int _Rarity;
    //End saved Data


    public mPlayerStatsData _Stats = new mPlayerStatsData();
    /// <summary>
    /// Mean of the six stats. Neither save path writes it, so it is recomputed on every load and
    /// after randomizing.
    /// </summary>
    public float _AVG_Rating;

    /// <summary>
    /// Stamina belongs to neither save format and starts at 100 for every new instance.
    /// </summary>
    public float _Current_Stamina = 100f;
    public float _Max_Stamina = 100f;

    
    //SAVED DATA
    //TRAINING 
    public int _Max_Training;
    public int _Num_Trainings;
    public string _Training_History = string.Empty;


    /// <summary>
    /// Unique id, built as display name, an underscore and the training manager's system time. It
    /// is built when randomizing, or on a PlayerPrefs load that finds no stored id.
    /// </summary>
    public string _U_ID = string.Empty;




    public mPlayerData() { }

    /// <summary>
    /// Key suffixes appended to the caller's _ID prefix, so only that prefix keeps one player's
    /// entries apart from another's; renaming a suffix leaves values saved under the old key
    /// unreadable.
    /// </summary>
    private static string _NAME_KEY = "NAME";
    private static string _DISPLAY_NAME_KEY = "DISPLAY_NAME";
    private static string _JERSEY_NUMBER_KEY = "JERSEY_NUMBER";
    private static string _STAT_1 = "ST_SPD";
    private static string _STAT_2 = "ST_STR";
    private static string _STAT_3 = "ST_RCT";
    private static string _STAT_4 = "ST_SHO";
    private static string _STAT_5 = "ST_PAS";
    private static string _STAT_6 = "ST_HND";
    private static string _TRAINING_RANKS = "TRAINING";

    private static string _UNIQUE_ID = "UNIQUE_ID";


    public static int _MAX_TRAINING_BASE = 5;

    /// <summary>
    /// Copies only name, display name, average rating, position, the six stats and unique id from
    /// _Data. Jersey number, appearance ids, rarity, training fields, _Stats and stamina keep this
    /// instance's values.
    /// </summary>
    public void Clone(mPlayerData _Data) {
        this._Name = _Data._Name;
        this._Display_Name = _Data._Display_Name;
        this._AVG_Rating = _Data._AVG_Rating;
        this._Position = _Data._Position;

        this.SPEED = _Data.SPEED;
        this.SHOOTING = _Data.SHOOTING;
        this.REACTION = _Data.REACTION;
        this.PASSING = _Data.PASSING;
        this.HANDLES = _Data.HANDLES;
        this.STRENGTH = _Data.STRENGTH;

        this._U_ID = _Data._U_ID;

    }

    /// <summary>
    /// Draws a name from mRandomNameGenerator and otherwise behaves exactly like the named
    /// overload.
    /// </summary>
    public void RandomizeBasedOnSeed(mFormationManager.Position_Names _Pos, int _Rarity) {
        RandomizeBasedOnSeed(mRandomNameGenerator.instance.GetName(), _Pos, _Rarity);
    }
    public void RandomizeBasedOnSeed(string name, mFormationManager.Position_Names _Pos , int _Rarity) {
        _Name = name;
        _Display_Name = _Name;
        _Position = _Pos;
        
        // Positions fall into attacker, midfielder, defender and goalie rolls; a position outside
        // these ten values skips the roll and keeps the current stats. The _Rarity parameter
        // shadows the field and is only passed to the roll, so the field is not set here.
        if (_Position == mFormationManager.Position_Names.Attacker_1 || _Position == mFormationManager.Position_Names.Attacker_2 || _Position == mFormationManager.Position_Names.Attacker_3) {
            mConstants.RollPlayerStatsAttacker(this, _Rarity);
        } else if (_Position == mFormationManager.Position_Names.Midfielder_1 || _Position == mFormationManager.Position_Names.Midfielder_2 || _Position == mFormationManager.Position_Names.Midfielder_3) {
            mConstants.RollPlayerStatsMiddie(this, _Rarity);

        }
        else if (_Position == mFormationManager.Position_Names.Defender_1 || _Position == mFormationManager.Position_Names.Defender_2 || _Position == mFormationManager.Position_Names.Defender_3) {
            mConstants.RollPlayerStatsDefender(this, _Rarity);
        }
        else if (_Position == mFormationManager.Position_Names.Goalie) {
            mConstants.RollPlayerStatsGoalie(this, _Rarity);
        }

        // Dividing by 6f keeps the fraction: stats 60, 70, 50, 80, 40, 90 sum to 390 and give
        // 65.0.
        _AVG_Rating = (SPEED + STRENGTH + REACTION + SHOOTING + PASSING + HANDLES) / 6f;
        _Headshot_ID =  mHeadshotManager.instance.GetRandomHead();
        _U_ID = _Display_Name + "_" + mTrainingManager.instance.GetSystemTime();
    }

    public void SavePlayerToDataEntry(string _ID) {
        //Name    
        PlayerPrefs.SetString(_ID + _NAME_KEY , _Name);
        // An empty display name is stored as the real name, so the stored display name is empty
        // only if _Name is.
        if (_Display_Name == string.Empty) PlayerPrefs.SetString(_ID + _DISPLAY_NAME_KEY, _Name);
        else PlayerPrefs.SetString(_ID + _DISPLAY_NAME_KEY, _Display_Name);

        PlayerPrefs.SetInt(_ID + _STAT_1, SPEED);
        PlayerPrefs.SetInt(_ID + _STAT_2, STRENGTH);
        PlayerPrefs.SetInt(_ID + _STAT_3, REACTION);
        PlayerPrefs.SetInt(_ID + _STAT_4, SHOOTING);
        PlayerPrefs.SetInt(_ID + _STAT_5, PASSING);
        PlayerPrefs.SetInt(_ID + _STAT_6, HANDLES);

        PlayerPrefs.SetInt(_ID + _JERSEY_NUMBER_KEY, _Jersey_Number);

        // The position enum is stored as its integer value, so reordering the enum would change
        // which position a saved integer maps to.
        int _Pos = (int)_Position;
        PlayerPrefs.SetInt(_ID + "_Position", _Pos);

        PlayerPrefs.SetInt(_ID + "_Headshot", _Headshot_ID);

        PlayerPrefs.SetInt(_ID + "_Hair", _Hair_ID);
        PlayerPrefs.SetInt(_ID + "_Beard", _Beard_ID);
        PlayerPrefs.SetInt(_ID + "_Hair_Color", _Hair_Color_ID);

        PlayerPrefs.SetInt(_ID + "_Rarity", _Rarity);

        PlayerPrefs.SetInt(_ID + "_Max_Training", _Max_Training);

        PlayerPrefs.SetInt(_ID + "_Num_Trainings", _Num_Trainings);

        PlayerPrefs.SetString(_ID + "_Training_History", _Training_History);
        PlayerPrefs.SetString(_ID + _UNIQUE_ID, _U_ID);
    }

    public void LoadPlayerFromData(string _ID) {
        // Each missing key falls back to a default. The name gets a placeholder text, the display
        // name falls back to the name just loaded, and numbers fall back to 0, so a never-saved
        // _ID yields a zeroed player instead of an error.
        _Name = PlayerPrefs.GetString(_ID + _NAME_KEY, "NONE GENERATRED");
        _Display_Name = PlayerPrefs.GetString(_ID + _DISPLAY_NAME_KEY, _Name);
        _Jersey_Number = PlayerPrefs.GetInt(_ID + _JERSEY_NUMBER_KEY, 0);
        SPEED = PlayerPrefs.GetInt(_ID + _STAT_1, 0);
        STRENGTH = PlayerPrefs.GetInt(_ID + _STAT_2, 0);
        REACTION = PlayerPrefs.GetInt(_ID + _STAT_3, 0);
        SHOOTING = PlayerPrefs.GetInt(_ID + _STAT_4, 0);
        PASSING = PlayerPrefs.GetInt(_ID + _STAT_5, 0);
        HANDLES = PlayerPrefs.GetInt(_ID + _STAT_6, 0);
        _AVG_Rating = (SPEED + STRENGTH + REACTION + SHOOTING + PASSING + HANDLES) / 6f;
        _Position = (mFormationManager.Position_Names)PlayerPrefs.GetInt(_ID + "_Position", 0);
        _Headshot_ID = PlayerPrefs.GetInt(_ID + "_Headshot", 0);

        _Hair_ID = PlayerPrefs.GetInt(_ID + "_Hair", 0);
        _Beard_ID = PlayerPrefs.GetInt(_ID + "_Beard", 0);
        _Hair_Color_ID = PlayerPrefs.GetInt(_ID + "_Hair_Color", 0);

        _Rarity = PlayerPrefs.GetInt(_ID + "_Rarity", 0);

        _Max_Training = PlayerPrefs.GetInt(_ID + "_Max_Training", 0);

        _Num_Trainings = PlayerPrefs.GetInt(_ID + "_Num_Trainings", 0);

        _Training_History = PlayerPrefs.GetString(_ID + "_Training_History", string.Empty);

        // A missing unique id is regenerated from display name and current system time; it is not
        // written back until the next save.
        _U_ID = PlayerPrefs.GetString(_ID + _UNIQUE_ID, _Display_Name + "_" + mTrainingManager.instance.GetSystemTime());

    }

    /// <summary>
    /// Base price by rarity: 4 gives 1000, 3 gives 500, 2 gives 250, 1 gives 100, and any other
    /// value gives 50.
    /// </summary>
    public int CalculateSellPrice() {
        int _Base = 50;
        if (_Rarity == 4) _Base = 1000;
        else if (_Rarity == 3) _Base = 500;
        else if (_Rarity == 2) _Base = 250;
        else if (_Rarity == 1) _Base = 100;

        // Training bonuses are cumulative thresholds, each further training up to ten adding a
        // larger step. For example, 3 trainings add 25+30+50 = 105, so a rarity 2 player sells for
        // 355; ten or more trainings add the full 2585.
        int _Train = 0;
        if (_Num_Trainings > 0) _Train += 25;
        if (_Num_Trainings > 1) _Train += 30;
        if (_Num_Trainings > 2) _Train += 50;
        if (_Num_Trainings > 3) _Train += 80;
        if (_Num_Trainings > 4) _Train += 150;
        if (_Num_Trainings > 5) _Train += 250;
        if (_Num_Trainings > 6) _Train += 300;
        if (_Num_Trainings > 7) _Train += 400;
        if (_Num_Trainings > 8) _Train += 500;
        if (_Num_Trainings > 9) _Train += 800;

        return _Base + _Train;
    }

    /// <summary>
    /// Writes 18 comma-separated fields in a fixed order that SerializeForLoad reads back by index.
    /// _Training_History, stamina and _Stats are not included.
    /// </summary>
    public string SerializeForSave() {
        string _Serial = string.Empty;
        _Serial += _Name;
        if (_Display_Name == string.Empty) _Serial += "," + _Name;
        else _Serial += "," + _Display_Name;
        _Serial += "," + _U_ID;
        _Serial += "," + _Jersey_Number;
        _Serial += "," + (int)_Position;
        _Serial += "," + SPEED;
        _Serial += "," + STRENGTH;
        _Serial += "," + REACTION;
        _Serial += "," + SHOOTING;
        _Serial += "," + PASSING;
        _Serial += "," + HANDLES;
        
        _Serial += "," + _Rarity;
        _Serial += "," + _Num_Trainings;
        _Serial += "," + _Max_Training;
        _Serial += "," + _Headshot_ID;
        _Serial += "," + _Hair_ID;
        _Serial += "," + _Beard_ID;
        _Serial += "," + _Hair_Color_ID;

        return _Serial;
    }

    public void SerializeForLoad(string _Serial) {
        // Fields are read by index 0 to 17, so this order must stay in step with SerializeForSave.
        // A string with fewer fields throws IndexOutOfRangeException, and a non-numeric field
        // throws FormatException from int.Parse.
        string[] s_Data = _Serial.Split(',');

        _Name = s_Data[0];
        _Display_Name = s_Data[1];
        _U_ID = s_Data[2];
        _Jersey_Number = int.Parse(s_Data[3]);
        _Position = (mFormationManager.Position_Names)int.Parse(s_Data[4]);
        SPEED = int.Parse(s_Data[5]);
        STRENGTH = int.Parse(s_Data[6]);
        REACTION = int.Parse(s_Data[7]);
        SHOOTING = int.Parse(s_Data[8]);
        PASSING = int.Parse(s_Data[9]);
        HANDLES = int.Parse(s_Data[10]);
        // The average is recomputed because the serialized string does not carry it.
        _AVG_Rating = (SPEED + STRENGTH + REACTION + SHOOTING + PASSING + HANDLES) / 6f;

         _Rarity = int.Parse(s_Data[11]);
         _Num_Trainings = int.Parse(s_Data[12]);
        _Max_Training = int.Parse(s_Data[13]);
        _Headshot_ID  = int.Parse(s_Data[14] );
        _Hair_ID  = int.Parse(s_Data[15] );
        _Beard_ID  = int.Parse(s_Data[16] );
        _Hair_Color_ID  = int.Parse(s_Data[17] );
        
    }



}
