using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Drives the whole match from Update: each frame it runs the handler for the current Match_State,
/// and the public Set/Enter methods move it between states. Only one instance is expected, and
/// Awake overwrites the static instance with the most recent one.
/// </summary>
public class MatchStateManager : MonoBehaviour {

    /// <summary>
    /// Seconds spent in the Scored state before the next face off starts. It is measured against
    /// Time.time, so it stretches with the time scale and halts while the game is paused.
    /// </summary>
    private static float SCORE_DELAY = 2.5f;
    /// <summary>
    /// Seconds allowed for both sides to submit their face off input before BreakFaceOff resolves
    /// it. It is measured on Match_Time, which uses unscaled time, so it keeps counting even when
    /// Time.timeScale is 0.
    /// </summary>
    private static float FACE_OFF_STRUGGLE_TIME = 1.5f;

    public enum Match_State
    {
        Start,
        Init,
        PreGame,
        Waiting,
        Playing,
        Done,
        Face_Off,
        Face_Off_Struggle,
        Face_Off_Free,
        Scored,
        Ball_Out_Of_Bounds,
        Ball_Out_Of_Bounds_Waiting,
        Paused,
        At_Menus
        
    }

    //Vars
    //--------------------------
    public float Match_Time;
    public static MatchStateManager instance;
    private float scored_Time_Stamp;
    private float face_Off_Struggle_Time_Stamp;
    /// <summary>
    /// Set from Time.time when the face off breaks. Case_Face_Off_Free compares against it with a
    /// 0.25 second window before the midfielders leave the struggle animation.
    /// </summary>
    private float face_Off_Free_Ball_Immunity_Time_Stamp;   //How long since the face off happend. Did somebody win or lose the ball?
                                                            //This one is for when the ball is available to pick up again
    private float out_Of_Bounds_Time_Stamp;
    /// <summary>
    /// Holds the team that scored last: 0 is local and 1 is visitor.
    /// </summary>
    private int _Score_ID;

    private Vector2 _Face_Off_Discharge_Dir = Vector2.zero;

    public Vector3 _Faceoff_Local_Dir = Vector3.zero;
    public Vector3 _Faceoff_Visitor_Dir = Vector3.zero;

    public Vector3 _Out_Of_Bounds_Position;

    public mPlayerControl _OutOfBounds_Target;
    public mPlayerControl _OutOfBounds_Defender;

    //Stats
    public int _Perfect_Shots, _Perfect_FaceOffs, _Perfect_Pokes;

    //------------------------------
    //General Use
    //-----------
    public bool isControlAvailable;
    
    /// <summary>
    /// These ready flags are only declared here. The start of an online match is gated on the
    /// room's MASTER_READY and CLIENT_READY custom properties.
    /// </summary>
    public bool isVisitorReady;
    public bool isLocalReady;

    //Preview
    /// <summary>
    /// pregame
    /// </summary>
    public bool pregameOutOfBounds;

    /// <summary>
    /// The pregame clock runs on Match_Time. Case_PreGame waits until 3 seconds have passed since
    /// pregameClockTime, then starts AI targeting.
    /// </summary>
    public bool isPregameClockTicking;
    public float pregameClockTime;

    //For FaceOffs
    public float _Faceoff_Local_Resolve_Val;
    /// <summary>
    /// A resolve value of 1 means no input has arrived yet, because EnterFaceOff resets both to 1.
    /// A lower value wins, and 0 from both sides is settled by midfielder STRENGTH.
    /// </summary>
    public float _Faceoff_Visitor_Resolve_Val;
    //--

    //The world live running state
    private Match_State _State;
    /// <summary>
    /// SetUnpaused restores this value. SetState overwrites it on every change, so any state change
    /// made while paused would make unpause return to Paused and not the state before it.
    /// </summary>
    private Match_State _Last_State; //Used for pausing (and coming out of)

    //For state transitions
    private bool isStateTransition;
    //------------------------------

    void Awake()
    {
        instance = this;
        _State = Match_State.Start;
        isControlAvailable = true;

        // Starts at the time since the level loaded. Update then adds unscaled delta every frame,
        // so Match_Time does not freeze while paused.
        Match_Time = Time.timeSinceLevelLoad;
    }

    void Start()
    {
        mSoundManager.instance.StartCrowdLoop();
    }

    public float GetMatchTime()
    {
        return Match_Time;
    }

    /// <summary>
    /// Repeat calls with the current state do nothing, which keeps _Last_State pointing at a
    /// different state. Player control is enabled only in Start and Playing and turned off in every
    /// other state.
    /// </summary>
    public void SetState(Match_State nState)
    {
        if (_State == nState) return;

        _Last_State = _State;
        _State = nState;
        
        if(_State == Match_State.Start || _State == Match_State.Playing)
        {
            isControlAvailable = true;
        }else
        {
            isControlAvailable = false;
        }
    }

    /// <summary>
    /// Reports whether this machine's own side has submitted face off data. Player 0 checks the
    /// local value and anyone else checks the visitor value. 1 is the "not received" marker.
    /// </summary>
    public bool IsFaceOffDataRecieved()
    {
        if(GameController.instance.GetPlayerID() == 0)
        {
            if (_Faceoff_Local_Resolve_Val == 1)
                return false;
            else
                return true;
        }
        else
        {
            if (_Faceoff_Visitor_Resolve_Val == 1)
                return false;
            else
                return true;
        }
        
    }

    public Match_State GetState()
    {
        return _State;
    }

    void Update()
    {
        // Unscaled, so face off and pregame timers keep running while Time.timeScale is 0.
        Match_Time += Time.unscaledDeltaTime;

        switch (_State)
        {
            case Match_State.Start: Case_Start(); break;
            case Match_State.Init: Case_Init(); break;
            case Match_State.Waiting: Case_Waiting(); break;
            case Match_State.Playing: Case_Playing(); break;
            case Match_State.Done: Case_Done(); break;

            case Match_State.Face_Off: Case_Face_Off(); break;
            case Match_State.Face_Off_Struggle: Case_Face_Off_Struggle(); break;
            case Match_State.Face_Off_Free: Case_Face_Off_Free(); break;
            case Match_State.Scored: Case_Scored(); break;

            case Match_State.Ball_Out_Of_Bounds: Case_OutOfBounds(); break;
            // Both out-of-bounds states share one handler. Ball_Out_Of_Bounds_Waiting is never set
            // here.
            case Match_State.Ball_Out_Of_Bounds_Waiting: Case_OutOfBounds(); break;

            case Match_State.PreGame: Case_PreGame(); break;
            case Match_State.Paused: Case_Paused(); break;

            case Match_State.At_Menus: Case_Menus(); break;
        }
    }

    /// <summary>
    /// Is protocals to initiate scoring the goal. Basically, the match is over. Just play out the animation but do not simulate match time
    /// </summary>
    /// <param name="team_ID"></param>
    public void MatchScoredProtocal(int team_ID)
    {
        UltimateJoystick.ResetJoystick("L_Joystick");

        mTeam local_Team = GameController.instance.active_Interface.GetLocalTeam();
        mTeam visitor_Team = GameController.instance.active_Interface.GetVisitorTeam();

        instance.StopAllActorMovementOneFrame();

        List<mPlayer> celebrators;
        List<mPlayer> reactors;
        if (team_ID == 0)
        {
            celebrators = local_Team.player_List;
            reactors = visitor_Team.player_List;
        }
        else
        {
            celebrators = visitor_Team.player_List;
            reactors = local_Team.player_List;
        }

        // Starts at the ball position and is replaced by the shooter's position below when a
        // shooting record with a shooter exists.
        Vector3 target_Center = mBall.instance.transform.position;

        //Go to the front of the goal and reset
        if (mBallStateManager.instance._Last_Shooting_Data != null && mBallStateManager.instance._Last_Shooting_Data._Shooter != null)
        {
            //Rand the number here to switch betwen TRIGGER_CHEERING_1, TRIGGER_CHEERING_2
            mBallStateManager.instance._Last_Shooting_Data._Shooter._Control.TriggerCelebrate(Random.Range(0, 2));

            target_Center = mBallStateManager.instance._Last_Shooting_Data._Shooter.transform.position;
        }
        else
        {
            //No shooter? not sure what to use for the center
        }

        SetCeleberation(celebrators, team_ID, target_Center);
        SetLoserReaction(reactors, team_ID);

    }

    /// <summary>
    /// Everyone on the scoring side takes the celebration movement state. Players standing on the
    /// far half of the field are skipped from repositioning. The shooter stays where he is, and the
    /// others move to 2 units from the shooter along their current bearing. For example, a player 6
    /// units east of the center ends up 2 units east of it.
    /// </summary>
    private void SetCeleberation(List<mPlayer> _Celebrators, int _Score_ID, Vector3 _Target_Center)
    {
        // Clears human input so the cutscene cannot be steered.
        MatchController.instance.SetInputPlayer(null);
        //Cheer and look at the goal
        mPlayerControl _Closest_Player_To_Ball = null;
        // 999 serves as "no candidate yet". _Closest_Player_To_Ball is tracked here but not used
        // afterwards.
        float _Ball_Distance = 999;

        for (int i = 0; i < _Celebrators.Count; i++)
        {
            //It's a cutscene. Make them show their body language
            _Celebrators[i].GetObject().movement_Manager.SetDefaultState(MovementStateManager.MOVE_STATE.GOAL_CELEBRATION);

            //Dont used goalies
            //Skip him. Only celebrate the scorer, not the goalie who was never there
            if ((_Score_ID == 0 && _Celebrators[i].GetObject().transform.position.x > 0) || (_Score_ID == 1 && _Celebrators[i].GetObject().transform.position.x < 0))
                continue;

            //Force move to go to the box
            if (mBallStateManager.instance._Last_Shooting_Data != null && _Celebrators[i].GetObject() == mBallStateManager.instance._Last_Shooting_Data._Shooter)
            {
                //He goes to the front and hagtels with the ball
                _Celebrators[i].GetBrain().TryMovePostGoal(_Celebrators[i].GetObject().transform.position);
            }
            else
            {
                //Just stop basically
                //============
                float _Local_Distance = Vector3.Distance(_Target_Center, _Celebrators[i].GetObject().transform.position);
                if (_Local_Distance < _Ball_Distance)
                {
                    _Ball_Distance = _Local_Distance;
                    _Closest_Player_To_Ball = _Celebrators[i].GetObject();
                }

                Vector3 targ_Pos = (_Celebrators[i].GetObject().transform.position - _Target_Center).normalized;
                // Puts the player 2 units out from the center on the line through his position. If
                // he stands exactly on the center, normalized returns zero and he is sent to the
                // center itself.
                targ_Pos = _Target_Center + (targ_Pos * 2);

                _Celebrators[i].GetBrain().TryMovePostGoal(targ_Pos);
            }
        }
    }

    /// <summary>
    /// The conceding team reacts. The one non-goalie closest to its own goalie, within 10 units,
    /// walks to 2 units from the goalie. Anyone within 4 units of the shooter is pushed to 5 units
    /// beyond the shooter.
    /// </summary>
    private void SetLoserReaction(List<mPlayer> _Reactors, int _Score_ID)
    {
        //Look around. Hands on their head. Shake their head next to the goalie
        //==
        Vector3 _Critter_Pos;
        if (_Score_ID == 0)
        {
            // A goal by team 0 means the visitor goalie conceded, so the reaction is centred on
            // that goalie.
            _Critter_Pos = GameController.instance.active_Interface.GetVisitorTeam().Goalie.GetObject().transform.position;
        }
        else
        {
            _Critter_Pos = GameController.instance.active_Interface.GetLocalTeam().Goalie.GetObject().transform.position;
        }

        MatchController.instance.SetInputPlayer(null);

        float _Ball_Distance = 999;
        mPlayerControl _Closest_Player_To_Ball = null;

        //Reactors
        for (int i = 0; i < _Reactors.Count; i++)
        {
            //It's a cutscene. Make them show their body language
            _Reactors[i].GetObject().movement_Manager.SetDefaultState(MovementStateManager.MOVE_STATE.GOAL_CELEBRATION);

            //Dont assign the goalies
            //Skip him. Only celebrate the scorer, not the goalie who was never there
            if ((_Score_ID == 0 && _Reactors[i].GetObject().transform.position.x > 0) || (_Score_ID == 1 && _Reactors[i].GetObject().transform.position.x < 0))
                continue;

            if (_Reactors[i].GetFormationPosition() == mFormationManager.Position_Names.Goalie)
                continue;

            //so th player can look at the shooter
            float _Local_Distance = Vector3.Distance(_Critter_Pos, _Reactors[i].GetObject().transform.position);
            
            // A candidate only counts if he is within 10 units of the goalie. If no one is that
            // close, nobody walks to the goalie.
            if(_Local_Distance < 10 && _Local_Distance < _Ball_Distance)
            {
                _Ball_Distance = _Local_Distance;
                _Closest_Player_To_Ball = _Reactors[i].GetObject();
            }

            //Move the other players far away
            if (mBallStateManager.instance._Last_Shooting_Data != null
                && mBallStateManager.instance._Last_Shooting_Data._Shooter != null
                && Vector3.Distance(mBallStateManager.instance._Last_Shooting_Data._Shooter.transform.position, _Reactors[i].GetObject().transform.position) < 4)
            {
                Vector3 targ_Pos = (mBallStateManager.instance._Last_Shooting_Data._Shooter.transform.position - _Reactors[i].GetObject().transform.position).normalized;
                // The direction points from the reactor toward the shooter, so the target lands 5
                // units past the shooter on the far side, not away from him.
                targ_Pos = mBallStateManager.instance._Last_Shooting_Data._Shooter.transform.position + (targ_Pos * 5);

                _Reactors[i].GetBrain().TryMovePostGoal(targ_Pos);
            }
        }

        //Get the other team's goalie
        //============
        if (_Closest_Player_To_Ball != null)
        {
            //Just the closest guy
            Vector3 targ_Pos = (_Closest_Player_To_Ball.transform.position - _Critter_Pos).normalized;
            targ_Pos = _Critter_Pos + (targ_Pos * 2);

            _Closest_Player_To_Ball.GetPlayer().GetBrain().TryMovePostGoal(targ_Pos);
        }
        
    }


    /// <summary>
    /// Is protocals for setting up a new face off. Make the goalies reset. Restart the match time and reset the scores.
    /// </summary>
    /// <param name="_Team_ID"></param>
    public void ScoredGoal(int _Team_ID)
    {

        SetState(Match_State.Scored);
        scored_Time_Stamp = Time.time;
        _Score_ID = _Team_ID;
        MatchController.instance.ResetButtonStates();

        ResetAllMovementState();

        //Calculate the stats
        if (_Team_ID == 0)
        {
            MatchController.instance._Local_Score++;
            // The goal is credited to last_Owner, the last player who held the ball before it went
            // in.
            GameController.instance.active_Interface.GetLocalTeam()._Team_Stats.AddScores(mBall.instance.last_Owner, null);
        }
        else
        {
            MatchController.instance._Visitor_Score++;
            GameController.instance.active_Interface.GetVisitorTeam()._Team_Stats.AddScores(mBall.instance.last_Owner, null);
        }

        if(_Team_ID == GameController.instance.GetPlayerID())
        {
            mMatchUI.instance.AddCoins("Scored Goal!", 5);
        }
        

        //Boom with sound effect manager
        //===========
        mSoundManager.instance.TriggerScoreSFX();
    }

    private void Case_Scored()
    {
        //Check for timer
        //=============
        if ((Time.time - scored_Time_Stamp) >= SCORE_DELAY)
        {
            EnterFaceOff();
        }
    }

    /// <summary>
    /// Is protocals to set up an out of bounds. Find some one to pick up the ball. (closest player most likely)
    /// </summary>
    public void SetOutOfBounds()
    {
        if (GameController.instance.active_Interface.isOnlineGame())
        {
            if (PhotonNetwork.isMasterClient)
            {
                //Master client gets to determine the outcomes
                ActivateOutOfBounds();

                // The formation position enum is cast to int so it can travel over the RPC. The
                // receiver has to map it back against the team given by _Player_ID.
                int _Player_ID = -1, _Target_ID = -1, _Defender_ID = -1;

                if (_OutOfBounds_Target != null)
                {
                    _Target_ID = (int)_OutOfBounds_Target.GetPlayer().GetFormationPosition();
                    _Player_ID = _OutOfBounds_Target.GetPlayer()._Team.GetID();
                }
                if(_OutOfBounds_Defender != null)
                {
                    _Defender_ID = (int)_OutOfBounds_Defender.GetPlayer().GetFormationPosition();
                }

                //send to the cielnts the out of bounds params
                mBall.instance.network_View.RPC("NetworkOutOfBounds", PhotonTargets.Others, _Player_ID, _Target_ID, _Defender_ID, _Out_Of_Bounds_Position);
            }
        }
        else
        {
            StopAllActorMovementOneFrame();
            ActivateOutOfBounds();
            GameController.instance.active_Interface.GetVisitorTeam().GetAI().SetToRandomFormation();
        }
    }

    /// <summary>
    /// Frees the ball and picks the nearest non-goalie on each team. If only one team has a
    /// candidate, that player simply picks the ball up. Otherwise one becomes the restart target
    /// and the other the defender, and the ball is placed 1 unit toward the origin from its current
    /// spot, clamped 1 unit inside the stadium bounds.
    /// </summary>
    public void ActivateOutOfBounds()
    {
        Debug.Log("activated anyway");
        MatchController.instance.ResetButtonStates();

        ResetAllMovementState();

        //Reset ball and make sure it is free
        mBall.instance.rBody.velocity = Vector3.zero;
        mBallStateManager.instance.SetState(mBallStateManager.Ball_State.Free);

        mPlayerControl _Local_Closest = null;
        mPlayerControl _Visitor_Closest = null;

        List<mPlayer> _Members = new List<mPlayer>();

        //return non goalies
        List<mPlayer> _Visitor_Team = GameController.instance.active_Interface.GetVisitorTeam().player_List;
        for (int i = 0; i < _Visitor_Team.Count; i++)
        {
            if (_Visitor_Team[i].GetFormationPosition() == mFormationManager.Position_Names.Goalie)
                continue;

            _Members.Add(_Visitor_Team[i]);
        }

        // FindClosestPlayerToBall is only called with a non-empty list. The list is cleared so it
        // can be reused for the local team.
        if (_Members.Count != 0)
        {
            _Visitor_Closest = mMathConstants.FindClosestPlayerToBall(_Members).GetObject();
            _Members.Clear();
        }

        //local team
        List<mPlayer> _Local_Team = GameController.instance.active_Interface.GetLocalTeam().player_List;
        for (int i = 0; i < _Local_Team.Count; i++)
        {
            if (_Local_Team[i].GetFormationPosition() == mFormationManager.Position_Names.Goalie)
                continue;

            _Members.Add(_Local_Team[i]);
        }

        if (_Members.Count != 0)
            _Local_Closest = mMathConstants.FindClosestPlayerToBall(_Members).GetObject();


        //Only one team has a candidate, give it the ball
        if (_Visitor_Closest == null)
        {
            mBall.instance.TryPickUpBall(_Local_Closest);
            return;
        }
        else if (_Local_Closest == null) 
        {
            mBall.instance.TryPickUpBall(_Visitor_Closest);
            return;
        }

        //Assign the guys, based on the last owner's team
        if(mBallStateManager.instance.GetLastBoundsState() == mBallStateManager.Ball_State.Passing)
        {
            if(mBall.instance.last_Owner.GetPlayer()._Team.GetID() == 0)
            {
                _OutOfBounds_Target = _Visitor_Closest;
                _OutOfBounds_Defender = _Local_Closest;
            }
            else
            {
                _OutOfBounds_Target = _Local_Closest;
                _OutOfBounds_Defender = _Visitor_Closest;
            }

        }else if (Vector3.Distance(_Local_Closest.transform.position, mBall.instance.transform.position) <= Vector3.Distance(_Visitor_Closest.transform.position, mBall.instance.transform.position))
        {
            _OutOfBounds_Target = _Local_Closest;
            _OutOfBounds_Defender = _Visitor_Closest;
        }
        else
        {
            _OutOfBounds_Target = _Visitor_Closest;
            _OutOfBounds_Defender = _Local_Closest;
        }

        //OK, this is the important part. First setup the match station, then fint the gtoubd item and set it to this point
        SetState(Match_State.Ball_Out_Of_Bounds);

        // Pulls the ball 1 unit back along the line toward the field origin. For example, a ball
        // at (20, 0, 0) becomes (19, 0, 0) before clamping.
        _Out_Of_Bounds_Position = mBall.instance.transform.position - (mBall.instance.transform.position.normalized * 1);

        //Keep the out of bounds position inside the stadium
        if (_Out_Of_Bounds_Position.x > mConstants.STADIUM_HIGH_X - 1)
        {
            _Out_Of_Bounds_Position = new Vector3(mConstants.STADIUM_HIGH_X - 1.0f, 0, _Out_Of_Bounds_Position.z);
        }
        if (_Out_Of_Bounds_Position.x < mConstants.STADIUM_LOW_X + 1)
        {
            _Out_Of_Bounds_Position = new Vector3(mConstants.STADIUM_LOW_X + 1.0f, 0, _Out_Of_Bounds_Position.z);
        }

        if (_Out_Of_Bounds_Position.z > mConstants.STADIUM_HIGH_Z - 1)
        {
            _Out_Of_Bounds_Position = new Vector3(_Out_Of_Bounds_Position.x, 0, mConstants.STADIUM_HIGH_Z - 1.0f);
        }
        if (_Out_Of_Bounds_Position.z < mConstants.STADIUM_LOW_Z + 1)
        {
            _Out_Of_Bounds_Position = new Vector3(_Out_Of_Bounds_Position.x, 0, mConstants.STADIUM_LOW_Z + 1.0f);
        }

        _OutOfBounds_Target.movement_Manager.SetDefaultState(MovementStateManager.MOVE_STATE.STANDARD);
        _OutOfBounds_Defender.movement_Manager.SetDefaultState(MovementStateManager.MOVE_STATE.STANDARD);

        //Set it into place now
        mBall.instance.transform.position = _Out_Of_Bounds_Position;

        mSoundManager.instance.PlayOutOfBoundsWhistle();
    }

    /// <summary>
    /// The pregame version of the restart placement. It uses the same pull-back and clamps, then
    /// frees the ball and stops it, but assigns no players and makes no state change.
    /// </summary>
    public void SetPreGameOutOfBounds()
    {
        Vector3 pos = mBall.instance.transform.position - (mBall.instance.transform.position.normalized * 1);

        //Keep the out of bounds position inside the stadium
        if (pos.x > mConstants.STADIUM_HIGH_X - 1)
        {
            pos = new Vector3(mConstants.STADIUM_HIGH_X - 1.0f, 0, pos.z);
        }
        if (pos.x < mConstants.STADIUM_LOW_X + 1)
        {
            pos = new Vector3(mConstants.STADIUM_LOW_X + 1.0f, 0, pos.z);
        }

        if (pos.z > mConstants.STADIUM_HIGH_Z - 1)
        {
            pos = new Vector3(pos.x, 0, mConstants.STADIUM_HIGH_Z - 1.0f);
        }
        if (pos.z < mConstants.STADIUM_LOW_Z + 1)
        {
            pos = new Vector3(pos.x, 0, mConstants.STADIUM_LOW_Z + 1.0f);
        }

        mBall.instance.transform.position = pos;

        mBallStateManager.instance.SetState(mBallStateManager.Ball_State.Free);
        mBall.instance.rBody.velocity = Vector3.zero;
    }

    //Called by ref
    public void SetOutOfBoundsFromPenalty()
    {
        MatchController.instance.ResetButtonStates();

        ResetAllMovementState();

        if(mBall.instance.owner == null)
        {
            Debug.Log("Ball not owned! Cant penalty");
            return;
        }

        // The team opposite the owner is the one penalized: if the owner is on team 0, the visitor
        // team is penalized, and otherwise the local team is.
        mTeam _Penalized_Team = GameController.instance.active_Interface.GetLocalTeam();//Find who commited the penalty

        if (mBall.instance.owner.GetPlayer()._Team.GetID() == 0)
            _Penalized_Team = GameController.instance.active_Interface.GetVisitorTeam();

        StopAllActorMovementOneFrame();

        //Throw the ball opposite of the incoming ball
        SetState(Match_State.Ball_Out_Of_Bounds);

        //Find closest bounds in order to determine bounce direction
        mBallStateManager.instance.SetState(mBallStateManager.Ball_State.Dropped);


        // The remaining distance to the high bounds is computed from absolute values, which
        // assumes the stadium is symmetric about the origin. A larger xDif means the z line is
        // nearer, so the ball goes out over a z line.
        float xDif = Mathf.Abs(mConstants.STADIUM_HIGH_X) - Mathf.Abs(mBall.instance.transform.position.x);
        float zDif = Mathf.Abs(mConstants.STADIUM_HIGH_Z) - Mathf.Abs(mBall.instance.transform.position.z);

        mBall.instance.ReleaseBall();
        mBall.instance.rBody.velocity = Vector3.zero;

        if (xDif > zDif)
        {
            if(mBall.instance.transform.position.z > 0)
            {
                _Out_Of_Bounds_Position = new Vector3(mBall.instance.transform.position.x, 0.1f, mConstants.STADIUM_HIGH_Z);
                // The stored restart point sits on the boundary at y 0.1, and the ball itself is
                // placed 1 unit beyond it.
                mBall.instance.transform.position = _Out_Of_Bounds_Position + new Vector3(0, 0, 1);
            }else
            {
                _Out_Of_Bounds_Position = new Vector3(mBall.instance.transform.position.x, 0.1f, mConstants.STADIUM_LOW_Z);
                mBall.instance.transform.position = _Out_Of_Bounds_Position + new Vector3(0, 0, -1);
            }
            
        }
        else
        {
            if (mBall.instance.transform.position.x > 0)
            {
                _Out_Of_Bounds_Position = new Vector3(mConstants.STADIUM_HIGH_X, 0.1f, mBall.instance.transform.position.z);
                mBall.instance.transform.position = _Out_Of_Bounds_Position + new Vector3(1, 0, 0);
            }else
            {
                _Out_Of_Bounds_Position = new Vector3(mConstants.STADIUM_LOW_X, 0.1f, mBall.instance.transform.position.z);
                mBall.instance.transform.position = _Out_Of_Bounds_Position + new Vector3(-1, 0, 0);
            }
        }

        //==========
        //Find the closest player of the penalized team
        mPlayerControl _Closest_Ex = null;
        float _Ball_Distance = 999;
        for (int i = 0; i < _Penalized_Team.player_List.Count; i++)
        {
            if (_Penalized_Team.player_List[i].GetFormationPosition() == mFormationManager.Position_Names.Goalie)
                continue;

            float temp_Distance = Vector3.Distance(_Penalized_Team.player_List[i].GetObject().transform.position, _Out_Of_Bounds_Position);
            if (temp_Distance < _Ball_Distance)
            {
                _Ball_Distance = temp_Distance;
                _Closest_Ex = _Penalized_Team.player_List[i].GetObject();
            }
        }


        // If the penalized team has no non-goalie, _Closest_Ex is null and the next line throws.
        _OutOfBounds_Target = _Closest_Ex;
        _OutOfBounds_Defender = _Closest_Ex.GetPlayer().GetBrain().GetAITarget().GetObject();

        int id_1 = -1;
        int id_2 = -1;
        int id_3 = -1;
        if (_OutOfBounds_Target != null)
        {
            id_2 = (int)_OutOfBounds_Target.GetPlayer().GetFormationPosition();
            id_1 = _OutOfBounds_Target.GetPlayer()._Team.GetID();
        }
        if (_OutOfBounds_Defender != null)
        {
            id_3 = (int)_OutOfBounds_Defender.GetPlayer().GetFormationPosition();
        }

        //Send to clients
        if (GameController.instance.active_Interface.isOnlineGame())
        {
            // This RPC carries the same fields as NetworkOutOfBounds (team, target index, defender
            // index, position), with -1 where a player is missing.
            mBall.instance.network_View.RPC("NetWorkPenaltyBounds", PhotonTargets.Others, id_1, id_2, id_3, _Out_Of_Bounds_Position);
        }

        GameController.instance.active_Interface.GetVisitorTeam().GetAI().SetToRandomFormation();

        //Toot toot
        mSoundManager.instance.PlayOutOfBoundsWhistle();
    }

    public Vector3 GetOutOfBoundsPosition()
    {
        return _Out_Of_Bounds_Position;
    }

    /// <summary>
    /// Waits until the target gets within 0.2 units of the restart spot. Then the defender gets
    /// human input if he belongs to this machine, and the ball is given to the target, but only
    /// offline or on the master. Play resumes once anyone owns the ball.
    /// </summary>
    private void Case_OutOfBounds()
    {
        //Move the closer guy into position
        //The goal here is to set a target to the closelt guy. Once there, set out of bounds
        if(Vector3.Distance(_Out_Of_Bounds_Position, _OutOfBounds_Target.transform.position) < 0.2f)
        {
            //Set the input if the player
            if(_OutOfBounds_Defender.GetPlayer()._Team.GetID() == GameController.instance.GetPlayerID())
            {
                MatchController.instance.SetInputPlayer(_OutOfBounds_Defender);
            }

            //Set ball into the hands
            if (!GameController.instance.active_Interface.isOnlineGame() || PhotonNetwork.isMasterClient)
            {
                mBall.instance.ForceBallChange(_OutOfBounds_Target);
            }
        }

        if(mBall.instance.owner != null)
        {
            SetState(Match_State.Playing);
        }
    }

    /// <summary>
    /// AdvanceQuarter runs first, so QUARTER already holds the new number. Quarters 1 to 4 resume
    /// with a face off, and anything later does nothing here.
    /// </summary>
    public void StartNewQuarter()
    {
        mMatchUI.instance.AdvanceQuarter();

        if (mMatchUI.instance.QUARTER <= 4)
        {
            //RESUME Play. But first, go to faceoffs
            mMatchUI.instance._Playing_Container.SetActive(true);
            mMatchUI.instance._Joysticks.SetActive(true);
            EnterFaceOff();
        }
    }

    /// <summary>
    /// Is protocals to set up the faceoff 
    /// </summary>
    public void EnterFaceOff()
    {
        mBall.instance.ReleaseBall();
        // isStateTransition is set here but never read.
        isStateTransition = true;
        SetState(Match_State.Face_Off);
        ResetAllMovementState();
        MatchController.instance.ResetButtonStates();
        //Place the camera into the stance
        MatchCamera.instance.EnterFaceOff();

        //Show prompts
        mFaceOffUI.instance.Enable();

        //Place all other guys into position. Make the interface guys center. Subscribe any pressed buttons exit the actor to the faceoff interface. 

        mBallStateManager.instance.MakeFaceOff();

        //Disable everyone from proir movement manager states (loose ball)
        mBall.instance.transform.position = MatchController.instance.Ball_Start.position;
        
        mBall.instance.rBody.velocity = new Vector3(0, 0, 0);
        mBall.instance.ResetData();
        //Place in position through formation infomation and allow it to run again

        //Set the formation
        GameController.instance.active_Interface.GetLocalTeam().GetAI().SetCurrentFormation(new mFormation(mFormationManager.instance.GetFormation("Face_Off_1"), GameController.instance.active_Interface.GetLocalTeam()), false);
        GameController.instance.active_Interface.GetLocalTeam().GetAI().MakeFaceOff();

        GameController.instance.active_Interface.GetVisitorTeam().GetAI().SetCurrentFormation(new mFormation(mFormationManager.instance.GetFormation("Face_Off_1"), GameController.instance.active_Interface.GetVisitorTeam()), false);
        GameController.instance.active_Interface.GetVisitorTeam().GetAI().MakeFaceOff();

        //Force everyone to go there
        GameController.instance.active_Interface.GetLocalTeam().MoveToFormationPosition();
        GameController.instance.active_Interface.GetVisitorTeam().MoveToFormationPosition();

        GameController.instance.active_Interface.GetLocalTeam().Midfielder_1.GetObject().stateManager.SetFaceOff();
        GameController.instance.active_Interface.GetVisitorTeam().Midfielder_1.GetObject().stateManager.SetFaceOff();

        //Local version
        _Faceoff_Local_Resolve_Val = 1;
        _Faceoff_Visitor_Resolve_Val = 1;

        for (int i = 0; i < GameController.instance.active_Interface.GetLocalTeam().player_List.Count; i++)
        {
            //Restore all stamina at the halves
            GameController.instance.active_Interface.GetLocalTeam().player_List[i]._Data._Current_Stamina = GameController.instance.active_Interface.GetLocalTeam().player_List[i]._Data._Max_Stamina;
            GameController.instance.active_Interface.GetLocalTeam().player_List[i].GetObject()._TIME_SINCE_LAST_STAM_HIT = 0;
        }
        for (int i = 0; i < GameController.instance.active_Interface.GetVisitorTeam().player_List.Count; i++)
        {
            GameController.instance.active_Interface.GetVisitorTeam().player_List[i]._Data._Current_Stamina = GameController.instance.active_Interface.GetVisitorTeam().player_List[i]._Data._Max_Stamina;
            GameController.instance.active_Interface.GetVisitorTeam().player_List[i].GetObject()._TIME_SINCE_LAST_STAM_HIT = 0;
        }

        //Loop goal celebrate if needed
        if (mBallStateManager.instance._Last_Shooting_Data != null && mBallStateManager.instance._Last_Shooting_Data._Shooter != null)
        {
            mBallStateManager.instance._Last_Shooting_Data._Shooter._Control.EndCelebrate();
        }

        //Allow just the local machine to play. Sfake input
        if(!GameController.instance.active_Interface.isOnlineGame() || GameController.instance.GetPlayerID() == 0)
        {
            MatchController.instance.SetInputPlayer(GameController.instance.active_Interface.GetLocalTeam().Midfielder_1.GetObject());
        }
        else
        {
            MatchController.instance.SetInputPlayer(GameController.instance.active_Interface.GetVisitorTeam().Midfielder_1.GetObject());
        }

        //Offset the positions
        GameController.instance.active_Interface.GetLocalTeam().Midfielder_1.GetObject().gameObject.transform.position += new Vector3(-0.3f, 0, -0.75f);
        GameController.instance.active_Interface.GetVisitorTeam().Midfielder_1.GetObject().gameObject.transform.position += new Vector3(0.2f, 0, 0.75f);

        mSoundManager.instance.PlayFaceOffChant();
    }

    /// <summary>
    /// When the ball has been release. The players might step towards the ball.
    /// </summary>
    public void SetFaceOffStruggle()
    {
        SetState(Match_State.Face_Off_Struggle);
        // Uses Match_Time, so the struggle window keeps counting while time is scaled.
        face_Off_Struggle_Time_Stamp = GetMatchTime();

        GameController.instance.active_Interface.GetLocalTeam().Midfielder_1.GetObject().stateManager.SetFaceOffStruggle();
        GameController.instance.active_Interface.GetVisitorTeam().Midfielder_1.GetObject().stateManager.SetFaceOffStruggle();

        // The midfielders are rotated on top of their current angles. Repeated calls would keep
        // adding 25 degrees.
        GameController.instance.active_Interface.GetLocalTeam().Midfielder_1.GetObject().gameObject.transform.eulerAngles += new Vector3(0, 25, 0);
        GameController.instance.active_Interface.GetVisitorTeam().Midfielder_1.GetObject().gameObject.transform.eulerAngles += new Vector3(0, 25, 0);

        mVisualMeter.instance.SetFaceOffbar();

        mSoundManager.instance.PlayFaceOffWhistle();
    }

    /// <summary>
    /// All players have the chance to manipulate the FaceOff. AI just output results and let local calculations actually determine who wins
    /// </summary>
    private void Case_Face_Off_Struggle()
    {

        // Offline, the visitor AI submits once, at least 1 second into the struggle. The check
        // that the value is still 1 stops it from submitting twice. Online, the visitor's data has
        // to arrive over the network.
        if (GameController.instance.active_Interface.isOnlineGame() == false)
        {
            //Make the AI take its turn
            if (_Faceoff_Visitor_Resolve_Val == 1 && (GetMatchTime() - face_Off_Struggle_Time_Stamp) >= 1)
            {
                //Simulate user
                Vector3 _Dir = Vector3.zero;

                float x;
                float z;

                if (Random.Range(0, 2) == 0)
                {
                    // Random.Range with float arguments includes both ends. Here x lies in -1 to
                    // -0.5 and z = 1 - |x|, which lies in 0 to 0.5.
                    x = Random.Range(-1, -0.5f);//2 leter to far on x should only happen on odd instances/high pressure
                    z = 1 - Mathf.Abs(x);
                }
                else
                {
                    // With the bounds reversed, Unity still returns a value between 0.2 and 1.
                    x = Random.Range(1, 0.2f);//2 leter to far on x should only happen on odd instances/high pressure
                    z = Random.Range(-0.25f, 0.25f);
                }

                if (Random.Range(0, 2) == 1)
                    z *= -1;

                //Play with accuracy, stengths, and pressure 

                int _Difficulty = 0;
                switch(GameController.instance.active_Interface.GetVisitorTeam().GetData()._diffuculty)
                {
                    case mTeamData.DIFFICULTY.REALLY_EASY:
                        _Difficulty = 15;
                        break;
                    case mTeamData.DIFFICULTY.EASY:
                        _Difficulty = 25;
                        break;
                    case mTeamData.DIFFICULTY.MEDIUM:
                        _Difficulty = 40;
                        break;
                    case mTeamData.DIFFICULTY.HARD:
                        _Difficulty = 55;
                        break;
                    case mTeamData.DIFFICULTY.VERY_HARD:
                        _Difficulty = 65;
                        break;
                }

                float _Total = 0;
                // The int overload gives 0 to 100. A roll at or below _Difficulty keeps _Total at
                // 0, the best result. For example, on MEDIUM (40) a roll of 70 gives a value from
                // 0.01 up to 0.59, since the int upper bound 60 is excluded.
                if (Random.Range(0, 101) > _Difficulty)
                {
                    _Total = Random.Range(1, 100 - _Difficulty) / 100.0f;
                }


                SetFaceOffResolveData(1, new Vector2(x, z), _Total);
            }
        }//Visiotr Network has to wait though

        // Resolves the face off 1.5 seconds after the struggle starts, whether or not both sides
        // have submitted.
        if (GetMatchTime() - face_Off_Struggle_Time_Stamp >= FACE_OFF_STRUGGLE_TIME)
        {
            BreakFaceOff();
        }


        MatchInputManager.instance.UpdateInput();
    }

    /// <summary>
    /// A id 0 parameter is the local player while 1 is the visitor
    /// </summary>
    /// <param name="p_ID"></param>
    /// <param name="_Dir"></param>
    /// <param name="_Dist"></param>
    public void SetFaceOffResolveData(int p_ID,Vector2 _Dir,float _Dist)
    {
        // The shared discharge direction is overwritten by whichever side submits last.
        _Face_Off_Discharge_Dir = _Dir;

        if (p_ID == GameController.instance.GetPlayerID())
        {
            mVisualMeter.instance.SetFaceoffComplete();

            // A perfect face off means the meter reads exactly 0 distance from centre, and it pays
            // 5 coins.
            if(mVisualMeter.instance._Dist_From_Center == 0)
            {
                _Perfect_FaceOffs++;
                mMatchUI.instance.AddCoins("Perfect Face Off!", 5);
            }
        }

        if (p_ID == 0)//Local Player
        {
            instance._Faceoff_Local_Resolve_Val = _Dist;
            _Faceoff_Local_Dir = _Dir;
        }
        else
        {
			instance._Faceoff_Visitor_Resolve_Val = _Dist;
			_Faceoff_Visitor_Dir = _Dir;
        }


        if (GameController.instance.active_Interface.isOnlineGame() && p_ID == GameController.instance.GetPlayerID()) 
        {
            mBall.instance.network_View.RPC("SetFaceoffData", PhotonTargets.Others, p_ID, _Dir, _Dist);//Click down, just like a normal pass
        }
    }

    /// <summary>
    /// Parts of this actually seem to be called multiple times
    /// </summary>
    private void BreakFaceOff()
    {
        //Now the ball is out right now, but nobody can pickup it up yet
        SetState(Match_State.Face_Off_Free);
        face_Off_Free_Ball_Immunity_Time_Stamp = Time.time;
        mBallStateManager.instance.EndFaceOff();
        MatchCamera.instance.ExitFaceOff();
        mFaceOffUI.instance.Disable();
        mVisualMeter.instance.SetFaceoffComplete();

        //To breifly cover up the condition where somehow both players could have a null value
        if (_Faceoff_Local_Resolve_Val == 0 && _Faceoff_Visitor_Resolve_Val == 0)
        {
            //Strength will be a direct influence
            if (GameController.instance.active_Interface.GetLocalTeam().Midfielder_1._Data.STRENGTH > GameController.instance.active_Interface.GetVisitorTeam().Midfielder_1._Data.STRENGTH)
            {
                DischargeBall(_Faceoff_Local_Dir);
                GameController.instance.active_Interface.GetLocalTeam()._Team_Stats._Face_Offs_Won++;

                if(GameController.instance.GetPlayerID() == 0)
                {
                    mMatchUI.instance.AddCoins("Face Off Win!", 5);
                }

                Debug.Log("more!");
            }
            else
            {
                DischargeBall(_Faceoff_Visitor_Dir);
                GameController.instance.active_Interface.GetVisitorTeam()._Team_Stats._Face_Offs_Won += 1;

                if (GameController.instance.GetPlayerID() == 1)
                {
                    mMatchUI.instance.AddCoins("Face Off Win!", 5);
                }
            }
        }
        else if (_Faceoff_Local_Resolve_Val < _Faceoff_Visitor_Resolve_Val)//Local player wins
        {
            DischargeBall(_Faceoff_Local_Dir);
            GameController.instance.active_Interface.GetLocalTeam()._Team_Stats._Face_Offs_Won++;
            if (GameController.instance.GetPlayerID() == 0)
            {
                mMatchUI.instance.AddCoins("Face Off Win!", 5);
            }
        }
        else if (_Faceoff_Visitor_Resolve_Val < _Faceoff_Local_Resolve_Val)//Visitor wins
        {
            DischargeBall(_Faceoff_Visitor_Dir);
            GameController.instance.active_Interface.GetVisitorTeam()._Team_Stats._Face_Offs_Won += 1;
            if (GameController.instance.GetPlayerID() == 1)
            {
                mMatchUI.instance.AddCoins("Face Off Win!", 5);
            }
        }
        else//Both guys win, as in, nobody loses
        {

        }

        //Trigger animations
        GameController.instance.active_Interface.GetLocalTeam().Midfielder_1.GetObject()._Control.TriggerExitFaceOff();
        GameController.instance.active_Interface.GetVisitorTeam().Midfielder_1.GetObject()._Control.TriggerExitFaceOff();
    }

    private void DischargeBall(Vector2 _Dir)
    {
        // Adds to the current velocity: a unit input direction produces a 15 units per second
        // impulse on the XZ plane.
        mBall.instance.rBody.velocity += new Vector3(_Dir.x, 0, _Dir.y) * 15;
    }

    private void Case_Face_Off()
    {
        MatchInputManager.instance.UpdateInput();
    }

    /// <summary>
    /// After 0.25 seconds, both midfielders are released from the struggle animation. Play starts
    /// once someone owns the ball or the ball passes x = ±18.5.
    /// </summary>
    private void Case_Face_Off_Free()
    {

        //Allow one guy to pick up the ball. He is in control til someone else gets it
        if (Time.time - face_Off_Free_Ball_Immunity_Time_Stamp >= 0.25f)
        {
            //end the animation
            if(GameController.instance.active_Interface.GetLocalTeam().Midfielder_1.GetObject().stateManager.getState() == mPlayerStateManager.mPlayerState.Face_Off_Struggle)
            {
                GameController.instance.active_Interface.GetLocalTeam().Midfielder_1.GetObject().stateManager.EndFaceOff();
            }

            if (GameController.instance.active_Interface.GetVisitorTeam().Midfielder_1.GetObject().stateManager.getState() == mPlayerStateManager.mPlayerState.Face_Off_Struggle)
            {
                GameController.instance.active_Interface.GetVisitorTeam().Midfielder_1.GetObject().stateManager.EndFaceOff();
            }
        }

        MatchInputManager.instance.UpdateInput();
        if (mBall.instance.owner != null)
        {
            SetState(Match_State.Playing);
        }else  if(mBall.instance.transform.position.x >= 18.5f || mBall.instance.transform.position.x <= -18.5f)
        {
            SetState(Match_State.Playing);
        }
    }

    //Collect the seed from the opponent, set your seed, then launch into init
    private void Case_Start()
    {
        MatchInputManager.instance.UpdateInput();

        // While the pregame restart is pending, only the master client eases the ball toward the
        // spot, covering 20% of the remaining distance each frame. The flag clears within 0.5
        // units. Non-masters wait here and never reach the ready check.
        if (pregameOutOfBounds)
        {
            if (GameController.instance.active_Interface.isOnlineGame())
            {
                if (PhotonNetwork.isMasterClient)
                {
                    mBall.instance.transform.position = Vector3.Lerp(mBall.instance.transform.position, _Out_Of_Bounds_Position, 0.2f);

                    if (Vector3.Distance(mBall.instance.transform.position, _Out_Of_Bounds_Position) < 0.5f)
                        pregameOutOfBounds = false;
                }
                
            }
            return;
        }

        //Online check (the room is gone once the player has left it)
        if (GameController.instance.active_Interface.isOnlineGame() && PhotonNetwork.room != null && (int)PhotonNetwork.room.CustomProperties[mConnectionManager.MASTER_READY] == 1 && (int)PhotonNetwork.room.CustomProperties[mConnectionManager.CLIENT_READY] == 1)
        {
            mMatchUI.instance._Pre_Game_Ready_Panel.gameObject.SetActive(false);
            SetState(Match_State.Init);
        }
    }

    //Set the players. Have duel personalities be in the identity / properties, and have them both store different pieces. Local v Visitor
    //Do a little object math to get where everything as supposed to be, 
    private void Case_Init()
    {
        // This runs every frame while in Init, so InitScene is expected to move the state on.
        GameController.instance.active_Interface.InitScene();

        _Perfect_Shots = _Perfect_FaceOffs = _Perfect_Pokes = 0;
    }

    public void SetPregameTime(float _Stamp)
    {
        // Both setters go through the static instance, not this object.
        MatchStateManager.instance.isPregameClockTicking = true;
        MatchStateManager.instance.pregameClockTime = _Stamp;
    }

    public void SetPreGame()
    {
        SetState(Match_State.PreGame);
        mMatchUI.instance.OpenPlayerInfoUI();
        mMatchUI.instance._Joysticks.SetActive(false);

        mMatchUI.instance._Playing_Container.SetActive(false);

        //Player with ID 0 Sets the timer
        if (GameController.instance.GetPlayerID() == 0)
        {
            SetPregameTime(GetMatchTime());
        }

        if(GameController.instance.active_Interface.isOnlineGame() && PhotonNetwork.isMasterClient)
        {
            mBall.instance.network_View.RPC("SetPregameTimer", PhotonTargets.Others, MatchStateManager.instance.GetMatchTime());
        }
    }

    //Display the players meters. Speed, defense, offense, and iq.
    private void Case_PreGame()
    {
        // Closes the player info after 3 seconds. AI targets are set while the state stays
        // PreGame, so the state has to be advanced elsewhere.
        if (isPregameClockTicking && MatchStateManager.instance.GetMatchTime() - pregameClockTime >= 3)
        {
            isPregameClockTicking = false;
            mMatchUI.instance.ClosePlayerInfoUI();

            //start match
            GameController.instance.active_Interface.GetLocalTeam().SetDefaultAITargets(GameController.instance.active_Interface.GetVisitorTeam());
            GameController.instance.active_Interface.GetVisitorTeam().SetDefaultAITargets(GameController.instance.active_Interface.GetLocalTeam());
        }
    }

    private void Case_Menus()
    {
        if (GameController.instance.active_Interface.isOnlineGame() && (int)PhotonNetwork.room.CustomProperties[mConnectionManager.MASTER_READY] == 1 && (int)PhotonNetwork.room.CustomProperties[mConnectionManager.CLIENT_READY] == 1)
        {
            mMatchUI.instance.AdvanceFromStats();
        }
    }

    private void Case_Waiting()
    {
        SetState(Match_State.Playing);
    }

    //Regular Playing

    private void Case_Playing()
    {
        MatchInputManager.instance.UpdateInput();
    }

    public void EndMatch()
    {
        SetState(Match_State.Done);
        GameController.instance.active_Interface.EndMatch();
    }

    private void Case_Done()
    {
        
    }

    public mPlayerControl GetOutOfBoundsPlayer()
    {
        return _OutOfBounds_Target;
    }

    public mPlayerControl GetOutOfBoundsDefender()
    {
        return _OutOfBounds_Defender;
    }

    /// <summary>
    /// Freezes scaled time and disables every player animator. Match_Time keeps advancing because
    /// it is unscaled.
    /// </summary>
    public void SetPaused()
    {
        SetState(Match_State.Paused);
        Time.timeScale = 0.0f;

        //Stop the animators
        List<mPlayer> _Local_Team = GameController.instance.active_Interface.GetLocalTeam().player_List;
        List<mPlayer> _Visitor_Team = GameController.instance.active_Interface.GetVisitorTeam().player_List;

        for (int i = 0; i < _Local_Team.Count; i++)
        {
            _Local_Team[i].GetObject()._Animator.enabled = false;
        }

        for (int i = 0; i < _Visitor_Team.Count; i++)
        {
            _Visitor_Team[i].GetObject()._Animator.enabled = false;
        }
    }

    private void Case_Paused()
    {
    }

    /// <summary>
    /// Restores the time scale first, then the state from before the pause.
    /// </summary>
    public void SetUnpaused()
    {
        Time.timeScale = 1.0f;
        SetState(_Last_State);

        //Restart the animators
        List<mPlayer> _Local_Team = GameController.instance.active_Interface.GetLocalTeam().player_List;
        List<mPlayer> _Visitor_Team = GameController.instance.active_Interface.GetVisitorTeam().player_List;

        for (int i = 0; i < _Local_Team.Count; i++)
        {
            _Local_Team[i].GetObject()._Animator.enabled = true;
        }

        for (int i = 0; i < _Visitor_Team.Count; i++)
        {
            _Visitor_Team[i].GetObject()._Animator.enabled = true;
        }
    }

    /// <summary>
    /// Stops the game loop
    /// </summary>
    public void SetToMenus()
    {
        SetState(Match_State.At_Menus);

        if(GameController.instance.active_Interface.isOnlineGame())
        {
            mConnectionManager.instance.ResetReady();
        }

        StopAllActorMovementOneFrame();
    }

    /// <summary>
    /// Sends every AI to its current spot and zeroes the human-controlled player's movement. The
    /// joysticks are reset so stale input does not move anyone on the next frame.
    /// </summary>
    public void StopAllActorMovementOneFrame()
    {
        List<mPlayer> _Local_Team = GameController.instance.active_Interface.GetLocalTeam().player_List;
        List<mPlayer> _Visitor_Team = GameController.instance.active_Interface.GetVisitorTeam().player_List;

        for (int i = 0; i < _Local_Team.Count; i++)
        {
            _Local_Team[i].GetBrain().TryMoveTo(_Local_Team[i].GetObject().transform.position);
        }

        for (int i = 0; i < _Visitor_Team.Count; i++)
        {
            _Visitor_Team[i].GetBrain().TryMoveTo(_Visitor_Team[i].GetObject().transform.position);
        }

        if (MatchController.instance.GetInputPlayer() != null)
        {
            MatchController.instance.GetInputPlayer().Move(Vector3.zero, 0);
        }

        UltimateJoystick.ResetJoystick("L_Joystick");
        UltimateJoystick.ResetJoystick("R_Joystick");
    }

    /// <summary>
    /// Resets the movement states of the players this machine controls
    /// </summary>
    public void ResetAllMovementState()
    {
        if(GameController.instance.active_Interface.isOnlineGame())
        {
            //Reset the movement states here
            if (GameController.instance.GetPlayerID() == 0)
            {
                for (int i = 0; i < GameController.instance.active_Interface.GetLocalTeam().player_List.Count; i++)
                {
                    GameController.instance.active_Interface.GetLocalTeam().player_List[i].GetObject().movement_Manager.SetDefaultState(MovementStateManager.MOVE_STATE.STANDARD);
                }
            }
            else
            {
                for (int i = 0; i < GameController.instance.active_Interface.GetVisitorTeam().player_List.Count; i++)
                {
                    GameController.instance.active_Interface.GetVisitorTeam().player_List[i].GetObject().movement_Manager.SetDefaultState(MovementStateManager.MOVE_STATE.STANDARD);
                }
            }
        }
        else
        {
            for (int i = 0; i < GameController.instance.active_Interface.GetLocalTeam().player_List.Count; i++)
            {
                GameController.instance.active_Interface.GetLocalTeam().player_List[i].GetObject().movement_Manager.SetDefaultState(MovementStateManager.MOVE_STATE.STANDARD);
            }

            for (int i = 0; i < GameController.instance.active_Interface.GetVisitorTeam().player_List.Count; i++)
            {
                GameController.instance.active_Interface.GetVisitorTeam().player_List[i].GetObject().movement_Manager.SetDefaultState(MovementStateManager.MOVE_STATE.STANDARD);
            }
        }
    }
}
