/*
 * Runs one timed stat-training job at a time and keeps it in PlayerPrefs so it survives restarts.
 * ConfirmTrainingPopUp records the start and goal times, the player's UID and the stat.
 * InitilizedTrainingData reads them back. Update polls the clock, and CompleteTraining raises the
 * stat and the player's training count, saves the team, then refreshes the UI. SetTrainingValues
 * picks cost and duration from how many trainings the player already has. All times are seconds
 * counted by GetSystemTime from a fixed reference.
 */
using UnityEngine;

public class mTrainingManager : MonoBehaviour
{

    /// <summary>
    /// Set in Awake; the static SetTrainingValues writes through it, so Awake must run first.
    /// </summary>
    public static mTrainingManager instance;
    /// <summary>
    /// Start and goal are seconds on GetSystemTime's scale, persisted as strings.
    /// </summary>
    private double _Current_Training_Goal;
    private double _Current_Training_Start; 
    private bool is_Training;

    public int current_Cost;
    public int current_Time;
    public int rush_Cost;
    public int stat_id;

    private mPlayerData _Last_Data;

    /// <summary>
    /// PlayerPrefs keys holding the job across sessions.
    /// </summary>
    private static string TRAINING_COMPLETE_TIME = "_LAST_TRAINING_COMPLETE";
    private static string TRAINING_BOOL = "_IS_TRAINING";
    private static string _TRAINING_ID = "_TRAINING_ID";
    private static string _TRAINING_STAT = "_TRAINING_STAT";
    private static string TRAINING_START_TIME = "TRAINING_START_TIME";


    public float GetPercentComplete()
    {
        float _TEMP = 0.0F;
        double _Current_Time = GetSystemTime();

        // Fraction of the job elapsed, for example start 100, goal 160 and now 130 give 0.5. It is
        // not clamped, so it can pass 1 before Update completes the job.
        _TEMP = (float)((_Current_Time - _Current_Training_Start) / (_Current_Training_Goal - _Current_Training_Start));
        return _TEMP;
    }

   

    public bool isTraining()
    {
        return is_Training;
    }

    private void Awake()
    {
        // The first instance wins; later ones leave the static reference alone.
        if (instance == null)
        {
            instance = this;
        }
    }

    public mPlayerData GetActiveData()
    {
        return _Last_Data;
    }

    /// <summary>
    /// Clears the flag and the UID; the stored times and stat remain in PlayerPrefs but are not
    /// attached to a player while the UID is "NO_DATA".
    /// </summary>
    public void CancleTraining()
    {
        PlayerPrefs.SetInt(TRAINING_BOOL, 0);
        is_Training = false;
        PlayerPrefs.SetString(_TRAINING_ID, "NO_DATA");
        _Last_Data = null;
        mPlayerManagementUI.instance.DisableTrainingPopup();
    }

    public void InitilizedTrainingData()
    {
        // The goal is parsed even when no job exists, defaulting to 0.
        _Current_Training_Goal = double.Parse(PlayerPrefs.GetString(TRAINING_COMPLETE_TIME, "0"));

        if (PlayerPrefs.GetInt(TRAINING_BOOL, 0) == 0)
        {
            is_Training = false;
        }
        else
        {
            is_Training = true;
        }

        string _ID = PlayerPrefs.GetString(_TRAINING_ID, "NO_DATA");

        // "NO_DATA" marks no job. In that case _Last_Data stays null, so Update never completes
        // anything even if the flag is set.
        if (_ID != "NO_DATA")
        {
            _Last_Data = GameController.instance._Team_Data.GetPlayerFromUID(_ID);
            stat_id = PlayerPrefs.GetInt(_TRAINING_STAT, 0);
            // Restores cost and time for the player's current training tier.
            SetTrainingValues(_Last_Data);
            instance.stat_id = stat_id;

            _Current_Training_Start = double.Parse(PlayerPrefs.GetString(TRAINING_START_TIME, "0"));
        }
    }

    private void Update()
    {
        if (is_Training && _Last_Data != null)
        {
            // Checked every frame, so a job whose goal passed while the app was closed completes
            // on the first Update after the data is restored.
            if (GetSystemTime() >= _Current_Training_Goal)
            {
                CompleteTraining();
            }
        }
    }

    public void CompleteTraining()
    {
        PlayerPrefs.SetInt(TRAINING_BOOL, 0);
        is_Training = false;
        PlayerPrefs.SetString(_TRAINING_ID, "NO_DATA");

        // Raising the count moves the player to the next cost tier in SetTrainingValues.
        _Last_Data._Num_Trainings++;

        // Stat ids 1 to 6 match the names in OpenTrainingPopUp; any other id only increments the
        // count.
        switch (stat_id)
        {
            case 1:
                _Last_Data.SPEED++;
                break;

            case 2:
                _Last_Data.STRENGTH++;
                break;

            case 3:
                _Last_Data.REACTION++;
                break;

            case 4:
                _Last_Data.SHOOTING++;
                break;

            case 5:
                _Last_Data.PASSING++;
                break;

            case 6:
                _Last_Data.HANDLES++;
                break;
        }

        // Saves while _Last_Data still refers to the changed player.
        mDataManager.instance.SaveTeamData();

        _Last_Data = null;

        // The UI is refreshed only if the management panel is open; re-clicking the selected
        // player redraws its details.
        if (mPlayerManagementUI.instance != null && mPlayerManagementUI.instance._UI_Obj.activeSelf)
        {
            mPlayerManagementUI.instance.RefreshTrainingCost();
            mPlayerManagementUI.instance.DisableTrainingPopup();

            if (mPlayerManagementUI.instance._Side_Panel_Selected._LAST_REF != null)
            {
                mPlayerManagementUI.instance.ClickPlayerButton(mPlayerManagementUI.instance._Side_Panel_Selected._LAST_REF);
            }

        }

    }

    public string GetFormatedTrainingTime()
    {
        string _TEMP_TIME = "0:00";
        if (is_Training)
        {
            // Remaining seconds, clamped at zero. The hours come from TotalHours, so 90000 s shows
            // as "25:00:00".
            double _TIME = GetCurrentTrainingEnd() - GetSystemTime();
            if (_TIME < 0)
            {
                _TIME = 0;
            }

            System.TimeSpan _T = System.TimeSpan.FromSeconds(_TIME);
            _TEMP_TIME = string.Format("{0:D2}:{1:D2}:{2:D2}", (int)_T.TotalHours, _T.Minutes, _T.Seconds);
        }
        return _TEMP_TIME;
    }

    public double GetSystemTime()
    {
        // Uses DateTime.Now, the local clock, so changing the device time shifts completion.
        System.DateTime _Start = new System.DateTime(2019, 2, 5);
        System.DateTime _Now = System.DateTime.Now;

        long _TEMP_TIME = _Now.Ticks - _Start.Ticks;

       return new System.TimeSpan(_TEMP_TIME).TotalSeconds;
    }

  

    public void OpenTrainingPopUp(int _Stat_ID)
    {
        // Cost and time are always recomputed for the selected player, but stat_id changes only
        // when idle, so an active job keeps its stat.
        mPlayerData _TEMP_DATA = mPlayerManagementUI.instance._Side_Panel_Selected.GetData();
        SetTrainingValues(_TEMP_DATA);
        if (!is_Training)
        {
            instance.stat_id = _Stat_ID;
        }

        string _Name = string.Empty;
        switch (_Stat_ID)
        {
            case 1:
                _Name = "Speed";
                break;

            case 2:
                _Name = "Strength";
                break;

            case 3:
                _Name = "Reaction";
                break;

            case 4:
                _Name = "Shooting";
                break;

            case 5:
                _Name = "Passing";
                break;

            case 6:
                _Name = "Handles";
                break;
            default:
                _Name = "ERROR";
                break;
        }

        string _TRAINING_NUMBER_LEFT = (_TEMP_DATA._Max_Training - _TEMP_DATA._Num_Trainings).ToString();
        // For example current_Time 300 is shown as "00:05:00".
        System.TimeSpan _T = System.TimeSpan.FromSeconds(current_Time);
        string _TEMP_TIME = string.Format("{0:D2}:{1:D2}:{2:D2}", (int)_T.TotalHours, _T.Minutes, _T.Seconds);

        mPlayerManagementUI.instance._Training_PopUp.SetActive(true);
        mPlayerManagementUI.instance._Training_Text.text = "Upgrading " + mPlayerManagementUI.instance._Side_Panel_Selected._LAST_REF.GetData()._Display_Name + "'s " + _Name + " will cost " + instance.current_Cost + " and take " +
            _TEMP_TIME + ". Player has " + _TRAINING_NUMBER_LEFT + " left able to spend.";
    }

    public void ConfirmTrainingPopUp()
    {
        // Only one job at a time; a confirm during a job is ignored.
        if (is_Training)
        {
            return;
        }

        // Relies on current_Time and stat_id set by OpenTrainingPopUp for the same selection.
        _Last_Data = mPlayerManagementUI.instance._Side_Panel_Selected._LAST_REF.GetData();

        _Current_Training_Start = GetSystemTime();
        // For example start 1000 with tier-1 time 300 gives goal 1300.
        _Current_Training_Goal = _Current_Training_Start + current_Time;

        PlayerPrefs.SetString(TRAINING_START_TIME, _Current_Training_Start.ToString());
        PlayerPrefs.SetString(TRAINING_COMPLETE_TIME, _Current_Training_Goal.ToString());
        PlayerPrefs.SetString(_TRAINING_ID, _Last_Data._U_ID);
        PlayerPrefs.SetInt(_TRAINING_STAT, stat_id);
        is_Training = true;
        // The flag is written last, after the times, UID and stat it depends on.
        PlayerPrefs.SetInt(TRAINING_BOOL, 1);

        CloseTrainingPopUp();
    }

    public void CloseTrainingPopUp()
    {
        mPlayerManagementUI.instance._Training_PopUp.SetActive(false);
    }

    public double GetCurrentTrainingEnd()
    {
        return _Current_Training_Goal;
    }

    public static void SetTrainingValues(mPlayerData _Data)
    {
        // Tiers are indexed by trainings done: cost, duration in seconds and rush cost. For
        // example 2 gives 100, 3600 and 25. Counts outside 0 to 9 leave the previous values in
        // place.
        switch (_Data._Num_Trainings)
        {
            case 0:
                instance.current_Cost = 50;
                instance.current_Time = 60;
                instance.rush_Cost = 10;
                break;

            case 1:
                instance.current_Cost = 60;
                instance.current_Time = 5 * 60;
                instance.rush_Cost = 15;
                break;

            case 2:
                instance.current_Cost = 100;
                instance.current_Time = 60 * 60;
                instance.rush_Cost = 25;
                break;

            case 3:
                instance.current_Cost = 160;
                instance.current_Time = 120 * 60;
                instance.rush_Cost = 40;
                break;

            case 4:
                instance.current_Cost = 300;
                instance.current_Time = 300 * 60;
                instance.rush_Cost = 75;
                break;

            case 5:
                instance.current_Cost = 500;
                instance.current_Time = 32000;
                instance.rush_Cost = 125;
                break;

            case 6:
                instance.current_Cost = 600;
                instance.current_Time = 86400;
                instance.rush_Cost = 150;
                break;

            case 7:
                instance.current_Cost = 800;
                instance.current_Time = 86400 * 2;
                instance.rush_Cost = 200;
                break;

            case 8:
                instance.current_Cost = 1000;
                instance.current_Time = 86400 * 3;
                instance.rush_Cost = 250;
                break;

            case 9:
                instance.current_Cost = 1600;
                instance.current_Time = 86400 * 4;
                instance.rush_Cost = 400;
                break;
        }
    }
}
