using UnityEngine;
using System.IO;

/// <summary>
/// Persistent singleton that owns the live match interface, the scene fades between menus (scene 0)
/// and arena (scene 1), the per-frame side count and the coins carried from a match back to the
/// total.
/// </summary>
public class GameController : MonoBehaviour
{
    public enum GAME_TYPE
    {
        STANDARD,
        MULTIPLAYER,
        FAST_BREAK_MINI,
        SHOOTING_MINI,
        PASSING_MINI,
        DEFENSE_MINI,
        SCRUB
    }

    public static GameController instance = null;   //Static instance of GameController which allows it to be accessed by any other script.
    
    //Interface to get access to the live match whatever it is.
    public mMatchInterface active_Interface = null;

    public mFormationManager _Formation_Manager;
    
    private bool _Count_Sides = false;
    
    private mDataManager _Data;

    //Matches are made up of two teams, those instances are stored here.
    public mTeamData _Team_Data;
    public mTeamData enemy_Team_Data;

    //Google Player Serives Manager
    public mPGSManager _Play_Game_Serivces;

    //File that contains data for teams in the game!
    public TextAsset csvTeamData;

    //Render Cameras
    public Transform _Render_Camear_Single;
    public Transform RV_FACEOFF_1;
    public Transform RV_FACEOFF_2;
    public Transform _Render_Camear_Double;
    public Transform _Render_Player_Single;
    public Transform _Render_Card_Select;

    public mColorSetManager _Color_Manager;

    //Temp storage for coins you get to add to your total after a game
    public int _Coins_From_Match;

    public bool isMatchClockActive = true;

    public bool launchShopAfterGame = false;
    public bool launchTrainingAfterGame = false;

    //Temporary setting for making each team the other colors
    public bool _Match_Player_Color_Invert = false;
    public bool _Match_Opponnet_Color_Invert = false;

    public bool ShowFPS = false;

    public bool UseCelebrations = false;

    private bool LoadIntoArena = false;
    private bool LoadIntoMenus = false;
    private bool LoadingHalfwayPoint = false;
    private float _Fade_Time_Stamp;

    private int _Visitor_Offside_Count;
    private int _Local_Offside_Count;

    public GAME_TYPE init_Game_Type;

    public mTeamData _Last_Game_Winner;

    float deltaTime = 0.0f;

    private int _Player_ID;

    void Awake()
    {
        //Check if there is already an instance of GameManager
        if (instance != null)
        {
            //If one exists, destroy this object ... use only the pre-existing one!
            Destroy(gameObject);
        }
        //Otherwise, set the static instance to be this gameObject so it use use the Static members for stuff!
        else
        {
            // The first instance wins; later copies destroy themselves, so fields set on a
            // duplicate in a scene are never used.
            instance = this;

            //Sets this to not be destroyed when reloading scene
            DontDestroyOnLoad(gameObject);

            //Initialize formation manager
            _Formation_Manager.Init();

            //Make new mDataManager
            _Data = new mDataManager();

            //Set max framerate
            Application.targetFrameRate = 30;

            //Set to never sleep. i.e. never dim the screen!
            Screen.sleepTimeout = SleepTimeout.NeverSleep;

            //Initialize the active match build manager depending on the starting game mode!
            switch (init_Game_Type)
            {
                case GAME_TYPE.STANDARD:
                    active_Interface = new mMatchStandard();
                    break;
                case GAME_TYPE.MULTIPLAYER:
                    active_Interface = new mMatchMultiplayer();
                    break;
                case GAME_TYPE.FAST_BREAK_MINI:
                    active_Interface = new mMiniGameFastBreak();
                    break;
                case GAME_TYPE.SHOOTING_MINI:
                    active_Interface = new mMiniGameShooting();
                    break;
                case GAME_TYPE.PASSING_MINI:
                    active_Interface = new mMiniGamePassing();
                    break;
                case GAME_TYPE.DEFENSE_MINI:
                    active_Interface = new mMiniGameDefense();
                    break;
                case GAME_TYPE.SCRUB:
                    active_Interface = new mMatchScrub();
                    break;
            }

            //Initialize the PGS Manager
            _Play_Game_Serivces = new mPGSManager();
            _Play_Game_Serivces.Initilize();
        }
    }

    void Start()
    {
        // Goes through the data manager's static instance, not the _Data object made in Awake, so
        // two data managers can exist.
        mDataManager.instance.InitData();

        //First scene loaded is always Menus!
        if (Application.loadedLevel == 0)
        {
            //Switch the UI to first use the team creation page.
            if (!_Data.isTeamCreated())
            {
                FreshLaunchController.instance.StartNewTeam();
                MainMenuController.instance._Main_Menu_Obj.SetActive(false);
            }
            else
            {
                //Set the UI to be the main menu!
                MainMenuController.instance.OpenUI();
            }

            // Start the theme for the main menu
            mSoundManager.instance.StartMenuTheme();
        }

        //If it's the arena, don't even mess with ANYTHING! Sounds are already set within the arena!
        else if (Application.loadedLevel == 1)
        {
            //Arena, do nothing? Wait for done signal!
        }

        // Set on every Start, whichever scene loaded first.
        _Team_Data.isPlayerTeam = true;
    }
    
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.F6) || Input.GetKeyDown(KeyCode.F12))
        {
            Debug.Break();
        }

        // Counts only while enabled and the match state is Playing, so the offside getters keep
        // the last counts while paused or disabled.
        if (_Count_Sides && MatchStateManager.instance.GetState() == MatchStateManager.Match_State.Playing)
        {
            CalculateSideCount();
        }

        // Wipes every saved PlayerPrefs key at once, including team and coin data stored there.
        if ( Input.GetKeyDown(KeyCode.BackQuote))
        {
            //Delete Playerprefs in case of formatting changes or something.
            PlayerPrefs.DeleteAll();
        }

        if (LoadIntoArena)
            LoadingIntoArena();
        if (LoadIntoMenus)
            LoadingIntoMenus();

        // Exponential smoothing of frame time: each frame moves 10% toward the new value, so at a
        // steady 30 fps it settles near 0.0333 s.
        deltaTime += (Time.deltaTime - deltaTime) * 0.1f;
    }

    /// <summary>
    /// Overwrites path/fileName.txt (append is false). The writer is not in a using block, so an
    /// exception in Write leaves the file open.
    /// </summary>
    public void WriteFile(string path, string fileName, string _Seralized)
    {
        //Make new location and file name for saving@
        string _Location = path;
        _Location += "/" + fileName + ".txt";

        //Writes given data to the file
        StreamWriter writer = new StreamWriter(_Location, false);
        writer.Write(_Seralized);
        writer.Close();

        //print the file path and data saved for debug purposes! ... remove for final build!
        Debug.Log("Saved to: " + Application.dataPath + " DATA: " + _Seralized);
    }

    /// <summary>
    /// Returns only the first line of the file, or null if it is empty; throws if the file does not
    /// exist.
    /// </summary>
    public string LoadFile(string path, string fileName)
    {
        //Makes location and file name for loading
        string _Location = path;
        _Location += "/" + fileName + ".txt";

        string _Loaded = string.Empty;

        //This is the reader, reads file into a string _Loaded
        StreamReader reader = new StreamReader(_Location);
        _Loaded = reader.ReadLine();
        reader.Close();

        //Return the loaded string!
        return _Loaded;
    }

    //OnGUI is called for rendering and handling GUI events.
    //This function can be called multiple times per frame (one call per event).
    void OnGUI()
    {
        if (ShowFPS)
        {
            int w = Screen.width, h = Screen.height;

            GUIStyle style = new GUIStyle();

            // Anchored 50 px left of centre and 50 px above the bottom edge; the width and height
            // only need to be large enough to fit the text.
            Rect rect = new Rect((w / 2) - 50, h - 50, w, h);
            style.alignment = TextAnchor.UpperLeft;
            style.fontSize = 24;
            style.normal.textColor = new Color(1.0f, 1.0f, 1.0f, 1.0f);
            float msec = deltaTime * 1000.0f;
            float fps = 1.0f / deltaTime;
            string text = string.Format("{0:0.0} ms ({1:0.} fps)", msec, fps);
            GUI.Label(rect, text, style);
        }
    }

    public int GetPlayerID() { return this._Player_ID; }
    public void SetPlayerID(int id) { this._Player_ID = id; }
    public mTeam GetPlayerTeam()
    {
        // Player id 0 plays the local team; any other id plays the visitor team.
        if (this._Player_ID == 0)
            return instance.active_Interface.GetLocalTeam();
        else
            return instance.active_Interface.GetVisitorTeam();
    }

    //Handles screen fading and scene loading when loading INTO the arena!
    private void LoadingIntoArena()
    {
        //If we are loading into arena and we half way through the transition, load the scene! We should now be faded out!
        if (LoadingHalfwayPoint && Application.loadedLevel == 1)
        {
            LoadingHalfwayPoint = false;

            //Need to reset the fade time stamp, so that it will load the fade in properly too.
            _Fade_Time_Stamp = Time.time;

            mMatchUI.instance._Joysticks.SetActive(false);
            mMatchUI.instance._Playing_Container.SetActive(false);

            mMatchUI.instance._Transition_Image.gameObject.SetActive(true);
        }

        //How long the fading should take to complete!
        float fade_Time = (Time.time - _Fade_Time_Stamp) / 0.25f;

        //If we're in the fade up phase ...
        if (LoadingHalfwayPoint)
        {
            Color temp = mMenuTransitions.instance._Screen_Transition.color;
            temp.a = fade_Time;
            mMenuTransitions.instance._Screen_Transition.color = temp;
        }
        else    //If we're in the fade out phase!
        {
            Color temp = mMatchUI.instance._Transition_Image.color;
            temp.a = 1.0f - fade_Time;
            mMatchUI.instance._Transition_Image.color = temp;
        }

        //If time exceeds the amount it took to complete the fade ...
        if (fade_Time >= 1.0f)
        {
            //If we are loading into the game ... it's like half way done just have to load the scene and set half done bool to false
            if (LoadingHalfwayPoint)
            {
                // Called on every frame where progress is past 1 until scene 1 has loaded, because
                // LoadingHalfwayPoint stays true until then.
                Application.LoadLevel(1);
            }
            else
            {
                mMatchUI.instance._Transition_Image.gameObject.SetActive(false);

                LoadIntoArena = false;

                // The standard match keeps the joysticks and playing UI hidden here; the other
                // modes show them as soon as the fade ends.
                if (init_Game_Type != GAME_TYPE.STANDARD)
                {
                    mMatchUI.instance._Joysticks.SetActive(true);
                    mMatchUI.instance._Playing_Container.SetActive(true);
                }
            }
        }
    }

    //Loads the game while also initializing loading scene!
    public void LoadGameScene()
    {
        mSoundManager.instance.StopSound();

        // Both flags must be true. Update drives the fade through LoadIntoArena, and the halfway
        // flag picks the fade-up phase.
        LoadingHalfwayPoint = LoadIntoArena = true;

        _Fade_Time_Stamp = Time.time;

        // Phase one fades this menu overlay; its alpha starts from whatever value it had last.
        mMenuTransitions.instance._Screen_Transition.gameObject.SetActive(true);
    }

    //Handles screen fading and scene loading when loading OUT of the arena!
    private void LoadingIntoMenus()
    {
        //If we are loading into menus and we half way through the transition, load the scene! We should now be faded out!
        if (LoadingHalfwayPoint && Application.loadedLevel == 0)
        {
            LoadingHalfwayPoint = false;

            //Need to reset the fade time stamp, so that it will load the fade in properly too.
            _Fade_Time_Stamp = Time.time;

            //Check if the game was a mini game, if it was load the coach management UI
            if (launchShopAfterGame)
            {
                mUIShop.instance.Open();
                launchShopAfterGame = false;
                MainMenuController.instance.OpenUI();
            }
            else if (launchTrainingAfterGame)
            {
                mPlayerManagementUI.instance.OpenUI();
                launchTrainingAfterGame = false;
                MainMenuController.instance.RefreshMenu();
                MainMenuController.instance.CloseUI();
            }
            else
            {
                MainMenuController.instance.OpenUI();
            }

            // Start the theme for the main menu
            mSoundManager.instance.StartMenuTheme();
        }

        //How long the fading should take to complete!
        float fade_Time = (Time.time - _Fade_Time_Stamp) / 0.25f;

        //If we're in the fade up phase ...
        if (LoadingHalfwayPoint)
        {
            Color temp = mMatchUI.instance._Transition_Image.color;
            temp.a = fade_Time;
            mMatchUI.instance._Transition_Image.color = temp;
        }
        else    //If we're in the fade out phase!
        {
            Color temp = mMenuTransitions.instance._Screen_Transition.color;
            temp.a = 1.0f - fade_Time;
            mMenuTransitions.instance._Screen_Transition.color = temp;
        }

        //If time exceeds the amount it took to complete the fade ...
        if (fade_Time >= 1.0f)
        {
            //If we are loading into the game ... it's like half way done just have to load the scene and set half done bool to false
            if (LoadingHalfwayPoint)
            {
                Application.LoadLevel(0);
            }
            else
            {
                mMenuTransitions.instance._Screen_Transition.gameObject.SetActive(false);

                LoadIntoMenus = false;

                // Match coins are added only when the fade back into the menus has finished. They
                // are cleared right after, so the amount is banked only once.
                mDataManager.instance.SetCoins(mDataManager.instance.GetCoins() + _Coins_From_Match);

                MainMenuController.instance.AddCoinsOverTime();

                _Coins_From_Match = 0;

                // Player team stats are reset only after the match result has been carried back
                // into the menus.
                _Team_Data._Team._Team_Stats.ResetData();
            }
        }
    }

    //Loads the game while also initializing loading scene!
    public void LoadMenuScene()
    {
        mSoundManager.instance.StopSound();

        // Restores normal time in case the match was left while paused; otherwise a zero time
        // scale would stall later gameplay.
        Time.timeScale = 1;

        LoadingHalfwayPoint = LoadIntoMenus = true;

        _Fade_Time_Stamp = Time.time;

        // Alpha is forced to 0 so the fade up starts from fully transparent, whatever the image
        // was left at.
        Color temp = mMatchUI.instance._Transition_Image.color;
        temp.a = 0.0f;
        mMatchUI.instance._Transition_Image.color = temp;

        mMatchUI.instance._Joysticks.SetActive(false);
        mMatchUI.instance._Playing_Container.SetActive(false);

        mMatchUI.instance._Transition_Image.gameObject.SetActive(true);
        mMatchUI.instance._Transition_Image.gameObject.SetActive(true);

        mSoundManager.instance.EndCrowdLoop();
    }

    public void EnableSideCount()
    {
        _Count_Sides = true;
    }

    public void DisableSideScount()
    {
        _Count_Sides = false;
    }

    private void CalculateSideCount()
    {
        // Recomputed from zero every frame. Local players count when x < 0 and visitors when x >
        // 0, so a player at exactly x = 0 counts for neither side.
        _Local_Offside_Count = _Visitor_Offside_Count = 0;

        System.Collections.Generic.List<mPlayer> localPlayers = active_Interface.GetLocalTeam().player_List;
        System.Collections.Generic.List<mPlayer> visitorPlayers = active_Interface.GetVisitorTeam().player_List;

        for (int i = 0; i < localPlayers.Count; i++)
        {
            if (localPlayers[i].GetObject().transform.position.x < 0.0f)
            {
                ++_Local_Offside_Count;
            }
        }

        for (int i = 0; i < visitorPlayers.Count; i++)
        {
            if (visitorPlayers[i].GetObject().transform.position.x > 0.0f)
            {
                ++_Visitor_Offside_Count;
            }
        }
    }

    public int GetLocalTeamOffsides() { return _Local_Offside_Count; }
    public int GetVisitorTeamOffsides() { return _Visitor_Offside_Count; }

    /// <summary>
    /// Each Start method replaces the match interface and records the mode before the fade starts.
    /// The arena fade reads init_Game_Type to decide which UI to show.
    /// </summary>
    public void StartShootingMini()
    {
        active_Interface = new mMiniGameShooting();
        init_Game_Type = GAME_TYPE.SHOOTING_MINI;
        LoadGameScene();
    }

    public void StartDeffenseMini()
    {
        active_Interface = new mMiniGameDefense();
        init_Game_Type = GAME_TYPE.DEFENSE_MINI;
        LoadGameScene();
    }

    public void StartMultiplayerMatch()
    {
        active_Interface = new mMatchMultiplayer();
        init_Game_Type = GAME_TYPE.MULTIPLAYER;
        LoadGameScene();
    }

    public void StartPassingMini()
    {
        active_Interface = new mMiniGamePassing();
        init_Game_Type = GAME_TYPE.PASSING_MINI;
        LoadGameScene();
    }

    public void StartStandardGame()
    {
        active_Interface = new mMatchStandard();
        init_Game_Type = GAME_TYPE.STANDARD;
        LoadGameScene();
    }

    public void StartScrubMatch()
    {
        active_Interface = new mMatchScrub();
        init_Game_Type = GAME_TYPE.SCRUB;
        LoadGameScene();
    }
}
