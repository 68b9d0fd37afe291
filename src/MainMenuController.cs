/*
 * Runs the main menu screen and keeps it in sync with the saved team. OpenUI fills the team name,
 * flag, coins and rank from the shared team data and managers and re-applies the mute state.
 * CloseUI hides the menu and shows the control button. Update animates two things each frame: a
 * camera move between stored start and end poses, and a coin label that counts up to the saved
 * total for 1.5 seconds after AddCoinsOverTime. RefreshBlock gates season and online play on
 * whether the game is bought. The cheat methods edit rating, coins and season or tournament
 * progress directly through mDataManager.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainMenuController : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake; FreshLaunchController reaches the shop button, background, control button
    /// and sync widget through it.
    /// </summary>
    public static MainMenuController instance;

    public GameObject _Main_Menu_Obj;
    public GameObject _Background;
    public Image _Flag;
    public Text _Team_Name;
    public Text _Coins;
    public Text _Rank;
    public Text _Menu_Label;
    public Button _Control_Button;

    public Text _Test_Info;

    public mUISyncManager _Sync_Info;

    // Camera moving code
    bool isCameraMoving;
    Vector3 _Camera_Start_Pos;
    Vector3 _Camera_End_Pos;

    Vector3 _Camera_Start_Eular;
    Vector3 _Camera_End_Eular;

    /// <summary>
    /// Update divides elapsed time by this duration, so a camera move needs a positive value.
    /// </summary>
    float _Camera_Duration;
    float _Camera_Time_Stamp;

    public Text _Coin_Field;
    public GameObject _Top_Bar_Obj;

    public RenderTexture _Render_Texture;

    public Button _Season_Button;
    public Button _Online_Button;

    public GameObject _Season_Block;
    public GameObject _Online_Block;

    public GameObject _DEBUG_OBJECT;
    public Text DEBUG_TEXT_1;
    public Text DEBUG_TEXT_2;
    public Text DEBUG_TEXT_3;

    public GameObject _Player_1;
    public GameObject _Player_2;

    public void ClickSound ()
    {
        // IS_MUTED is 0 by default (sound on) and 1 when muted. Each click flips it, stops the
        // sound or restarts the menu theme, and swaps the icon to match.
        if (PlayerPrefs.GetInt("IS_MUTED", 0) == 0)
        {
            PlayerPrefs.SetInt("IS_MUTED", 1);

            mSoundManager.instance.StopSound();

            _Sound_Image.sprite = _Muted;
        }
        else
        {
            PlayerPrefs.SetInt("IS_MUTED", 0);

            mSoundManager.instance.StartMenuTheme();

            _Sound_Image.sprite = _Unmuted;
        }

    }

    /// <summary>
    /// Updates only the coin label and the blockers; the name, flag and rank are filled in by
    /// OpenUI.
    /// </summary>
    public void RefreshMenu ()
    {
        _Coins.text = mDataManager.instance.GetCoins().ToString();

        // Blockers
        RefreshBlock();
    }

    public void RefreshBlock ()
    {
        // When the game is not bought, the season button is made non-interactable and both
        // blockers are shown. The online button's own state is not changed here.
        if (mDataManager.instance.IsGameBought())
        {
            _Season_Button.interactable = true;

            _Season_Block.SetActive(false);
            _Online_Block.SetActive(false);
        }
        else
        {
            _Season_Button.interactable = false;

            _Season_Block.SetActive(true);
            _Online_Block.SetActive(true);
        }

        _Shop_Button.SetActive(true);
    }

    /// <summary>
    /// Tick-up state read by Update: the value it counts from and the time it started.
    /// </summary>
    bool isCoinsTickingUp;
    float _Coin_Start;
    float _Coin_Start_Time;
    public void AddCoinsOverTime ()
    {
        isCoinsTickingUp = true;

        int _Current;
        // The start value is parsed back from the coin label, and non-numeric text makes TryParse
        // yield 0, so counting starts from zero.
        int.TryParse(_Coins.text, out _Current);
        _Coin_Start = _Current;

        _Coin_Start_Time = Time.time;
    }

	// Use this for initialization
	void Awake ()
    {
        instance = this;

        // The background starts visible, while the debug panel and sync popup start closed.
        _Background.SetActive(true);
        _DEBUG_OBJECT.SetActive(false);

        _Sync_Info.Close();
	}

    void Start ()
    {
        // From the first frame, the main camera renders into this render texture instead of
        // straight to the screen.
        Camera.main.targetTexture = _Render_Texture;
    }
	
    public void OpenUI ()
    {
        _Sync_Info.Close();

        _Main_Menu_Obj.SetActive(true);

        instance._Top_Bar_Obj.SetActive(true);

        instance._Sync_Info._Load_Game_Obj.SetActive(true);

        instance._Menu_Label.text = "Main Menu";

        // The sync widget reads "Save" in the menu, whereas StartNewTeam sets "Load" during team
        // creation.
        _Sync_Info.SetMenuText("Save");

        _Flag.sprite = mDataManager.instance.GetIconSprite(GameController.instance._Team_Data._Team_Flag_ID);

        _Team_Name.text = GameController.instance._Team_Data._Display_Name;
        _Coins.text = mDataManager.instance.GetCoins().ToString();

        // Shows the team's _Position, while the rating cheats overwrite this same label with the
        // raw rating.
        _Rank.text = "Rank #" + GameController.instance._Team_Data._Position.ToString();
        _Control_Button.gameObject.SetActive(false);

        RefreshMenu();

        _Background.SetActive(true);

        // Mute is re-applied on every open. When sound is on, only the icon is set and the theme
        // is not restarted here.
        if (PlayerPrefs.GetInt("IS_MUTED", 0) == 1)
        {
            mSoundManager.instance.StopSound();

            _Sound_Image.sprite = _Muted;
        }
        else
        {
            _Sound_Image.sprite = _Unmuted;
        }

        _Sync_Info.Button_Icon.gameObject.SetActive(true);
    }

    public void CloseUI ()
    {
        _Main_Menu_Obj.SetActive(false);
        _Control_Button.gameObject.SetActive(true);
        _Sync_Info.Button_Icon.gameObject.SetActive(false);

        instance._Sync_Info._Load_Game_Obj.SetActive(false);
    }

    void Update ()
    {
        if (isCameraMoving)
        {
            // Progress runs from 0 to 1 as elapsed time over duration; for example, 0.5 s into a 2
            // s move gives 0.25, a quarter of the way for both position and Euler angles. At 1 or
            // more, the exact end pose is written and the move stops.
            float _Spent_Time = (Time.time - _Camera_Time_Stamp) / _Camera_Duration;

            if (_Spent_Time >= 1.0f)
            {
                Camera.main.transform.position = _Camera_End_Pos;
                Camera.main.transform.eulerAngles = _Camera_End_Eular;

                isCameraMoving = false;
            }
            else
            {
                Camera.main.gameObject.transform.position = Vector3.Lerp(_Camera_Start_Pos, _Camera_End_Pos, _Spent_Time);
                Camera.main.gameObject.transform.eulerAngles = Vector3.Lerp(_Camera_Start_Eular, _Camera_End_Eular, _Spent_Time);
            }
        }

        if (isCoinsTickingUp)
        {
            // Fixed 1.5 s count. Starting at 100 with 250 saved, at 0.75 s the label shows
            // (int)Lerp(100, 250, 0.5) = 175. The target is re-read from mDataManager every frame,
            // and progress is clamped to 1 on the last frame so the label lands on the saved
            // total.
            float _Spent_Time = (Time.time - _Coin_Start_Time) / 1.5f;

            if  (_Spent_Time >= 1.0f)
            {
                _Spent_Time = 1.0f;

                isCoinsTickingUp = false;
            }

            _Coins.text = ((int)Mathf.Lerp(_Coin_Start,mDataManager.instance.GetCoins(), _Spent_Time)).ToString();
        }
    }

    public void ClickPractice ()
    {
        GameController.instance.StartShootingMini();
    }

    public void ClickPracticeDefense ()
    {
        GameController.instance.StartDeffenseMini();
    }

    /// <summary>
    /// On both menu players, sets animator layers 2 and 3 to weight 0 and layers 4 and 5 to weight
    /// 1. The first player is given a LeftRightHandedNormalised of 1 with its stick on the left
    /// hand, the second 0 with its stick on the right, both using TransformControl's no-cradle
    /// poses. The second player's stick moves only while that object is active, though its animator
    /// is set either way.
    /// </summary>
    public void SetAnimationData()
    {
        Animator _Animator1 = _Player_1.GetComponent<Animator>();
        Animator _Animator2 = _Player_2.GetComponent<Animator>();

        mPlayerControl _Player1_Control = _Player_1.GetComponent<mPlayerControl>();
        mPlayerControl _Player2_Control = _Player_2.GetComponent<mPlayerControl>();

        _Animator1.SetLayerWeight(2, 0);
        _Animator1.SetLayerWeight(3, 0);

        _Animator1.SetLayerWeight(4, 1);
        _Animator1.SetLayerWeight(5, 1);

        _Animator1.SetFloat("LeftRightHandedNormalised", 1.0f);




        _Animator2.SetLayerWeight(2, 0);
        _Animator2.SetLayerWeight(3, 0);

        _Animator2.SetLayerWeight(4, 1);
        _Animator2.SetLayerWeight(5, 1);

        _Animator2.SetFloat("LeftRightHandedNormalised", 0.0f);

        _Player1_Control.GetStick().gameObject.transform.parent = _Player_1.GetComponent<StickControl>().LeftHand.transform;
        _Player1_Control.GetStick().gameObject.transform.localPosition = TransformControl.instance.StickTransformNoCradleLeft.transform.localPosition;
        _Player1_Control.GetStick().gameObject.transform.localRotation = TransformControl.instance.StickTransformNoCradleLeft.transform.localRotation;

        if (_Player_2.activeSelf)
        {
            _Player2_Control.GetStick().gameObject.transform.parent = _Player_2.GetComponent<StickControl>().RightHand.transform;
            _Player2_Control.GetStick().gameObject.transform.localPosition = TransformControl.instance.StickTransformNoCradleRight.transform.localPosition;
            _Player2_Control.GetStick().gameObject.transform.localRotation = TransformControl.instance.StickTransformNoCradleRight.transform.localRotation;
        }
    }

    public void ClickCheatStartTournement ()
    {
        mDataManager.instance.SetTournementActive(true);
    }

    public void CheatIncreaseRating ()
    {
        // Rating moves in steps of 25 and the team rank is recomputed, then the rank label shows
        // the rating number itself.
        GameController.instance._Team_Data._Rating += 25;

        mDataManager.instance.UpdatePlayerTeamRank();

        _Rank.text = GameController.instance._Team_Data._Rating.ToString();
    }

    public void RefreshCoins ()
    {
        _Coin_Field.text = mDataManager.instance.GetCoins().ToString();
    }

    public void CheatDecreaseRating ()
    {
        GameController.instance._Team_Data._Rating -= 25;

        mDataManager.instance.UpdatePlayerTeamRank();

        _Rank.text = GameController.instance._Team_Data._Rating.ToString();

    }

    public void CheatIncreaseTournementIndex()
    {
        // In a tournament, the game number advances from 1 to 5: reaching 2, 3 or 4 builds that
        // round and reaching 5 calls MakeWinner, while a call at 5 wraps to 1 and ends the
        // tournament.
        if (mDataManager.instance.isTournementActive())
        {
            // Tournement, increase the index
            int _Index = mDataManager.instance.GetTournementGameNumber();

            if (_Index == 5)
            {
                _Index = 1;
                mDataManager.instance.EndTournement();
            }
            else
            {
                _Index++;

                if (_Index == 2)
                {
                    mUILeagueManager.instance.MakeRoundTwo();
                }
                if (_Index == 3)
                {
                    mUILeagueManager.instance.MakeRoundThree();
                }
                if (_Index == 4)
                {
                    mUILeagueManager.instance.MakeRoundFour();
                }

                if (_Index == 5)
                {
                    mUILeagueManager.instance.MakeWinner();
                }
            }

            mDataManager.instance.SetTournementGameNumber(_Index);
        }
        else
        {
            // Not a tournement, increase the game
            int _Current_Game = mDataManager.instance.GetCurrentSeasonGame();
            int _Season = mDataManager.instance.GetCurrentSeason();

            // The season's played count is raised only while it stays at 12 or below, but the
            // current game number always advances.
            if (mDataManager.instance.GetTotalGamesPlayedInASeason(_Season)+1 <= 12)
            {
                mDataManager.instance.SetTotalGamesPlayedInASeason(_Season, mDataManager.instance.GetTotalGamesPlayedInASeason(_Season) + 1);
            }

            mDataManager.instance.SetCurrentSeasonGame(_Current_Game + 1);

            print(_Current_Game + 1);

            // Once the game number passes 12 (for example, 12 becomes 13), the season ends and a
            // tournament starts.
            if (_Current_Game +1 > 12)
            {
                mDataManager.instance.EndCurrentSeason();

                mDataManager.instance.SetTournementActive(true);
            }
        }
    }

    public void CheatIncreaseCoins ()
    {
        // Only _Coin_Field is refreshed here; the menu's _Coins label keeps its old text until
        // RefreshMenu or OpenUI runs.
        mDataManager.instance.SetCoins(mDataManager.instance.GetCoins() + 50);
        RefreshCoins();
    }

    public void CheatDecreaseCoins()
    {
        mDataManager.instance.SetCoins(mDataManager.instance.GetCoins() - 50);
        RefreshCoins();
    }

    public void ClickRestorePurchases ()
    {
        IAPManager.instance.RestorePurchases();
    }

    public void ClickDiscord ()
    {
        // These three handlers each open an external page in the default browser through
        // Application.OpenURL.
        Application.OpenURL("https://community.example/invite/lacrosse");
    }
    public void ClickXbox()
    {
        Application.OpenURL("http://store.example/lacrosse-xbox");
    }

    public void ClickPS4()
    {
        Application.OpenURL("http://store.example/lacrosse-ps4");
    }

    public Sprite _Unmuted;
    public Sprite _Muted;
    public Image _Sound_Image;

    public void ClickPlayerSyncMenu ()
    {
        // Sign in -> PGS
        if (!mPGSManager.instance.isSignedIn())
        {
            mPGSManager.instance.SignIn();
        }

        // While either creation panel is showing, the sync widget opens its load menu; otherwise
        // it opens its save menu.
        if (FreshLaunchController.instance._Team_Info_Obj.activeSelf || FreshLaunchController.instance._Draft_Obj.activeSelf)
        {
            _Sync_Info.OpenLoadMenu();
        }
        else
        {
            _Sync_Info.OpenSaveMenu();
        }
    }

    public Camera UI_Camera;
    public GameObject _Shop_Button;

    public void ClickDebugPrompt ()
    {
        // Only hides the debug panel; it stays hidden until something else activates it.
        _DEBUG_OBJECT.SetActive(false);
    }
}
