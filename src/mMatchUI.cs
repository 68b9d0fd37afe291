/*
 * Drives the in-match HUD and the end-of-quarter menus from a single instance reached through the
 * static instance field. Each frame, Update ticks the quarter clock and the optional shot clock.
 * It also keeps shadows, name plates, the movement bar and the stamina ring over the players, and
 * advances the coin pop-up animation. When the quarter clock runs out, OpenScoresMenu turns
 * cumulative team stats into per-quarter rows indexed by QUARTER. AdvanceFromStats then starts the
 * next quarter or, at the last quarter, opens the coin summary. ClearStatsDialogue must run before
 * OpenScoresMenu, because it sizes every stat list to five entries.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class mMatchUI : MonoBehaviour {

	/// <summary>
	/// Assigned in Awake, so the last instance to wake is the one every static caller reaches.
	/// </summary>
	public static mMatchUI instance;

	[Header("General UI")]
	public GameObject _Playing_Container;
	public GameObject _Joysticks;

	public Image _Transition_Image;

	public Text _Timer;
	public Text _Quarter;
	public Text _Shot_Clock;
	public Text _Local_Score_Field;
	public Text _Visitor_Score_Field;
	public Text _Post_Game_Winner_Field;

	public Text _Local_State;
	public Text _Visitor_State;

	public Text _Local_Team_Name;
	public Text _Visitor_Team_Name;
	public Image _Team_1_Icon;
	public Image _Team_2_Icon;

	/// <summary>
	/// Remaining quarter time. Update subtracts ten times the frame time from it, and
	/// GetFormatedMatchTime shows it as m:ss.
	/// </summary>
	float MATCH_TIME;
	/// <summary>
	/// Remaining shot-clock time. It only counts down while UseShotClock and isShotTimerActive are
	/// both set and the match is in Playing.
	/// </summary>
	float SHOT_TIMER;
	
	/// <summary>
	/// Zero until the first AdvanceQuarter. OpenScoresMenu uses it to pick the stat slot, where
	/// slot 0 holds running totals and slots 1 to 4 hold single quarters.
	/// </summary>
	public int QUARTER = 0;

	bool isShotTimerActive = false;

	public Button _Button_A;
	public Button _Button_B;
	public Button _Formation_Button;
	/// <summary>
	/// Position in _Formation_Images. Index i selects the formation ID "Offense_" followed by i +
	/// 1.
	/// </summary>
	int _Formation_Index = 0;
	/// <summary>
	/// Its count sets how many offensive formations the button cycles through.
	/// </summary>
	public List<Sprite> _Formation_Images = new List<Sprite>();

	/// <summary>
	/// Master switch for the shot clock. When false, Update never counts it down, enables it or
	/// applies its penalty.
	/// </summary>
	public bool UseShotClock = false;

	public Text A_Button;
	public Text B_Button;

	/// <summary>
	/// Tracks which label set the A and B buttons show. UpdateButtonIcons changes the labels only
	/// when the ball owner's team disagrees with this flag.
	/// </summary>
	bool isOffense;

	public Text _Ping;

	public GameObject _BTN_GROUP_Standard;
	public GameObject _BTN_GROUND_Scrub_Locked;
	public GameObject _BTN_GROUND_Scrub_Unlocked;

	[Header("Player Info")]
	public GameObject _Player_Info_Obj;
	public Text _Coins;
	public mUIPlayerManagementBulb _Middie_1_Info;
	public mUIPlayerManagementBulb _Middie_2_Info;
	public mUIPlayerManagementBulb _Middie_3_Info;
	public mUIPlayerManagementBulb _Attacker_1_Info;
	public mUIPlayerManagementBulb _Attacker_2_Info;
	public mUIPlayerManagementBulb _Attacker_3_Info;
	public mUIPlayerManagementBulb _Defender_1_Info;
	public mUIPlayerManagementBulb _Defender_2_Info;
	public mUIPlayerManagementBulb _Defender_3_Info;
	public mUIPlayerManagementBulb _Goalie_Info;
	public Transform _Player_Info_View;
	public RectTransform _Coin_Text;
	public RectTransform _Coin_Start;
	public RectTransform _Coin_End;
	/// <summary>
	/// Time.time when the current coin-animation phase began.
	/// </summary>
	float _TIMER;
	/// <summary>
	/// The three flags mark the coin pop-up phases: a 0.25 s hold at the start point, a 0.5 s
	/// slide, then a 0.25 s hold at the end point. AddCoins and UpdateCoinAnimation keep at most
	/// one of them true.
	/// </summary>
	bool coin_PreAnimation;
	bool coin_PostAnimation;
	bool coin_Animating;

	public GameObject _Movement_Bar;
	public Image _Movement_Sprite;
	public Sprite _Speed_1;
	public Sprite _Speed_2;
	public Sprite _Speed_3;

	public GameObject _Name_Object_Player;
	public GameObject _Name_Object_Opponent;
	public GameObject _Last_Player_Obj;
	public GameObject _Last_Opponent_Obj;
	public Text _Floating_Name_Player;
	public Text _Floating_Name_Opponent;
	/// <summary>
	/// Time the player's name plate was last refreshed. The plate hides once more than 2 seconds
	/// pass without a refresh.
	/// </summary>
	float _Time_Name_Player;
	/// <summary>
	/// Time the opponent plate was shown for its current ball carrier. It hides more than 2 seconds
	/// after that moment.
	/// </summary>
	float _Time_Name_Opponent;

	public GameObject _Shadow_Container;
	public GameObject _Shadow_Prefab;

	public GameObject _Stamina_Object;
	public Image _Stamina_L;
	public Image _Stamina_R;

	/// <summary>
	/// Set by OpenPlayerInfoUI and cleared by ClosePlayerInfoUI. While true, Update hides the
	/// movement bar, the stamina ring and both name plates.
	/// </summary>
	bool hideBars = false;

	public Image _Post_Game_Menu_Rating_Change_Arrow;
	public Text _Post_Game_Menu_Rating_Change_Text;

	/// <summary>
	/// When false, OpenCoinsMenu awards nothing for the result and shows "---" as the outcome.
	/// </summary>
	public bool recievesCoinsForCompletion;

	public Image _Sound_Image;
	public Sprite _Muted;
	public Sprite _Unmuted;

	[Header("Stats Bar")]

	public GameObject _Obj_Stats;
	public GameObject _Obj_Inner_Stats;
	public GameObject _Obj_Inner_Coins;

	public Image _Ready_1;
	public Image _Ready_2;
	
	public GameObject _OBJ_Pause;
	
	
	public GameObject obj_Filler;
	public GameObject prefab_STATS;
	
	/// <summary>
	/// Labels for quarters 1 to 4, used by both AdvanceQuarter and OpenScoresMenu. Other quarter
	/// numbers do not use them.
	/// </summary>
	public string FIRST_QUARTER_TEXT = "1ST";
	public string SECOND_QUARTER_TEXT = "2ND";
	public string THIRD_QUARTER_TEXT = "3RD";
	public string FOURTH_QUARTER_TEXT = "4TH";
	
	public Image _Q_Local_Icon;
	public Image _Q_Visitor_Icon;
	public Text _Q_Local_Score;
	public Text _Q_Visitor_Score;
	
	List<mPlayerStatBlub> _Stats_Elements = new List<mPlayerStatBlub>();
	
	/// <summary>
	/// After ClearStatsDialogue each of these twelve lists holds five ints. Index 0 is the team's
	/// cumulative stat as of the last OpenScoresMenu, and indices 1 to 4 are the deltas for each
	/// quarter.
	/// </summary>
	List<int> _Local_Score = new List<int>();
	List<int> _Visitor_Score = new List<int>();
	List<int> _Local_Shots = new List<int>();
	List<int> _Visitor_Shots = new List<int>();
	List<int> _Local_Groundballs = new List<int>();
	List<int> _Visitor_Groundballs = new List<int>();
	List<int> _Local_Turnovers = new List<int>();
	List<int> _Visitor_Turnovers = new List<int>();
	List<int> _Local_FaceOffs = new List<int>();
	List<int> _Visitor_FaceOffs = new List<int>();
	List<int> _Local_Passes = new List<int>();
	List<int> _Visitor_Passes = new List<int>();

	/// <summary>
	/// Each of these text lists needs at least five entries, because ClearStatsDialogue writes to
	/// indices 0 to 4. Index 0 is the totals column.
	/// </summary>
	public List<Text> _Q_Local_Goals;
	public List<Text> _Q_Visitor_Goals;
	public List<Text> _Q_Local_Shots;
	public List<Text> _Q_Visitor_Shots;
	public List<Text> _Q_Local_Groundballs;
	public List<Text> _Q_Visitor_Groundballs;
	public List<Text> _Q_Local_Turnovers;
	public List<Text> _Q_Visitor_Turnovers;
	public List<Text> _Q_Local_FaceOffs;
	public List<Text> _Q_Visitor_FaceOffs;
	public List<Text> _Q_Local_Passes;
	public List<Text> _Q_Visitor_Passes;
	
	public Text _Q_Quarter;

	/// <summary>
	/// When false, the quarter clock neither counts down nor redraws its text, though ResetClock
	/// still refills MATCH_TIME.
	/// </summary>
	public bool isMatchTimeActive = true;

	/// <summary>
	/// Once QUARTER reaches this value, OpenScoresMenu calls EndMatch and AdvanceFromStats goes to
	/// the coin summary instead of a new quarter.
	/// </summary>
	public int _MAX_QUARTERS = 4;
	
	
	public Text _Match_State_Text;
	
	public mPlayerControl _Pass_Target;
	
	public Text text_Outcome;
	public Text coins_Outcome;
	public Text coins_Goals;
	public Text coins_Perfect_Shot;
	public Text coins_FaceoffWin;
	public Text coins_PerfectFaceoff;
	public Text coins_Perfect_Poke;
	public Text coins_Total;
	
	public Text _AI_State_1_Text;
	public Text _AI_State_2_Text;

	[Header("Connection")]
	public GameObject _Connection_Interupted;
	public GameObject _Pre_Game_Ready_Panel;
	public Image _Pre_Game_T1_Ready;
	public Image _Pre_Game_T2_Ready;
	public Text _Multiplayer_Ready_Text;
	public Text _Pre_Game_T1_Abb;
	public Text _Pre_Game_T2_Abb;
	public Text _Network_Display_Time;

	/// <summary>
	/// Coins earned in this match so far. AddCoins and OpenCoinsMenu add to it, and it is copied to
	/// GameController._Coins_From_Match before leaving the match.
	/// </summary>
	int _Coins_This_Match = 0;

	enum MATCH_END_MENU_STATE {
		NOT_AT_MENUS,
		DISPLAY_SCORES,
		DISPLAY_STATS,
	}
	/// <summary>
	/// Set to DISPLAY_SCORES when the quarter clock expires and back to NOT_AT_MENUS by
	/// AdvanceFromStats.
	/// </summary>
	MATCH_END_MENU_STATE _End_State  = MATCH_END_MENU_STATE.NOT_AT_MENUS;
	
	/// <summary>
	/// Puts the HUD into its pre-match look. ResetClock fills MATCH_TIME with a full quarter and
	/// draws it, the shot clock is hidden, both scores read 0, every overlay panel is closed, and
	/// the buttons start labelled PASS and SHOOT.
	/// </summary>
	void Awake () {
		_Connection_Interupted.SetActive(false);
		instance = this;
		
		ResetClock();
		DisableShotClock();
		
		_Local_Score_Field.text = "0";
		_Visitor_Score_Field.text = "0";
		
		_Player_Info_Obj.SetActive(false);
		
		_OBJ_Pause.SetActive(false);
		_Obj_Stats.SetActive(false);
		_Obj_Inner_Coins.SetActive(false);
		_Obj_Inner_Stats.SetActive(false);

		coin_PreAnimation = false;
		coin_PostAnimation = false;
		coin_Animating = false;

		A_Button.text = "PASS";
		B_Button.text = "SHOOT";

		_Ping.gameObject.SetActive(false);

		_Pre_Game_Ready_Panel.SetActive(false);
		_Multiplayer_Ready_Text.text = "READY";

		_Pre_Game_T1_Abb.text = string.Empty;
		_Pre_Game_T2_Abb.text = string.Empty;

		_Post_Game_Menu_Rating_Change_Arrow.gameObject.SetActive(false);
		_Post_Game_Menu_Rating_Change_Text.gameObject.SetActive(false);
	}
	/// <summary>
	/// Toggles the IS_MUTED preference between 0 and 1. A missing key counts as 0, so the first
	/// click on a fresh install mutes. Unmuting restarts the crowd loop rather than any sound that
	/// was playing before.
	/// </summary>
	public void ClickSound(){
		if (PlayerPrefs.GetInt ("IS_MUTED", 0) == 0) {
			PlayerPrefs.SetInt ("IS_MUTED", 1);
			mSoundManager.instance.StopSound ();
			_Sound_Image.sprite = _Muted;
		} else {
			PlayerPrefs.SetInt ("IS_MUTED", 0);
			mSoundManager.instance.StartCrowdLoop();
			_Sound_Image.sprite = _Unmuted;
		}
	}

	/// <summary>
	/// Cycles to the next offensive formation, wrapping to the first. For example, with three
	/// images, index 2 becomes 3, wraps to 0 and selects "Offense_1". The formation is built for
	/// the local team and handed to that team's AI, and the button sprite is changed to match.
	/// </summary>
	public void PressFormationButton(){
		_Formation_Index ++;
		if (_Formation_Index >= _Formation_Images.Count) {
			_Formation_Index = 0;
		}

		string f_ID = "Offense_"+ (_Formation_Index + 1).ToString ();

		mFormation _Form = new mFormation (mFormationManager.instance.GetFormation (f_ID), GameController.instance.active_Interface.GetLocalTeam ());
		GameController.instance.active_Interface.GetLocalTeam ().GetAI ().SetOffensiveFormation (_Form);

		_Formation_Button.image.sprite = _Formation_Images [_Formation_Index];
	}
	
	// Use this for initialization
	void Start () {
		_Coins.text = "0";
		ClearStatsDialogue ();
		if (GameController.instance._Team_Data != null
			&& GameController.instance._Team_Data._Team_Flag_ID != string.Empty) {
			_Team_1_Icon.sprite = mIconManager.instance.GetIcon (GameController.instance._Team_Data._Team_Flag_ID);
		} else {
			_Team_1_Icon.sprite = mIconManager.instance.GetIcon ("LEOPARD_1");
		}
		
		if (GameController.instance.enemy_Team_Data != null) {
			if (GameController.instance.enemy_Team_Data._Team_Flag_ID != string.Empty) {
				_Team_2_Icon.sprite = mIconManager.instance.GetIcon (GameController.instance.enemy_Team_Data._Team_Flag_ID);
			} else {
				_Team_2_Icon.sprite = mIconManager.instance.GetIcon ("GRIFFON_1");
			}
		} else {
			_Team_2_Icon.sprite = mIconManager.instance.GetIcon ("GRIFFON_1");
		}

		// For player ID 1, both floating name plates are mirrored by negating their x scale. This
		// runs once, because Start is called once per component.
		if (GameController.instance.GetPlayerID () == 1) {
			_Name_Object_Player.transform.localScale = new Vector3(_Name_Object_Player.transform.localScale.x * -1, _Name_Object_Player.transform.localScale.y, _Name_Object_Player.transform.localScale.z);
			_Name_Object_Opponent.transform.localScale = new Vector3(_Name_Object_Opponent.transform.localScale.x * -1, _Name_Object_Opponent.transform.localScale.y, _Name_Object_Opponent.transform.localScale.z);
		}
	}
	
	/// <summary>
	/// Overwrites the remaining quarter time without redrawing the timer. The text catches up on
	/// the next frame in which the clock ticks.
	/// </summary>
	public void MakeMatchTime(float _T) {
		MATCH_TIME = _T;
	}
	
	public void UpdateLocalState (string _State) {
		_Local_State.text =_State;
	}
	
	public void UpdateVisitorState (string _State) {
		_Visitor_State.text =_State;
	}
	
	public void UpdateScore () {
		_Local_Score_Field.text = MatchController.instance.GetLocalScore().ToString();
		_Visitor_Score_Field.text = MatchController.instance.GetVisitorScore().ToString();
	}
	
	/// <summary>
	/// Refills the shot clock without activating or showing it; EnableShotClock does both.
	/// </summary>
	public void ResetShotClock () {
		SHOT_TIMER = mConstants.SHOT_TIME;
	}
	/// <summary>
	/// If a previous pop-up is still running, it is cut short: its flags are cleared and the
	/// counter jumps to the total before this award. The new label then starts its hold at
	/// _Coin_Start. Example: with 10 coins, AddCoins("GOAL", 5) shows "+5 GOAL", and the counter
	/// stays at 10 until the post phase ends, then reads 15.
	/// </summary>
	public void AddCoins (string coin_text, int val) {
		// finish coins animation before starting a new one
		if (coin_PreAnimation || coin_Animating || coin_PostAnimation) {
			_Coins.text = _Coins_This_Match.ToString();
			coin_PostAnimation = 
				coin_Animating = 
					coin_PreAnimation = false;
		}
		// All three rect transforms must carry a Text component. They all get the same label, so
		// the start and end markers read the same as the moving text.
		_Coin_Text.gameObject.GetComponent<Text>().text = "+"+val.ToString()+" "+coin_text;
		_Coin_Start.gameObject.GetComponent<Text>().text = "+"+val.ToString()+" "+coin_text;
		_Coin_End.gameObject.GetComponent<Text>().text = "+"+val.ToString()+" "+coin_text;
		_TIMER = Time.time;
		coin_PreAnimation = true;
		
		
		_Coin_Text.gameObject.SetActive(true);
		_Coin_Text.transform.position = _Coin_Start.transform.position;
		// The total is updated immediately, but _Coins only shows it when UpdateCoinAnimation
		// finishes the post phase.
		_Coins_This_Match += val;
	}
	
	/// <summary>
	/// Disconnects from Photon only when connected. It copies the match coins to GameController
	/// before the menu scene loads, and restores normal time scale so a pause does not carry over
	/// into the menus.
	/// </summary>
	public void ClickQuitGame () {
		if (PhotonNetwork.connected) {
			mConnectionManager.instance.Disconnect ();
		}
		GameController.instance._Coins_From_Match = _Coins_This_Match;
		_OBJ_Pause.SetActive(false);
		_Obj_Stats.SetActive(false);
		_Obj_Inner_Stats.SetActive(false);
		GameController.instance.LoadMenuScene ();
		Time.timeScale = 1.0f;
	}
	
	public void EnableShotClock () {
		SHOT_TIMER = mConstants.SHOT_TIME;
		isShotTimerActive = true;
		_Shot_Clock.gameObject.SetActive (true);
	}
	
	public void DisableShotClock () {
		isShotTimerActive = false;
		_Shot_Clock.gameObject.SetActive (false);
	}
	
	/// <summary>
	/// In an online game only the Photon master client applies the shot-clock penalty, and other
	/// clients return. In offline games it always applies.
	/// </summary>
	void IncurPenalty (){
		if (GameController.instance.active_Interface.isOnlineGame() && !PhotonNetwork.isMasterClient) {
			return;
		}
		MatchStateManager.instance.SetOutOfBoundsFromPenalty ();
	}
	
	/// <summary>
	/// Refills the quarter clock to mConstants.QUARTER_TIME. The text is redrawn only when
	/// isMatchTimeActive is set.
	/// </summary>
	public void ResetClock () {
		
		MATCH_TIME = mConstants.QUARTER_TIME;
		
		if (isMatchTimeActive) {
			_Timer.text = GetFormatedMatchTime ();
		}
	}
	
	/// <summary>
	/// Increments QUARTER first, then labels it. Past quarter 4 it shows "END" and returns without
	/// refilling the clock. The labels stop at 4 whatever _MAX_QUARTERS is.
	/// </summary>
	public void AdvanceQuarter () {
		QUARTER ++;
		switch (QUARTER) {
		case 1:
			_Quarter.text = FIRST_QUARTER_TEXT;
			break;
		case 2:
			_Quarter.text = SECOND_QUARTER_TEXT;
			break;
		case 3:
			_Quarter.text = THIRD_QUARTER_TEXT;
			break;
		case 4:
			_Quarter.text = FOURTH_QUARTER_TEXT;
			break;
		default:
			_Quarter.text = "END";
			return;
		}
		ResetClock ();
	}
	
	public void InitializeUICanvas () {
	}
	
	/// <summary>
	/// Creates a shadow for one player and stores it on that player's _Shadow_Object. It is
	/// parented under the shadow container before scale and rotation are reset, so those values are
	/// local to the container. Update then moves it each frame.
	/// </summary>
	public void AddShadow (mPlayerControl _Player_Control) {
		GameObject _Shadow_Obj = (GameObject)Instantiate (_Shadow_Prefab);
		_Player_Control._Shadow_Object = _Shadow_Obj;
		_Shadow_Obj.transform.SetParent (_Shadow_Container.transform);
		_Shadow_Obj.transform.position = _Player_Control.transform.position;
		_Shadow_Obj.transform.localScale = Vector3.one;
		_Shadow_Obj.transform.localEulerAngles = Vector3.zero;
	}
	
	/// <summary>
	/// Destroys the shadow object. Unity's equality treats a destroyed object as null, so the null
	/// checks in Update and SetShadowsActive skip that player afterwards.
	/// </summary>
	public void RemoveShadow (mPlayerControl _Player_Control) {
		Destroy (_Player_Control._Shadow_Object);
	}
	
	public void EnableShadows () {
		SetShadowsActive(true);
	}
	
	public void DisableShadows () {
		SetShadowsActive(false);
	}
	
	/// <summary>
	/// Shows or hides every existing shadow on both teams. Players with no shadow object are
	/// skipped.
	/// </summary>
	void SetShadowsActive (bool b) {
		for (int i = 0; i < GameController.instance.active_Interface.GetLocalTeam ().player_List.Count; ++i) {
			if (GameController.instance.active_Interface.GetLocalTeam ().player_List [i].GetObject()._Shadow_Object == null) {
				continue;
			}
			GameController.instance.active_Interface.GetLocalTeam ().player_List [i].GetObject()._Shadow_Object.SetActive(b);
		}
		for (int i = 0; i < GameController.instance.active_Interface.GetVisitorTeam ().player_List.Count; ++i) {
			if (GameController.instance.active_Interface.GetVisitorTeam ().player_List [i].GetObject()._Shadow_Object == null) {
				continue;
			}
			GameController.instance.active_Interface.GetVisitorTeam ().player_List [i].GetObject()._Shadow_Object.SetActive(b);
		}
	}
	
	// Update is called once per frame
	void Update () {
		// Once the player has left the room, the fade to the menus runs with no room to read.
		if (GameController.instance.active_Interface.isOnlineGame () && PhotonNetwork.room != null) {
			// The ready lights follow the room's custom properties: 1 turns a light green, and any
			// other value turns it red. At_Menus drives the lights on the stats screen, and Start
			// drives the pre-game panel. Each property must be present in the room, because a
			// missing entry cannot be cast to int and throws.
			if (MatchStateManager.instance.GetState () == MatchStateManager.Match_State.At_Menus) {
				if ((int)	PhotonNetwork.room.CustomProperties [mConnectionManager.MASTER_READY] == 1) {
					_Ready_1.color = Color.green;
				} else {
					_Ready_1.color = Color.red;
				}
				if ((int)PhotonNetwork.room.CustomProperties [mConnectionManager.CLIENT_READY] == 1) {
					_Ready_2.color = Color.green;
				} else {
					_Ready_2.color = Color.red;
				}
			} else if (MatchStateManager.instance.GetState() == MatchStateManager.Match_State.Start) {
				if ((int)PhotonNetwork.room.CustomProperties [mConnectionManager.MASTER_READY] == 1) {
					_Pre_Game_T1_Ready.color = Color.green;
				} else {
					_Pre_Game_T1_Ready.color = Color.red;
				}
				if ((int)PhotonNetwork.room.CustomProperties [mConnectionManager.CLIENT_READY] == 1) {
					_Pre_Game_T2_Ready.color = Color.green;
				} else {
					_Pre_Game_T2_Ready.color = Color.red;
				}
			}
		}

		_Network_Display_Time.text = MatchStateManager.instance.GetMatchTime().ToString();
		
		if (GameController.instance.active_Interface.GetLocalTeam () != null) {
			_AI_State_1_Text.text = GameController.instance.active_Interface.GetLocalTeam ().GetAI ().GetState ().ToString ();
		}
		if (GameController.instance.active_Interface.GetVisitorTeam () != null) {
			_AI_State_2_Text.text = GameController.instance.active_Interface.GetVisitorTeam ().GetAI ().GetState ().ToString ();
		}
		
		// Shadows sit 0.5 units along +x from their player, or 0.75 when the camera's
		// _Player_Offset is -1.
		float _Offset = 0.5f;
		if (MatchCamera.instance._Player_Offset == -1) {
			_Offset = 0.75f;
		}
		
		
		for (int i = 0; i < GameController.instance.active_Interface.GetLocalTeam ().player_List.Count; ++i) {
			if (GameController.instance.active_Interface.GetLocalTeam ().player_List [i].GetObject ()._Shadow_Object == null) {
				continue;
			}
			GameController.instance.active_Interface.GetLocalTeam ().player_List [i].GetObject()._Shadow_Object.transform.position = 
				new Vector3 (GameController.instance.active_Interface.GetLocalTeam ().player_List [i].GetObject ().transform.position.x + _Offset, GameController.instance.active_Interface.GetLocalTeam ().player_List [i].GetObject().transform.position.y, GameController.instance.active_Interface.GetLocalTeam ().player_List [i].GetObject().transform.position.z);
		}
		
		for (int i = 0; i < GameController.instance.active_Interface.GetVisitorTeam ().player_List.Count; ++i) {
			if (GameController.instance.active_Interface.GetVisitorTeam ().player_List [i].GetObject ()._Shadow_Object == null) {
				continue;
			}
			GameController.instance.active_Interface.GetVisitorTeam ().player_List [i].GetObject()._Shadow_Object.transform.position = 
				new Vector3 (GameController.instance.active_Interface.GetVisitorTeam ().player_List [i].GetObject ().transform.position.x + _Offset, GameController.instance.active_Interface.GetVisitorTeam ().player_List [i].GetObject().transform.position.y, GameController.instance.active_Interface.GetVisitorTeam ().player_List [i].GetObject().transform.position.z);
		}

		HandleNamePlates ();

		// The movement bar is drawn only when bars are not hidden and there is an input player.
		if (!hideBars && MatchController.instance.GetInputPlayer() != null) {
			_Movement_Bar.transform.position = MatchController.instance.GetInputPlayer().transform.position;
			float _Angle = 0f;
			// The on-screen joystick is the default input. Any non-zero keyboard or gamepad axis
			// replaces it, clamped to a length of 1.4.
			Vector2 _offS = UltimateJoystick.GetPosition ("L_Joystick");
			float _Hori = Input.GetAxis ("Horizontal");
			float _Vert = Input.GetAxis ("Vertical");
			if (_Hori != 0 || _Vert != 0) {
				_offS = new Vector2 (_Hori, _Vert);
				_offS = Vector2.ClampMagnitude (_offS, 1.4f);
			}
			if (_offS != Vector2.zero) {
				// The input is turned a quarter turn, as (-y, x), and multiplied by the camera's
				// _Player_Offset, which reverses it when that is -1. The signed angle from +x is
				// doubled and applied as the bar's z rotation.
				Vector2 _off = new Vector2 (- _offS.y, _offS.x) * MatchCamera.instance._Player_Offset;
				_Angle = mMathConstants.GetSignedAngle (new Vector3 (_off.x, 0f, _off.y), new Vector3 (1f, 0f, 0f));
				_Angle *= 2;
				_Movement_Bar.transform.localEulerAngles = new Vector3 (0f, 0f, _Angle);
			} else if (MatchController.instance.GetInputPlayer() != null) {
				_Angle = mMathConstants.GetSignedAngle (new Vector3 (MatchController.instance.GetInputPlayer().transform.forward.x, 0f, MatchController.instance.GetInputPlayer().transform.forward.z), new Vector3 (1f, 0f, 0f));
				_Angle *= 2;
				_Movement_Bar.transform.localEulerAngles = new Vector3 (0f, 0f, _Angle);
			}

			// Maps the last movement magnitude to a sprite. At 0.9 or more the level is 3, above
			// 0.5 it is 2, and anything else stays at 1. So 0.6 gives 2 and 0.1 gives 1.
			int _SpeedLevel = 1;
			float _Mag = MatchController.instance.GetInputPlayer().movement_Manager.GetLastMagnitude();
			if (_Mag >= 0.9f) {
				_SpeedLevel = 3;
			} else if (_Mag > 0.5f){
				_SpeedLevel = 2;
			} else if (_Mag > 0.25f) {
				_SpeedLevel = 1;
			}

			_Movement_Bar.gameObject.SetActive (true);
			switch (_SpeedLevel) {
				case 3:
					_Movement_Sprite.sprite = _Speed_3;
					break;
				case 2:
					_Movement_Sprite.sprite = _Speed_2;
					break;
				case 1:
					_Movement_Sprite.sprite = _Speed_1;
					break;
				default:
					break;
			}
		} else {
			_Movement_Bar.gameObject.SetActive (false);
		}

		// The stamina ring follows whoever holds the ball, of either team, rotated like the
		// movement bar. Both halves fill to current stamina divided by max stamina, so 30 of 120
		// fills each to 0.25. It is hidden when no one holds the ball or bars are hidden.
		if (!hideBars) {
			bool disableStam = true;
			if (mBall.instance != null && mBall.instance.owner != null) {
				disableStam = false;
				if (!_Stamina_Object.activeSelf) {
					_Stamina_Object.SetActive(true);
				}
				float _StamAngle = mMathConstants.GetSignedAngle (mBall.instance.owner.transform.forward, new Vector3 (1f, 0f, 0f));
				_StamAngle *= 2;
				_Stamina_Object.transform.position = mBall.instance.owner.transform.position;
				_Stamina_Object.transform.localEulerAngles = new Vector3 (0f, 0f, _StamAngle);	
			}
			if (disableStam && _Stamina_Object.activeSelf) {
				_Stamina_Object.SetActive(false);
			}
			if (!disableStam) {
				float _Factor = mBall.instance.owner.GetPlayer ()._Data._Current_Stamina / mBall.instance.owner.GetPlayer ()._Data._Max_Stamina;
				_Stamina_L.fillAmount = _Factor;
				_Stamina_R.fillAmount = _Factor;
			}
		} else {
			if (_Stamina_Object.activeSelf) {
				_Stamina_Object.SetActive(false);
			}
		}
		
		// Shot-clock rules: the clock counts down only in Playing. At zero it clamps, and once the
		// ball is owned it switches off and applies the penalty. Leaving Playing clears and
		// disables the clock.
		if (UseShotClock) {
			if (isShotTimerActive) {
				if (MatchStateManager.instance.GetState () == MatchStateManager.Match_State.Playing) {
					SHOT_TIMER -= Time.deltaTime;
					if (SHOT_TIMER <= 0) {
						SHOT_TIMER = 0;
						if (mBallStateManager.instance.GetState () == mBallStateManager.Ball_State.Owned) {
							DisableShotClock ();
							IncurPenalty ();
						}
					}
					_Shot_Clock.text = GetFormatedShotTime (SHOT_TIMER);
				} else {
					SHOT_TIMER = 0;
					DisableShotClock ();
				}
			} else {
				// While the clock is off, it starts again, refilled to mConstants.SHOT_TIME, when
				// the ball is owned during Playing and either there was no previous owner or the
				// owner's team differs from the previous owner's team.
				if (MatchStateManager.instance.GetState () == MatchStateManager.Match_State.Playing && mBall.instance.owner != null) {
					if (mBall.instance.last_Owner == null || mBall.instance.owner.GetPlayer()._Team.GetID () != mBall.instance.last_Owner.GetPlayer()._Team.GetID ()) {
						EnableShotClock ();
					}
				}
			}
		}
		
		if (GameController.instance.isMatchClockActive) {
			if (MatchStateManager.instance.GetState () == MatchStateManager.Match_State.Playing
			    || MatchStateManager.instance.GetState () == MatchStateManager.Match_State.Face_Off_Free) {
				if (isMatchTimeActive) {
					// The quarter clock runs ten times faster than real time. For example, 600 on
					// the clock empties after 60 real seconds of Playing or Face_Off_Free.
					MATCH_TIME -= Time.deltaTime * 10;
					if (MATCH_TIME <= 0) {
						MATCH_TIME = 0;
						// On expiry, the match goes to the menus and the scores screen opens.
						// MATCH_TIME stays clamped at 0 for as long as the clock keeps ticking.
						if (MatchStateManager.instance.GetState () != MatchStateManager.Match_State.Face_Off) {
							MatchStateManager.instance.SetToMenus ();
							OpenScoresMenu ();
							_End_State = MATCH_END_MENU_STATE.DISPLAY_SCORES;
						}
					}
					_Timer.text = GetFormatedMatchTime ();
				}
			}
		}

		// Runs every frame after the clocks, so a pop-up started by AddCoins advances even while
		// the menus are open.
		UpdateCoinAnimation ();

		UpdateButtonIcons ();
	}
	/// <summary>
	/// Moves the pop-up through its phases. After a 0.25 s hold, the factor is elapsed time divided
	/// by 0.5, so 0.25 s into the slide the text is halfway up, with x and z held at the start
	/// marker. Past a factor of 1 the text snaps to the end marker, and after another 0.25 s it
	/// hides and the coin counter is redrawn.
	/// </summary>
	void UpdateCoinAnimation() {
		if (coin_PreAnimation && (Time.time-_TIMER) > 0.25f) {
			_TIMER = Time.time;
			coin_Animating = true;
			coin_PreAnimation = false;
		}
		if (coin_Animating) {
			float _Factor = (Time.time-_TIMER) / 0.5f;
			float _Y = Mathf.Lerp (_Coin_Start.transform.position.y, _Coin_End.transform.position.y, _Factor);
			if (_Factor > 1) {
				coin_Animating = false;
				coin_PostAnimation = true;
				_TIMER = Time.time;
				_Coin_Text.transform.position = _Coin_End.transform.position;
			} else {
				_Coin_Text.transform.position = new Vector3 (_Coin_Start.transform.position.x, _Y, _Coin_Start.transform.position.z);
			}
		}
		if(coin_PostAnimation && (Time.time-_TIMER) > 0.25f) {
			coin_PostAnimation = false;
			_Coin_Text.gameObject.SetActive(false);
		
			_Coins.text = _Coins_This_Match.ToString();
		}
	}

	/// <summary>
	/// Button labels switch to SELECT and BLOCK when an opponent gets the ball, and back to PASS
	/// and SHOOT when the local team does. A loose ball leaves the labels unchanged. The local team
	/// is the one whose ID equals GameController's player ID.
	/// </summary>
	void UpdateButtonIcons() {
		if (mBall.instance == null) {
			return;
		}
		if (isOffense) {
			if (mBall.instance.owner != null && mBall.instance.owner.GetPlayer()._Team.GetID () != GameController.instance.GetPlayerID ()) {
				isOffense = false;
				A_Button.text = "SELECT";
				B_Button.text = "BLOCK";
			}
		} else {
			if (mBall.instance.owner != null && mBall.instance.owner.GetPlayer()._Team.GetID () == GameController.instance.GetPlayerID ()) {
				isOffense = true;
				A_Button.text = "PASS";
				B_Button.text = "SHOOT";
			}
		}
	}

	/// <summary>
	/// Handles the floating name plates. Each shows the shortened name if there is one, otherwise
	/// the formation position. While bars are hidden, both plates are turned off.
	/// </summary>
	void HandleNamePlates() {
		if (mBall.instance == null) {
			return;
		}
		if (hideBars) {
			_Name_Object_Player.SetActive (false);
			_Name_Object_Opponent.SetActive (false);
		} else {
			// The opponent plate is refreshed only when the ball passes to a different opposing
			// player. Its timer is not renewed while that player keeps the ball, so the plate
			// hides 2 seconds after the change.
			if (mBall.instance.owner != null && mBall.instance.owner.gameObject != _Last_Opponent_Obj && mBall.instance.owner.GetPlayer()._Team.GetID () != GameController.instance.GetPlayerID ()) {
				_Last_Opponent_Obj = mBall.instance.owner.gameObject;
				_Time_Name_Opponent = Time.time;
				_Name_Object_Opponent.SetActive(true);
				if (mBall.instance.owner._Shortened_Name != string.Empty) {
					_Floating_Name_Opponent.text = mBall.instance.owner._Shortened_Name;
				} else {
					_Floating_Name_Opponent.text = mBall.instance.owner.GetPlayer().GetFormationPosition().ToString();
				}
			} else {
				if (_Name_Object_Opponent.activeSelf && (Time.time - _Time_Name_Opponent) > 2) {
					_Name_Object_Opponent.SetActive(false);
				}
			}
			// When this check passes, the player plate is refreshed and its timestamp renewed
			// every frame, so it only hides 2 seconds after the check stops passing.
			if (MatchController.instance.GetInputPlayer () != null
			    && mBall.instance.owner != MatchController.instance.GetInputPlayer ().gameObject) {
				if (!_Name_Object_Player.activeSelf) {
					_Name_Object_Player.SetActive(true);
				}
				_Last_Player_Obj = MatchController.instance.GetInputPlayer().gameObject;
				if (MatchController.instance.GetInputPlayer().GetPlayer() != null && MatchController.instance.GetInputPlayer()._Shortened_Name != string.Empty) {
					_Floating_Name_Player.text = MatchController.instance.GetInputPlayer()._Shortened_Name;
				} else {
					_Floating_Name_Player.text = MatchController.instance.GetInputPlayer().GetPlayer().GetFormationPosition().ToString();
				}
				_Time_Name_Player = Time.time;
			} else {
				if (_Name_Object_Player.activeSelf && (Time.time - _Time_Name_Player) > 2f) {
					_Name_Object_Player.SetActive(false);
				}
			}
		}

		// Visible plates follow the last object they were shown for, even after the ball has moved
		// on.
		if (_Name_Object_Opponent.activeSelf && _Last_Opponent_Obj != null)  {
			_Name_Object_Opponent.transform.position = _Last_Opponent_Obj.transform.position;
		}
		if (_Name_Object_Player.activeSelf && _Last_Player_Obj != null)  {
			_Name_Object_Player.transform.position = _Last_Player_Obj.transform.position;
		}
	}
	/// <summary>
	/// Resets the twelve stat lists to exactly five zeros each and sets every table cell in columns
	/// 0 to 4 to "-". OpenScoresMenu indexes these lists directly, so this must run before the
	/// first scores screen.
	/// </summary>
	public void ClearStatsDialogue()
	{
		_Local_Score.Clear();
		_Local_Shots.Clear();
		_Local_Groundballs.Clear();
		_Local_Turnovers.Clear();
		_Local_FaceOffs.Clear();
		_Local_Passes.Clear();
		
		_Visitor_Score.Clear();
		_Visitor_Shots.Clear();
		_Visitor_Groundballs.Clear();
		_Visitor_Turnovers.Clear();
		_Visitor_FaceOffs.Clear();
		_Visitor_Passes.Clear();

		for (int i = 0; i < 5; i++)
		{
			_Local_Score.Add(0);
			_Local_Shots.Add(0);
			_Local_Groundballs.Add(0);
			_Local_Turnovers.Add(0);
			_Local_FaceOffs.Add(0);
			_Local_Passes.Add(0);
			
			_Q_Local_Goals[i].text = "-";
			_Q_Local_Shots[i].text = "-";
			_Q_Local_Groundballs[i].text = "-";
			_Q_Local_Turnovers[i].text = "-";
			_Q_Local_FaceOffs[i].text = "-";
			_Q_Local_Passes[i].text = "-";
			
			_Visitor_Score.Add(0);
			_Visitor_Shots.Add(0);
			_Visitor_Groundballs.Add(0);
			_Visitor_Turnovers.Add(0);
			_Visitor_FaceOffs.Add(0);
			_Visitor_Passes.Add(0);
			
			_Q_Visitor_Goals[i].text = "-";
			_Q_Visitor_Shots[i].text = "-";
			_Q_Visitor_Groundballs[i].text = "-";
			_Q_Visitor_Turnovers[i].text = "-";
			_Q_Visitor_FaceOffs[i].text = "-";
			_Q_Visitor_Passes[i].text = "-";
		}
	}
	/// <summary>
	/// Fills the scores screen for the quarter that just ended. For each team with data, the
	/// quarter value is the current cumulative stat minus the snapshot in slot 0, and slot 0 then
	/// takes the new cumulative value. Example: 3 goals after quarter 1 gives slot 1 = 3 and slot 0
	/// = 3. A total of 5 after quarter 2 gives slot 2 = 2 and slot 0 = 5. QUARTER must be between 1
	/// and 4 to stay inside the five-entry lists.
	/// </summary>
	public void OpenScoresMenu()
	{
		_Playing_Container.SetActive (false);
		_Joysticks.SetActive (false);

		//STATS PART
		if (GameController.instance.active_Interface.GetLocalTeam().GetData() != null)
		{
			_Q_Local_Score.text = GameController.instance.active_Interface.GetLocalTeam()._Team_Stats.GetScores().ToString();
			if (GameController.instance.active_Interface.GetLocalTeam().GetData()._Team_Flag_ID != string.Empty)
			{
				_Q_Local_Icon.sprite = mDataManager.instance.GetIconSprite(GameController.instance.active_Interface.GetLocalTeam().GetData()._Team_Flag_ID);
			}
				
			
			_Local_Score[QUARTER] = GameController.instance.active_Interface.GetLocalTeam()._Team_Stats.GetScores()  - _Local_Score[0];
			_Local_Shots[QUARTER] = GameController.instance.active_Interface.GetLocalTeam()._Team_Stats.GetShots() - _Local_Shots[0];
			_Local_Groundballs[QUARTER] = GameController.instance.active_Interface.GetLocalTeam()._Team_Stats.GetGroundBalls() - _Local_Groundballs[0];
			_Local_Turnovers[QUARTER] = GameController.instance.active_Interface.GetLocalTeam()._Team_Stats.GetTurnovers()- _Local_Turnovers[0];
			_Local_FaceOffs[QUARTER] = GameController.instance.active_Interface.GetLocalTeam()._Team_Stats._Face_Offs_Won- _Local_FaceOffs[0];
			_Local_Passes[QUARTER] = GameController.instance.active_Interface.GetLocalTeam()._Team_Stats.GetPasses()- _Local_Passes[0];
			
			_Q_Local_Goals[QUARTER].text = _Local_Score[QUARTER].ToString();
			_Q_Local_Shots[QUARTER].text = _Local_Shots[QUARTER].ToString();
			_Q_Local_Groundballs[QUARTER].text = _Local_Groundballs[QUARTER].ToString();
			_Q_Local_Turnovers[QUARTER].text = _Local_Turnovers[QUARTER].ToString();
			_Q_Local_FaceOffs[QUARTER].text = _Local_FaceOffs[QUARTER].ToString();
			_Q_Local_Passes[QUARTER].text = _Local_Passes[QUARTER].ToString();

			_Local_Score[0] = GameController.instance.active_Interface.GetLocalTeam()._Team_Stats.GetScores();
			_Local_Shots[0] = GameController.instance.active_Interface.GetLocalTeam()._Team_Stats.GetShots();
			_Local_Groundballs[0] = GameController.instance.active_Interface.GetLocalTeam()._Team_Stats.GetGroundBalls();
			_Local_Turnovers[0] = GameController.instance.active_Interface.GetLocalTeam()._Team_Stats.GetTurnovers();
			_Local_FaceOffs[0] = GameController.instance.active_Interface.GetLocalTeam()._Team_Stats._Face_Offs_Won;
			_Local_Passes[0] = GameController.instance.active_Interface.GetLocalTeam()._Team_Stats.GetPasses();
			
		}
		// A team whose data is null keeps its old snapshot, and its totals column below still
		// shows that old slot 0.
		if (GameController.instance.active_Interface.GetVisitorTeam().GetData() != null)
		{
			_Q_Visitor_Score.text = GameController.instance.active_Interface.GetVisitorTeam()._Team_Stats.GetScores().ToString();
			if (GameController.instance.active_Interface.GetVisitorTeam().GetData()._Team_Flag_ID != string.Empty)
			{
				_Q_Visitor_Icon.sprite = mDataManager.instance.GetIconSprite(GameController.instance.active_Interface.GetVisitorTeam().GetData()._Team_Flag_ID);
			}
			
			
			_Visitor_Score[QUARTER] = GameController.instance.active_Interface.GetVisitorTeam()._Team_Stats.GetScores()  - _Visitor_Score[0];
			_Visitor_Shots[QUARTER] = GameController.instance.active_Interface.GetVisitorTeam()._Team_Stats.GetShots() - _Visitor_Shots[0];
			
			_Visitor_Groundballs[QUARTER] = GameController.instance.active_Interface.GetVisitorTeam()._Team_Stats.GetGroundBalls() - _Visitor_Groundballs[0];
			_Visitor_Turnovers[QUARTER] = GameController.instance.active_Interface.GetVisitorTeam()._Team_Stats.GetTurnovers()- _Visitor_Turnovers[0];
			_Visitor_FaceOffs[QUARTER] = GameController.instance.active_Interface.GetVisitorTeam()._Team_Stats._Face_Offs_Won- _Visitor_FaceOffs[0];
			_Visitor_Passes[QUARTER] = GameController.instance.active_Interface.GetVisitorTeam()._Team_Stats.GetPasses()- _Visitor_Passes[0];
			
			_Q_Visitor_Goals[QUARTER].text = _Visitor_Score[QUARTER].ToString();
			_Q_Visitor_Shots[QUARTER].text = _Visitor_Shots[QUARTER].ToString();
			_Q_Visitor_Groundballs[QUARTER].text = _Visitor_Groundballs[QUARTER].ToString();
			_Q_Visitor_Turnovers[QUARTER].text = _Visitor_Turnovers[QUARTER].ToString();
			_Q_Visitor_FaceOffs[QUARTER].text = _Visitor_FaceOffs[QUARTER].ToString();
			_Q_Visitor_Passes[QUARTER].text = _Visitor_Passes[QUARTER].ToString();

			_Visitor_Score[0] = GameController.instance.active_Interface.GetVisitorTeam()._Team_Stats.GetScores();
			_Visitor_Shots[0] = GameController.instance.active_Interface.GetVisitorTeam()._Team_Stats.GetShots();
			_Visitor_Groundballs[0] = GameController.instance.active_Interface.GetVisitorTeam()._Team_Stats.GetGroundBalls();
			_Visitor_Turnovers[0] = GameController.instance.active_Interface.GetVisitorTeam()._Team_Stats.GetTurnovers();
			_Visitor_FaceOffs[0] = GameController.instance.active_Interface.GetVisitorTeam()._Team_Stats._Face_Offs_Won;
			_Visitor_Passes[0] = GameController.instance.active_Interface.GetVisitorTeam()._Team_Stats.GetPasses();
		}
		
		//totals

		_Q_Local_Goals[0].text = _Local_Score[0].ToString();
		_Q_Local_Shots[0].text = _Local_Shots[0].ToString();
		_Q_Local_Groundballs[0].text = _Local_Groundballs[0].ToString();
		_Q_Local_Turnovers[0].text = _Local_Turnovers[0].ToString();
		_Q_Local_FaceOffs[0].text = _Local_FaceOffs[0].ToString();
		_Q_Local_Passes[0].text = _Local_Passes[0].ToString();
		
		_Q_Visitor_Goals[0].text = _Visitor_Score[0].ToString();
		_Q_Visitor_Shots[0].text = _Visitor_Shots[0].ToString();
		_Q_Visitor_Groundballs[0].text = _Visitor_Groundballs[0].ToString();
		_Q_Visitor_Turnovers[0].text = _Visitor_Turnovers[0].ToString();
		_Q_Visitor_FaceOffs[0].text = _Visitor_FaceOffs[0].ToString();
		_Q_Visitor_Passes[0].text = _Visitor_Passes[0].ToString();

			
		// QUARTER outside 1 to 4 leaves the quarter label empty.
		string q = string.Empty;
		switch (QUARTER)
		{
		case 1:
			q = FIRST_QUARTER_TEXT;
			break;
		case 2:
			q = SECOND_QUARTER_TEXT;
			break;
		case 3:
			q = THIRD_QUARTER_TEXT;
			break;
		case 4:
			q = FOURTH_QUARTER_TEXT;
			break;
		}
		
		_Q_Quarter.text = q;

		// Reaching the last quarter ends the match before the stats panel is shown.
		// AdvanceFromStats then routes to the coin summary.
		if (QUARTER >= _MAX_QUARTERS) {
			MatchStateManager.instance.EndMatch();
		}
		// Offline, the ready lights are hidden. Online they start red, and Update turns them green
		// from the room properties.
		if (!GameController.instance.active_Interface.isOnlineGame ()) {
			_Ready_1.gameObject.SetActive(false);
			_Ready_2.gameObject.SetActive(false);
		} else {
			_Ready_1.gameObject.SetActive(true);
			_Ready_1.color = Color.red;
			
			_Ready_2.gameObject.SetActive(true);
			_Ready_2.color = Color.red;
			_Multiplayer_Ready_Text.gameObject.SetActive(true);
		}
		_Obj_Stats.SetActive (true);
		_Obj_Inner_Stats.SetActive (true);
	}
	
	/// <summary>
	/// Online, quarters other than 4 and 5 go through the shared ready handshake in
	/// mConnectionManager. Offline, or at those quarters, it advances directly.
	/// </summary>
	public void StatsContinue(){
		if (GameController.instance.active_Interface.isOnlineGame () && QUARTER != 4 && QUARTER != 5) {
			mConnectionManager.instance.ClickReadyButton();
		} else {
			AdvanceFromStats();
		}
	}
	/// <summary>
	/// Swaps the stats panel for the coin breakdown. The local team's score is compared with the
	/// visitor's, and player ID 0 is treated as the local side, ID 1 as the visitor. A win gives
	/// 250, a loss 150 and a tie 0.
	/// </summary>
	public void OpenCoinsMenu()
	{
		_Obj_Inner_Stats.SetActive (false);
		_Obj_Inner_Coins.SetActive (true);
		
		int _Out = 0;
		if (recievesCoinsForCompletion) {
			if(GameController.instance.active_Interface.GetLocalTeam()._Team_Stats.GetScores() > GameController.instance.active_Interface.GetVisitorTeam()._Team_Stats.GetScores()) {
				if (GameController.instance.GetPlayerID() == 0) {
					text_Outcome.text = "Win";
					_Out = 250;
				} else {
					text_Outcome.text = "Lose";
					_Out = 150;
				}
			} else if (GameController.instance.active_Interface.GetLocalTeam()._Team_Stats.GetScores() < GameController.instance.active_Interface.GetVisitorTeam()._Team_Stats.GetScores()) {
				if (GameController.instance.GetPlayerID() == 1) {
					text_Outcome.text = "Win";
					_Out = 250;
				} else {
					text_Outcome.text = "Lose";
					_Out = 150;
				}
			} else {
				text_Outcome.text = "Tie";
				_Out = 0;
			}
		} else {
			text_Outcome.text = "---";
		}

		// Only the result award is added to the match coins here. The rows below are display
		// values.
		_Coins_This_Match += _Out;
		
		coins_Outcome.text = _Out.ToString();
		
		// Each row is a count times 5. For example, a win with 3 goals and 2 face-offs won and no
		// perfect plays shows a total of 250 + 15 + 10 = 275.
		int _Goals = GameController.instance.active_Interface.GetLocalTeam()._Team_Stats.GetScores() * 5;
		coins_Goals.text = _Goals.ToString();
		
		int _PShot = MatchStateManager.instance._Perfect_Shots * 5;
		coins_Perfect_Shot.text = _PShot.ToString();
		
		int _FaceWin = GameController.instance.active_Interface.GetLocalTeam()._Team_Stats._Face_Offs_Won * 5;
		coins_FaceoffWin.text = _FaceWin.ToString();
		
		int _P_FaceWin = MatchStateManager.instance._Perfect_FaceOffs * 5;
		coins_PerfectFaceoff.text = _P_FaceWin.ToString();
		
		int _PPoke = MatchStateManager.instance._Perfect_Pokes* 5;
		coins_Perfect_Poke.text = _PPoke.ToString();
		
		int _Total = _Out + _Goals + _PShot + _FaceWin + _P_FaceWin + _PPoke;
		coins_Total.text = _Total.ToString();

		GameController.instance._Coins_From_Match = _Coins_This_Match;
	}
	/// <summary>
	/// Below the last quarter, a new quarter starts and the stats panel closes. At the last
	/// quarter, the coin summary opens inside the still-visible stats panel. Past it, an online
	/// game disconnects and an offline game returns to the main menu.
	/// </summary>
	public void AdvanceFromStats() {
		_End_State = MATCH_END_MENU_STATE.NOT_AT_MENUS;
		_Playing_Container.SetActive (true);
		
		if (QUARTER < _MAX_QUARTERS) {
			MatchStateManager.instance.StartNewQuarter ();
			_Obj_Stats.SetActive (false);
		} else if (QUARTER == _MAX_QUARTERS) {
			OpenCoinsMenu();
		} else if (GameController.instance.active_Interface.isOnlineGame ()) {	// only something menu can access is disconnect etc
			mConnectionManager.instance.Disconnect ();
		} else {
			MatchController.instance.ReturnToMainMenu();
			_Obj_Stats.SetActive(false);
		}
	}

	//private functions
	string GetFormatedShotTime (float _time) {
		int _Temp = (int)(_time * 100);
		int _scTime = (_Temp % 6000) / 100;
		int _msTime = _Temp % 100;
		
		return string.Format ("{0:00}.{1:00}", _scTime, _msTime);
	}

	/// <summary>
	/// Shows whole minutes and two-digit seconds, truncated. Example: 125.7 becomes 12570
	/// hundredths, giving 2 minutes and 5 seconds, shown as "2:05". The hundredths are computed but
	/// not displayed.
	/// </summary>
	string GetFormatedMatchTime () {
		int _Temp = (int)(MATCH_TIME * 100);
		int _minTime = _Temp / 6000;
		int _scTime = (_Temp % 6000) / 100;
		int _msTime = _Temp % 100;
		
		return string.Format ("{0:0}:{1:00}", _minTime, _scTime);
	}
	/// <summary>
	/// Moves the main camera to the player-info viewpoint with a 40-degree field of view. It fills
	/// each roster bulb whose slot in the local team data is set, and bulbs for null slots keep
	/// what they showed before. It then hides shadows, all player objects and the on-field bars.
	/// </summary>
	public void OpenPlayerInfoUI()
	{
		_Player_Info_Obj.SetActive(true);
		
		Camera.main.transform.position = _Player_Info_View.position;
		Camera.main.transform.eulerAngles = _Player_Info_View.eulerAngles;
		Camera.main.fieldOfView = 40;
		
		if (GameController.instance._Team_Data != null
		    && GameController.instance._Team_Data.Middie_1 != null) {
			_Middie_1_Info.SetData(GameController.instance._Team_Data.Middie_1, true);
		}
		if (GameController.instance._Team_Data != null
		    && GameController.instance._Team_Data.Middie_2 != null) {
			_Middie_2_Info.SetData(GameController.instance._Team_Data.Middie_2, true);
		}
		if (GameController.instance._Team_Data != null
		    && GameController.instance._Team_Data.Middie_3 != null) {
			_Middie_3_Info.SetData(GameController.instance._Team_Data.Middie_3, true);
		}
		if (GameController.instance._Team_Data != null
		    && GameController.instance._Team_Data.Attacker_1 != null) {
			_Attacker_1_Info.SetData(GameController.instance._Team_Data.Attacker_1, true);
		}
		if (GameController.instance._Team_Data != null
		    && GameController.instance._Team_Data.Attacker_2 != null) {
			_Attacker_2_Info.SetData(GameController.instance._Team_Data.Attacker_2, true);
		}
		if (GameController.instance._Team_Data != null
		    && GameController.instance._Team_Data.Attacker_3 != null) {
			_Attacker_3_Info.SetData(GameController.instance._Team_Data.Attacker_3, true);
		}
		if (GameController.instance._Team_Data != null
		    && GameController.instance._Team_Data.Defender_1 != null) {
			_Defender_1_Info.SetData(GameController.instance._Team_Data.Defender_1, true);
		}
		if (GameController.instance._Team_Data != null
		    && GameController.instance._Team_Data.Defender_2 != null) {
			_Defender_2_Info.SetData(GameController.instance._Team_Data.Defender_2, true);
		}
		if (GameController.instance._Team_Data != null
		    && GameController.instance._Team_Data.Defender_3 != null) {
			_Defender_3_Info.SetData(GameController.instance._Team_Data.Defender_3, true);
		}
		if (GameController.instance._Team_Data != null
		    && GameController.instance._Team_Data.Goalie != null) {
			_Goalie_Info.SetData(GameController.instance._Team_Data.Goalie, true);
		}
		DisableShadows();
		for(int i = 0; i < GameController.instance.active_Interface.GetLocalTeam().player_List.Count; i++)
		{
			GameController.instance.active_Interface.GetLocalTeam().player_List[i].GetObject().gameObject.SetActive(false);
		}
		
		for(int i = 0; i < GameController.instance.active_Interface.GetVisitorTeam().player_List.Count; i++)
		{
			GameController.instance.active_Interface.GetVisitorTeam().player_List[i].GetObject().gameObject.SetActive(false);
		}

		hideBars = true;

	}
	/// <summary>
	/// Offline, FinishPlayerInfo closes the panel and starts a quarter. Online, the panel and match
	/// state are left as they are. In both cases the players are shown again and the bars come
	/// back.
	/// </summary>
	public void ClosePlayerInfoUI()
	{
		if (!GameController.instance.active_Interface.isOnlineGame ()) {	//only local games
			FinishPlayerInfo ();
		}
		for(int i = 0; i < GameController.instance.active_Interface.GetLocalTeam().player_List.Count; i++)
		{
			
			GameController.instance.active_Interface.GetLocalTeam().player_List[i].GetObject().gameObject.SetActive(true);
		}
		
		for(int i = 0; i < GameController.instance.active_Interface.GetVisitorTeam().player_List.Count; i++)
		{
			GameController.instance.active_Interface.GetVisitorTeam().player_List[i].GetObject().gameObject.SetActive(true);
		}

		hideBars = false;

	}
	/// <summary>
	/// Closes the panel and sets the state to Waiting before re-showing players and shadows. It
	/// then starts a new quarter.
	/// </summary>
	private void FinishPlayerInfo() {
		
		_Player_Info_Obj.SetActive(false);
		MatchStateManager.instance.SetState(MatchStateManager.Match_State.Waiting);
		for(int i = 0; i < GameController.instance.active_Interface.GetLocalTeam().player_List.Count; i++)
		{
			GameController.instance.active_Interface.GetLocalTeam().player_List[i].GetObject().gameObject.SetActive(true);
		}
		
		for(int i = 0; i < GameController.instance.active_Interface.GetVisitorTeam().player_List.Count; i++)
		{
			GameController.instance.active_Interface.GetVisitorTeam().player_List[i].GetObject().gameObject.SetActive(true);
		}
		
		EnableShadows();
		MatchStateManager.instance.StartNewQuarter();
	}

	
	/// <summary>
	/// Toggles pause through MatchStateManager. While paused the joysticks are hidden, and the mute
	/// icon is synced to the stored IS_MUTED preference.
	/// </summary>
	public void ClickPauseButton () {
		if (MatchStateManager.instance.GetState() != MatchStateManager.Match_State.Paused) {
			MatchStateManager.instance.SetPaused();
			_OBJ_Pause.SetActive(true);
			_Joysticks.SetActive(false);
			if (PlayerPrefs.GetInt("IS_MUTED", 0) == 0) {
				_Sound_Image.sprite = _Unmuted;
			} else {
				_Sound_Image.sprite = _Muted;
			}
		} else {
			MatchStateManager.instance.SetUnpaused();
			_OBJ_Pause.SetActive(false);
			_Joysticks.SetActive(true);
		}
	}
	/// <summary>
	/// Time.timeScale is global and survives a scene load, so it is restored before the current
	/// scene is reloaded.
	/// </summary>
	public void ResetLevel () {
		Time.timeScale = 1.0f;
		Application.LoadLevel(Application.loadedLevel);
	}

	public void ClickMultiplayerReady() {
		mConnectionManager.instance.ClickReadyButton ();
	}

	/// <summary>
	/// Sets a flag on GameController for use after the menu scene loads, then leaves through the
	/// normal quit path.
	/// </summary>
	public void ClickBuyGame() {
		GameController.instance.launchShopAfterGame = true;
		ClickQuitGame();
	}
	/// <summary>
	/// Replays the match in the same scene. It restarts the active interface, sets the state to
	/// Start, resets both teams' stats, clears the stats table, and zeroes and redraws the scores.
	/// QUARTER, the clocks and _Coins_This_Match are not reset by this method.
	/// </summary>
	public void ClickContinue() {
		GameController.instance.active_Interface.Start ();
		_OBJ_Pause.SetActive(false);
		_Obj_Stats.SetActive(false);
		_Obj_Inner_Stats.SetActive(false);
		MatchStateManager.instance.SetState(MatchStateManager.Match_State.Start);

		GameController.instance.active_Interface.GetLocalTeam()._Team_Stats.ResetData ();
		GameController.instance.active_Interface.GetVisitorTeam()._Team_Stats.ResetData ();

		ClearStatsDialogue ();

		_Obj_Inner_Stats.SetActive(false);
		_Obj_Inner_Coins.SetActive(false);
		
		MatchController.instance._Local_Score = 0;
		MatchController.instance._Visitor_Score = 0;
		_Local_Score_Field.text = MatchController.instance.GetLocalScore().ToString();
		_Visitor_Score_Field.text = MatchController.instance.GetVisitorScore().ToString();
	}
	/// <summary>
	/// Same as ClickBuyGame, but flags the training screen instead of the shop.
	/// </summary>
	public void ClickUpgradePlayers() {
		GameController.instance.launchTrainingAfterGame = true;
		ClickQuitGame();
	}
	/// <summary>
	/// Leaves through MatchController rather than ClickQuitGame, so coins are not copied to
	/// GameController and time scale is not restored here.
	/// </summary>
	public void ClickMainMenu() {
		MatchController.instance.ReturnToMainMenu ();
		_Obj_Stats.SetActive (false);
	}
}
