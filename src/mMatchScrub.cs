/*
 * Sets up and runs an offline scrimmage against a randomly chosen opponent. Start builds the local
 * team and picks a team from the top of the sorted team list. It shifts that team's uniform color
 * away from the player's, creates the visitor team without players, sets input and camera, and
 * spawns the ball if none exists. UpdateMatchInterface drives both teams' AI until the match is
 * done and resets the ball 1.5 seconds after a pre-game goal. InitScene gives the visitor its
 * formations and players and enters pre-game. EndMatch shows the button group that fits the
 * purchase state and destroys all players. ScoreGoal and UpdateMatchInterface share hasScored and
 * scoredTimer.
 */
using UnityEngine;
using System.Collections.Generic;
using Random = UnityEngine.Random;

public class mMatchScrub : mMatchInterface
{
    public mTeam _Team_1;
    public mTeam _Team_2;

    /// <summary>
    /// Set by a pre-game goal and cleared when UpdateMatchInterface resets the ball.
    /// </summary>
    private bool hasScored;
    /// <summary>
    /// Time.time of the pre-game goal, compared against a 1.5 second delay.
    /// </summary>
    private float scoredTimer;

    public mMatchScrub ()
    {       
    }

	public void Start()
	{
	    _Team_1 = new mTeam(0, GameController.instance._Team_Data);
	    _Team_1.isPlayerTeam = true;
	    _Team_1.GetAI().SetDefenseFormation(new mFormation(mFormationManager.instance.GetFormation("Defense_1"), _Team_1));
	    _Team_1.GetAI().SetOffensiveFormation(new mFormation(mFormationManager.instance.GetFormation("Offense_1"), _Team_1));
	    _Team_1.GetAI().SetCurrentFormation(new mFormation(mFormationManager.instance.GetFormation("Offense_1"), _Team_1));
	    // Team 1's players and triangles are built here; team 2's wait for InitScene.
	    _Team_1.BuildPlayers(false);

	    _Team_1.GetAI().BuildTriangles();

	    mMatchUI.instance._Pre_Game_T1_Abb.text = _Team_1.GetData()._Abbrevation;


		    //Create visitor team

	     List<mTeamData> list = mDataManager.instance.sorted_Teams_Data;
	    // The integer Random.Range excludes its upper bound, so the pick comes from the last 20
	    // entries. Example: with 50 teams the index is 30 to 49.
	    int id = Random.Range(list.Count - 20, list.Count);
        GameController.instance.enemy_Team_Data = list[id];
	    // Per-channel distance between the two uniform colors on a 0 to 1000 scale.
	    float diff_R = Mathf.Abs((GameController.instance._Team_Data._Base_Uniform_Color.r * 1000) - (GameController.instance.enemy_Team_Data._Base_Uniform_Color.r * 1000));
	    float diff_G = Mathf.Abs((GameController.instance._Team_Data._Base_Uniform_Color.g * 1000) - (GameController.instance.enemy_Team_Data._Base_Uniform_Color.g * 1000));
	    float diff_B = Mathf.Abs((GameController.instance._Team_Data._Base_Uniform_Color.b * 1000) - (GameController.instance.enemy_Team_Data._Base_Uniform_Color.b * 1000));

	    float R = GameController.instance.enemy_Team_Data._Base_Uniform_Color.r * 1000;
	    float G = GameController.instance.enemy_Team_Data._Base_Uniform_Color.g * 1000;
	    float B = GameController.instance.enemy_Team_Data._Base_Uniform_Color.b * 1000;

	    // Red is inverted when the channels are within 400, green and blue when within 50.
	    // Example: player red 0.8 and enemy red 0.6 give a difference of 200, so R becomes 1000 -
	    // 600 = 400, or 0.4.
	    if (diff_R < 400)
	    {
	        R = (1000 - R);
	    }
	    if (diff_G < 50)
	    {
	        G = (1000 - G);
	    }
	    if (diff_B < 50)
	    {
	        B = (1000 - B);
	    }

	    // Scales back to 0 to 1; the three-argument Color constructor sets alpha to 1.
	    GameController.instance.enemy_Team_Data._Base_Uniform_Color = new Color(R/1000, G/1000, B/1000);

	    // Team 2 gets no formations or players yet; InitScene supplies them.
	    _Team_2 = new mTeam(1, GameController.instance.enemy_Team_Data);
 

		//Set player input Interface
		mMatchInputGeneral input = new mMatchInputGeneral();
		MatchInputManager.instance.ChangeInputState(input);

		//Set camera Iterface
		mMatchCamera camera = new mMatchCamera();
		MatchCamera.instance.SetCameraInterface(camera);
        MatchController.instance.SetInputPlayer(_Team_1.Midfielder_1.GetObject());
        
		MatchCamera.instance.ExitFaceOff();

        // A ball is generated only if none exists; it starts at the visitor forward spot in the
        // free state.
        if (mBall.instance == null)
        {
            MatchController.instance.GenerateBall(MatchController.instance.Ball_Visitor_Forward);
            mBallStateManager.instance.MakeFree();
        }

        GameController.instance.isMatchClockActive = true;

		MatchController.instance._Scrim_UI.gameObject.SetActive(true);

        // The scrimmage runs two quarters, starting from quarter 0.
        mMatchUI.instance._MAX_QUARTERS = 2;

        mMatchUI.instance._Joysticks.gameObject.SetActive(true);

        mMatchUI.instance.QUARTER = 0;

	    // Goalie calls stay off until InitScene re-enables them.
	    _Team_1.GetAI().do_Goalie_Calls = false;

	    if (_Team_2 != null && _Team_2.GetAI() != null)
	    {
	        _Team_2.GetAI().do_Goalie_Calls = false;
	    }

	    // Uses the team's flag icon when its ID is non-empty, otherwise a default; team 2 also
	    // falls back to the default when its data is null.
	    if (GameController.instance._Team_Data != null &&
	        GameController.instance._Team_Data._Team_Flag_ID != string.Empty)
	    {
	        mMatchUI.instance._Team_1_Icon.sprite = mIconManager.instance.GetIcon(
	            GameController.instance._Team_Data._Team_Flag_ID);
	    }
	    else
	    {
	        mMatchUI.instance._Team_1_Icon.sprite = mIconManager.instance.GetIcon("LEOPARD_1");
	    }

	    if (GameController.instance.enemy_Team_Data != null)
	    {
	        if (GameController.instance.enemy_Team_Data._Team_Flag_ID != string.Empty)
	        {
	            mMatchUI.instance._Team_2_Icon.sprite = mIconManager.instance.GetIcon(
	                GameController.instance.enemy_Team_Data._Team_Flag_ID);
	        }
	        else
	        {
	            mMatchUI.instance._Team_2_Icon.sprite = mIconManager.instance.GetIcon("GRIFFON_1");
	        }
	    }
	    else
	    {
	        mMatchUI.instance._Team_2_Icon.sprite = mIconManager.instance.GetIcon("GRIFFON_1");
	    }

    }
    

	public bool EarnsCoins()
	{
        return true;
	}

	public mTeam GetLocalTeam()
	{
        return _Team_1;
	}

	public mTeam GetVisitorTeam()
	{
        return _Team_2;
	}

	public void UpdateMatchInterface()
	{
        // Backspace sets QUARTER to 2, the _MAX_QUARTERS value set in Start, and passes 0 to
        // MakeMatchTime.
        if (Input.GetKeyDown(KeyCode.Backspace))
        {
            mMatchUI.instance.QUARTER = 2;
            mMatchUI.instance.MakeMatchTime(0);
        }

        

        // AI runs for both teams each frame until the state is Done; team 2 is null-checked
        // because ClearVisitorTeam sets it to null.
        if (MatchStateManager.instance.GetState() != MatchStateManager.Match_State.Done)
	    {
            _Team_1.UpdateAI();

            if (_Team_2 != null)
            {
                _Team_2.UpdateAI();
            } 
        }

        if (MatchStateManager.instance.GetState() == MatchStateManager.Match_State.Face_Off_Struggle)
		{
			if (Input.GetKeyDown(KeyCode.Space))
			{
				mFaceOffUI.instance.ClickRJoystick();
			}
		}

	    GameController.instance.EnableSideCount();

	    // Same delayed reset as a pre-game goal in the online mode, but without any network call.
	    if (hasScored && Time.time - scoredTimer > 1.5f)
	    {
	        hasScored = false;

	        mBall.instance.transform.position = MatchController.instance.Ball_Visitor_Forward.position;
	        mBallStateManager.instance.SetState(mBallStateManager.Ball_State.Free);
	    }
    }

	public void InitScene()
	{
		_Team_1.GetAI().SetCurrentFormation(new mFormation(mFormationManager.instance.GetFormation("Face_Off_1"), _Team_1));

		// Team 2 gets its defense formation and then SetToRandomFormation, before the face-off
		// formation is set as current.
		_Team_2.GetAI().SetDefenseFormation(new mFormation(mFormationManager.instance.GetFormation("Defense_1"), _Team_2));
		_Team_2.GetAI().SetToRandomFormation();
		_Team_2.GetAI().SetCurrentFormation(new mFormation(mFormationManager.instance.GetFormation("Face_Off_1"), _Team_2));

		_Team_2.BuildPlayers(false);

		MatchController.instance.InitScene();

		// Only team 2's triangles are built here, since team 1's were built in Start.
		_Team_2.GetAI().BuildTriangles();

		_Team_1.SetDefaultAITargets(_Team_2);
		_Team_2.SetDefaultAITargets(_Team_1);

	    if (GameController.instance.GetPlayerID() == 0)
        {
            _Team_1.SetDefaultInputPlayer();
        }
        else
        {
            _Team_2.SetDefaultInputPlayer();
        }

	    _Team_1.GetAI().do_Goalie_Calls = true;
	    _Team_2.GetAI().do_Goalie_Calls = true;
        
		mBall.instance.transform.position = MatchController.instance.Ball_Start.transform.position;
		mBall.instance.rBody.velocity = Vector3.zero;

        mMatchUI.instance.UseShotClock = true;

        MatchStateManager.instance.SetPreGame();						

		// Hides the scrimmage UI that Start showed.
		MatchController.instance._Scrim_UI.gameObject.SetActive(false);
    }

	public void ScoreGoal( int team_ID )
	{
        // A pre-game goal only starts the reset delay, once; in any other state the goal is scored
        // through the state manager.
        if (MatchStateManager.instance.GetState() == MatchStateManager.Match_State.PreGame)
        {
            if (hasScored)
            {
                return;
            }

            hasScored = true;
            scoredTimer = Time.time;
        }
        else
        {
            MatchStateManager.instance.ScoredGoal(team_ID);
            MatchStateManager.instance.MatchScoredProtocal(team_ID);
        }
	}

	public void EndMatch ()
	{
		// The purchase state picks the unlocked or locked scrimmage button group; the standard
		// group is hidden in both cases.
		if (mDataManager.instance.IsGameBought())
		{
            mMatchUI.instance._BTN_GROUND_Scrub_Unlocked.SetActive(true);
            mMatchUI.instance._BTN_GROUND_Scrub_Locked.SetActive(false);
            mMatchUI.instance._BTN_GROUP_Standard.SetActive(false);
        }
		else
		{
            mMatchUI.instance._BTN_GROUND_Scrub_Unlocked.SetActive(false);
            mMatchUI.instance._BTN_GROUND_Scrub_Locked.SetActive(true);
            mMatchUI.instance._BTN_GROUP_Standard.SetActive(false);            
        }

	    _Team_1.DestroyPlayers();
        _Team_2.DestroyPlayers();
	}

	public bool isOnlineGame ()
    {
        return false;
    }

    public void ClearVisitorTeam ()
    {
        // Drops both the player list and the team, so GetVisitorTeam returns null afterward.
        _Team_2.player_List = null;
        _Team_2 = null;
    }

    public void ClearLocalTeam ()
    {
        _Team_1.player_List = null;
        _Team_1 = null;
    }
}
