/*
 * Sets up and runs an online match between two teams over Photon. Start turns on the match clock
 * and the message queue and has the master client spawn the networked ball. It then builds both
 * teams, with the player ID deciding which slot gets the local team data. UpdateMatchInterface
 * runs each frame: it drives AI only for the side matching the player ID, shows the ping, and
 * resets the ball 1.5 seconds after a pre-game goal. InitScene restores face-off formations,
 * reactivates players, turns goalie calls back on and enters pre-game. ScoreGoal and
 * UpdateMatchInterface share hasScored and scoredTimer.
 */
using UnityEngine;

public class mMatchMultiplayer : mMatchInterface
{



    public mTeam _Team_1;
    public mTeam _Team_2;

    /// <summary>
    /// Set by ScoreGoal when a goal lands during pre-game and cleared by UpdateMatchInterface once
    /// the ball is reset, so repeat pre-game goals before the reset do not restart the delay.
    /// </summary>
    private bool hasScored;
    /// <summary>
    /// Time.time of the pre-game goal; UpdateMatchInterface resets the ball once more than 1.5
    /// seconds have passed since it.
    /// </summary>
    private float scoredTimer;

    public mMatchMultiplayer ()
    {
        

    }

    public void Start ()
    {
       

        GameController.instance.isMatchClockActive = true;

        // Resumes Photon's dispatch of incoming messages, so queued network calls are processed
        // from here on.
        PhotonNetwork.isMessageQueueRunning = true;

        // Only the master client creates the networked ball, so the ball is spawned once per match
        // rather than by each client.
        if (PhotonNetwork.isMasterClient)
        {
            MatchController.instance.GenerateNetworkBall(MatchController.instance.Ball_Start);
        }

     

       

        // For player 0, team 1 holds _Team_Data and team 2 holds enemy_Team_Data; for any other ID
        // the two are swapped. In each branch only the team this client controls gets BuildPlayers
        // and BuildTriangles here.
        if (GameController.instance.GetPlayerID() == 0)
        {
            //Create local team
            _Team_1 = new mTeam(0, GameController.instance._Team_Data);
            _Team_1.isPlayerTeam = true;
            _Team_1.GetAI().SetDefenseFormation(new mFormation(mFormationManager.instance.GetFormation("Defense_1"), _Team_1));
            _Team_1.GetAI().SetOffensiveFormation(new mFormation(mFormationManager.instance.GetFormation("Offense_1"), _Team_1));
            _Team_1.GetAI().SetCurrentFormation(new mFormation(mFormationManager.instance.GetFormation("Face_Off_1"), _Team_1));

            _Team_1.BuildPlayers(true);

            _Team_1.GetAI().BuildTriangles();

            //Create visitor team
            _Team_2 = new mTeam(1, GameController.instance.enemy_Team_Data);
            _Team_2.isPlayerTeam = true;
            _Team_2.GetAI().SetDefenseFormation(new mFormation(mFormationManager.instance.GetFormation("Defense_1"), _Team_2));
            _Team_2.GetAI().SetOffensiveFormation(new mFormation(mFormationManager.instance.GetFormation("Offense_1"), _Team_2));
            _Team_2.GetAI().SetCurrentFormation(new mFormation(mFormationManager.instance.GetFormation("Face_Off_1"), _Team_2));

            MatchInputManager.instance.ChangeInputState(new mMatchInputGeneral());

            mMatchCamera camera = new mMatchCamera();
            MatchCamera.instance.SetCameraInterface(camera);
            // The controlled player starts as the first midfielder of this client's own team.
            MatchController.instance.SetInputPlayer(_Team_1.Midfielder_1.GetObject());

            MatchCamera.instance.ExitFaceOff();

            mMatchUI.instance._Pre_Game_T1_Abb.text = _Team_1.GetData()._Abbrevation;
        }
        else
        {
            //Create local team
            _Team_1 = new mTeam(0, GameController.instance.enemy_Team_Data);
            _Team_1.isPlayerTeam = true;
            _Team_1.GetAI().SetDefenseFormation(new mFormation(mFormationManager.instance.GetFormation("Defense_1"), _Team_1));
            _Team_1.GetAI().SetOffensiveFormation(new mFormation(mFormationManager.instance.GetFormation("Offense_1"), _Team_1));
            _Team_1.GetAI().SetCurrentFormation(new mFormation(mFormationManager.instance.GetFormation("Face_Off_1"), _Team_1));
           

            //Create visitor team
            _Team_2 = new mTeam(1, GameController.instance._Team_Data);
            _Team_2.isPlayerTeam = true;
            _Team_2.GetAI().SetDefenseFormation(new mFormation(mFormationManager.instance.GetFormation("Defense_1"), _Team_2));
            _Team_2.GetAI().SetOffensiveFormation(new mFormation(mFormationManager.instance.GetFormation("Offense_1"), _Team_2));
            _Team_2.GetAI().SetCurrentFormation(new mFormation(mFormationManager.instance.GetFormation("Face_Off_1"), _Team_2));

            _Team_2.BuildPlayers(true);

            _Team_2.GetAI().BuildTriangles();

            MatchInputManager.instance.ChangeInputState(new mMatchInputGeneral());

            mMatchCamera camera = new mMatchCamera();
            MatchCamera.instance.SetCameraInterface(camera);
            MatchController.instance.SetInputPlayer(_Team_2.Midfielder_1.GetObject());

            MatchCamera.instance.ExitFaceOff();

            mMatchUI.instance._Pre_Game_T2_Abb.text = _Team_2.GetData()._Abbrevation;
        }

        mMatchUI.instance._Ping.gameObject.SetActive(true);

        mMatchUI.instance._Pre_Game_Ready_Panel.SetActive(true);



        // Online matches run four quarters.
        mMatchUI.instance._MAX_QUARTERS = 4;

        // Goalie calls stay off through pre-game; InitScene switches them back on for both teams.
        if (_Team_1 != null && _Team_1.GetAI() != null)
        {
            _Team_1.GetAI().do_Goalie_Calls = false;
        }

        if (_Team_2 != null && _Team_2.GetAI() != null)
        {
            _Team_2.GetAI().do_Goalie_Calls = false;
        }
    }

    public void LoadOtherPlayer ()
    {
    }

    public bool EarnsCoins ()
    {
        return true;
    }

    public mTeam GetLocalTeam ()
    {
        return _Team_1;
    }

    public mTeam GetVisitorTeam ()
    {
        return _Team_2;
    }


    /// <summary>
    /// Player ID 0 updates only team 1's AI and ID 1 only team 2's, so an ID other than 0 or 1
    /// updates neither.
    /// </summary>
    public void UpdateMatchInterface ()
    {
        //Team 1 Update
        if (_Team_1 != null && GameController.instance.GetPlayerID() == 0)
        {
            _Team_1.UpdateAI();
        }

        //Team 2 Update
        if (_Team_2 != null && GameController.instance.GetPlayerID() == 1)
        {
            _Team_2.UpdateAI();
        }

         if (MatchStateManager.instance.GetState() == MatchStateManager.Match_State.Face_Off_Struggle)
		{
			// During a face-off struggle, Space triggers the same action as clicking the right
			// joystick on the face-off UI.
			if (Input.GetKeyDown(KeyCode.Space))
			{
				mFaceOffUI.instance.ClickRJoystick();
			}
		}

        GameController.instance.EnableSideCount();

        // Shows Photon's current round-trip time as a raw number in the ping label.
        mMatchUI.instance._Ping.text = PhotonNetwork.networkingPeer.RoundTripTime.ToString();

        // Example: a pre-game goal at Time.time 10.0 triggers the reset on the first frame after
        // 11.5.
        if (hasScored && Time.time - scoredTimer > 1.5f)
        {
            hasScored = false;


            // In an online game, the ball is first zeroed and the reset RPC is sent to all
            // clients. After that, every client moves the ball to the visitor forward spot and
            // frees it.
            if ( GameController.instance.active_Interface.isOnlineGame() )
            {
                mBall.instance.transform.position = Vector3.zero;
                mBall.instance.network_View.RPC("NetworkResetBall", PhotonTargets.All);
            }

          
            mBall.instance.transform.position = MatchController.instance.Ball_Visitor_Forward.position;          
            mBallStateManager.instance.SetState(mBallStateManager.Ball_State.Free);
        }
    }

    /// <summary>
    /// Sets the face-off formation before reactivating every player, then rebuilds triangles after
    /// MatchController.InitScene. Each team takes the other as its default AI target, and the input
    /// player is chosen on this client's side.
    /// </summary>
    public void InitScene ()
    {
        _Team_1.GetAI().SetCurrentFormation(new mFormation(mFormationManager.instance.GetFormation("Face_Off_1"), _Team_1));
        _Team_2.GetAI().SetCurrentFormation(new mFormation(mFormationManager.instance.GetFormation("Face_Off_1"), _Team_2));

        for (int i = 0; i < _Team_1.player_List.Count; i++)
        {
            _Team_1.player_List[i].GetObject().gameObject.SetActive(true);
        }

        for (int i = 0; i < _Team_2.player_List.Count; i++)
        {
            _Team_2.player_List[i].GetObject().gameObject.SetActive(true);
        }

        MatchController.instance.InitScene();
        _Team_1.GetAI().BuildTriangles();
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


		// Puts the ball back at the start point with zero velocity.
		mBall.instance.transform.position = MatchController.instance.Ball_Start.transform.position;
		mBall.instance.rBody.velocity = Vector3.zero;

        mMatchUI.instance.UseShotClock = true;

        MatchStateManager.instance.SetPreGame();

        // Re-enables the goalie calls that Start turned off.
        _Team_1.GetAI().do_Goalie_Calls = true;
        _Team_2.GetAI().do_Goalie_Calls = true;


    }

    public bool isOnlineGame ()
    {
        return true;
    }

    /// <summary>
    /// A goal scored during pre-game is not counted. Only its time is recorded, once, for the
    /// delayed ball reset. In any other state the team ID is passed to the state manager to score
    /// the goal and run its follow-up.
    /// </summary>
    public void ScoreGoal (int team_ID)
    {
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
        MatchStateManager.instance.SetState(MatchStateManager.Match_State.Done);
    }

    public void ClearVisitorTeam ()
    {
        // Empties the player list but keeps the team object itself.
        _Team_2.player_List.Clear();
    }

    public void ClearLocalTeam ()
    {
        _Team_1.player_List.Clear();
    }
}
