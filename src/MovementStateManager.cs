/*
 * Drives one player's on-field movement each frame: it measures velocity from the change in
 * position since the last LateUpdate, smooths it into animator parameters, and then, depending on
 * the current movement mode, turns the player and sets the navigation agent's speed. LateUpdate is
 * not called by Unity on this plain class, so the owning mPlayerControl must call it every frame.
 * The SetTo* methods switch the current mode; each one writes the animator's Movement_State
 * integer and the agent radius, and most also mirror the mode onto the player through
 * SetMovementState. A separate default mode records where the player returns when the end-field
 * checks or ResetToDefaultState end a temporary mode. The fields _Last_Pos, _Dir, _Prev_Dir and
 * the velocity-average accumulators carry state from one frame to the next, so the order of steps
 * inside LateUpdate matters.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MovementStateManager
{
    
    /// <summary>
    /// The integer values here do not match the animator's Movement_State integer: the SetTo*
    /// methods write 1 for GOALIE, 0 for STANDARD and GOAL_CELEBRATION, and 2 for both end-field
    /// modes.
    /// </summary>
    public enum MOVE_STATE:int
    {
        GOALIE = 0,
        STANDARD = 1,
        AT_BALL = 2,
        SPLIT_ENDFILED = 3,
        FOCUSED_ENDFILED = 4,
        GOAL_CELEBRATION = 5
    }

    /// <summary>
    /// The mode that UpdateLocomotion dispatches on each frame; only the SetTo* methods change it.
    /// </summary>
    private MOVE_STATE _Move_State = MOVE_STATE.STANDARD;

    /// <summary>
    /// Both multipliers scale _SPEED_WITH_STATS in the two end-field modes, picked by the forward
    /// component of the travel direction in the player's local frame.
    /// </summary>
    public const float _SIDESTEP_SPEED_MULTIPLYER = 0.6f;
    public const float _BACKSTEP_SPEED_MULTIPLER = 0.45f;

    public mPlayerControl _Player;
    
    /// <summary>
    /// Base of _SPEED_WITH_STATS; a change takes effect only after UpdateSpeedWithStats runs again.
    /// </summary>
    public float BASE_MOVE_SPEED = 6.0f;

    private float goal_Heading = 0.0f;
    private float heading_Delta = 0.0f;
    private float last_Heading_Delta = 0.0f;

    /// <summary>
    /// Used three ways: StandardMove switches back to the default mode within one unit less than
    /// this (2.0 with the default 3.0), SplitEndfieldLook leaves its mode when the destination is
    /// more than this away, and FocusedEndFieldMove leaves when it is this far or more.
    /// </summary>
    public float DISTANCE_TO_SWAP_TO_GENERAL = 3.0f;

    public Vector3 _Look_Position = Vector3.zero;

    public bool PauseUpdate = false;

    /// <summary>
    /// Besides setting agent speeds, this divides the measured speed when it is normalised for the
    /// animator, so a faster player needs a higher real speed to reach the same animation value.
    /// </summary>
    public float _SPEED_WITH_STATS = 1.0f;

    /// <summary>
    /// Position at the end of the previous update; GetDirection divides the distance from it by
    /// deltaTime. Resetting it after a jump in position keeps that jump from being read as a huge
    /// velocity for one frame.
    /// </summary>
    private Vector3 _Last_Pos = new Vector3(0,0,0);
    /// <summary>
    /// Written only by the constructor and SetMovementGoal; GetMovementGoal returns it.
    /// </summary>
    private Vector3 _Movement_Goal = new Vector3(0, 0, 0);

    private Vector3 movement_Vector = Vector3.zero;

    /// <summary>
    /// Scales the agent speed in standard mode: SetMovementGoal sets it to 1, Move sets the passed
    /// value, and ClearMovementInformation sets 0, which drives the standard-mode speed to 0.
    /// </summary>
    private float _Magnitude = 0.0f;

    /// <summary>
    /// The mode ResetToDefaultState restores; the end-field methods also read it to decide whether
    /// to return to it.
    /// </summary>
    private MOVE_STATE _Default_State = MOVE_STATE.STANDARD;

    public float _MoveSpeed = 8.0f;
    /// <summary>
    /// Multiplied by deltaTime to form the rotation Lerp factor; at 60 frames per second the
    /// default 8 moves about 13% of the remaining angle each frame.
    /// </summary>
    public float _RotationSpeed = 8.0f;
    private float _StrafeMoveSpeed = 10.0f;

    /// <summary>
    /// Facing captured when straight-run tracking restarts; StandardMove measures the angle from it
    /// to detect a turn of more than 15 degrees.
    /// </summary>
    private Vector3 forward_movement = Vector3.zero;
    private bool isGoalieMoving = false;

    public Transform _Stick;
    public Transform _Stick_Idle_Ref;
    public Transform _Stick_Left_Ref;
    public Transform _Stick_Left_Forward_Ref;
    public Transform _Stick_Right_Ref;
    public Transform _Stick_Right_Forward_Ref;
    public Transform _Stick_Back_Ref;

    /// <summary>
    /// Time.time when the current straight run started; after 0.25 seconds of it StandardMove adds
    /// a speed bonus.
    /// </summary>
    private float _Timer_Moving_Strait = 0.0f;
    private float _Timer_Moving_Interval = 0.0f;

    /// <summary>
    /// Accumulates deltaTime; once it passes _TIMER_RESET (0.1 seconds) the animation velocity
    /// average is recomputed.
    /// </summary>
    private float _TIMER = 0.0f;
    private float _TIMER_RESET = 0.1f;

    /// <summary>
    /// Seconds spent at or below 0.1 speed; compared with mConstants._STANDSTILLE_TURN_TIMEOUT to
    /// decide when a standing player stops facing its travel direction.
    /// </summary>
    private float _STAND_STILLE_TIMER = 0.0f;

    /// <summary>
    /// Normalised velocity direction for this frame, or zero when the player counts as standing
    /// still; it keeps any vertical part of the motion.
    /// </summary>
    private Vector3 _Dir = Vector3.zero;

    /// <summary>
    /// Last frame's _Dir, stored in PostProcessing after locomotion so the lean check can compare
    /// it with the new one.
    /// </summary>
    private Vector3 _Prev_Dir = Vector3.zero;

    private float _TurnFactor = 0.0f;

    /// <summary>
    /// Set once the celebrating player comes within 0.5 of its destination; from then on
    /// CelebrateMove returns at once.
    /// </summary>
    private bool hasReachedCelebrateGoal;

    [HideInInspector]
    public Animator _Anim;

    public GameObject _Ball;

    public float ball_Angle = 0.0f;
    public Vector3 velocity;
    /// <summary>
    /// The average is recomputed about every 0.1 seconds from the sum and count below, and many
    /// speed and animation choices compare against it rather than against the raw velocity.
    /// </summary>
    public float _Animation_Velocity_Average;
    public float _Animation_Velocity_Sum;
    /// <summary>
    /// Starts at 1 because after each recompute the previous average is kept in the sum as one
    /// sample.
    /// </summary>
    private int _Animation_Velocity_Count = 1;

    public Vector3 previousPosition;

    public Vector2 _Stick_Dir = Vector2.zero;

    public GameObject _Target;

    private PlayerBehaviour PlayerBehaviourComponent;

    public float dirNum;

    /// <summary>
    /// Needs the player's GameObject to carry an Animator and a PlayerBehaviour component; both are
    /// fetched once here and reused every frame. The starting position is taken as the last
    /// position so the first velocity is not a jump from the origin.
    /// </summary>
    public MovementStateManager(mPlayerControl player)
    {
        _Player = player;
        _Last_Pos = this._Player.gameObject.transform.position;
        _Movement_Goal = player.transform.position;
        this._Anim = this._Player.gameObject.GetComponent<Animator>();
        this.PlayerBehaviourComponent = this._Player.gameObject.GetComponent<PlayerBehaviour>();
        UpdateSpeedWithStats();
    }

    public MOVE_STATE GetCurrentMoveState()
    {
        return this._Move_State;
    }

    public MOVE_STATE GetDefaultMoveState()
    {
        return this._Default_State;
    }

    /// <summary>
    /// The default is always recorded, but for the input player or the current ball owner the
    /// method returns before switching the current mode or calling EndScreen. For others the
    /// matching SetTo* runs at once, followed by the event manager's EndScreen.
    /// </summary>
    public void SetDefaultState(MOVE_STATE _nState)
    {
        this._Default_State = _nState;

        if(this._Player == MatchController.instance.GetInputPlayer() || this._Player == mBall.instance.owner)
        {
            return;
        }

        if (this._Default_State == MOVE_STATE.STANDARD)
        {
            SetToGeneral();
        }
        else if (this._Default_State == MOVE_STATE.SPLIT_ENDFILED)
        {
            SetToEndFieldStrafe();
        }
        else if (this._Default_State == MOVE_STATE.FOCUSED_ENDFILED)
        {
            SetToEndFieldNormal();
        }
        else if (this._Default_State == MOVE_STATE.GOALIE)
        {
            SetToGoalie();
        }
        else if(this._Default_State == MOVE_STATE.GOAL_CELEBRATION)
        {
            SetToCelebrate();
        }

        this._Player.event_Manager.EndScreen();
    }

    /// <summary>
    /// Same mode selection as SetDefaultState but with no check for the input player or ball owner
    /// and no EndScreen call.
    /// </summary>
    public void ResetToDefaultState()
    {
        if (this._Default_State == MOVE_STATE.STANDARD)
        {
            SetToGeneral();
        }
        else if (this._Default_State == MOVE_STATE.SPLIT_ENDFILED)
        {
            SetToEndFieldStrafe();
        }
        else if (this._Default_State == MOVE_STATE.FOCUSED_ENDFILED)
        {
            SetToEndFieldNormal();
        }
        else if (this._Default_State == MOVE_STATE.GOALIE)
        {
            SetToGoalie();
        }
        else if (this._Default_State == MOVE_STATE.GOAL_CELEBRATION)
        {
            SetToCelebrate();
        }
    }


    /// <summary>
    /// Only computed in standard mode; every other mode, and slow standard movement, leaves it
    /// Neutral.
    /// </summary>
    public enum Turninglean
    {
        Neutral,
        Right,
        Left
    }

    public Turninglean turning_Lean;

    /// <summary>
    /// Maps the 0-99 SPEED stat onto an extra 0 to 2 units; the cast makes the division floating
    /// point. With the default base of 6, SPEED 99 gives 8.0, SPEED 50 about 7.01, and no player
    /// data gives 7.0.
    /// </summary>
    public void UpdateSpeedWithStats()
    {

        if(this._Player.GetPlayer() != null)
        {
            this._SPEED_WITH_STATS = BASE_MOVE_SPEED + (float)this._Player.GetPlayer()._Data.SPEED / 99 * 2.0f;
        }
        else
        {
            this._SPEED_WITH_STATS = BASE_MOVE_SPEED + 1.0f;
        }
    }

    public void ResetLastPosition()
    {
        this._Last_Pos = this._Player.gameObject.transform.position;
    }

    /// <summary>
    /// One unit ahead of the player along the measured movement direction, or the player's own
    /// position when the player is not moving.
    /// </summary>
    public Vector3 GetAheadVector()
    {
        Vector3 result = this._Player.transform.position;
        if (GetMovementVector() != Vector3.zero)
        {
            result += GetMovementVector();
        }

        return result;
    }

    /// <summary>
    /// Zero whenever the measured speed is below 0.7, since GetDirection zeroes slower velocities.
    /// </summary>
    public Vector3 GetMovementVector()
    {
        return this.velocity.normalized;
    }

    public float GetLastMagnitude()
    {
        return this._Magnitude;
    }

    /// <summary>
    /// Stores the requested direction and magnitude, then asks the player's brain to move to a
    /// point two units ahead in that direction. GetPlayer() must be non-null here.
    /// </summary>
    public void Move(Vector3 t_Dir, float n_Mag)
    {
        this.movement_Vector =  t_Dir.normalized;
        this._Magnitude = n_Mag;

        this._Player.GetPlayer().GetBrain().TryMoveTo(this._Player.transform.position + this.movement_Vector * 2.0f);
    }

    /// <summary>
    /// Ignored entirely when the agent is not active and enabled, in which case neither the goal
    /// nor _Magnitude changes.
    /// </summary>
    public void SetMovementGoal(Vector3 _Move)
    {
        if (this._Player.NM_Agent.isActiveAndEnabled)
        {
            _Movement_Goal = _Move;
            this._Player.NM_Agent.SetDestination(_Move);
            _Magnitude = 1.0f;
        }
    }

    /// <summary>
    /// Replacing the target height with the player's own height makes LookAt turn only around the
    /// vertical axis.
    /// </summary>
    public void TurnTo(Vector3 n_Look_Position)
    {
        this._Look_Position = new Vector3(n_Look_Position.x, this._Player.transform.position.y, n_Look_Position.z);
        this._Player.transform.LookAt(_Look_Position);
    }

    /// <summary>
    /// Clears the magnitude so standard-mode speed drops to 0, and resets the last position so the
    /// next measured velocity starts from here.
    /// </summary>
    public void ClearMovementInformation()
    {
        this._Magnitude = 0.0f;
        this._Dir = Vector3.zero;
        this._Last_Pos = this._Player.transform.position;
        this._Anim.SetFloat("Velocity", 0.0f);
    }

    /// <summary>
    /// The goalie speed of 3 is fixed here; GoalieMove never changes the agent speed, so it stays
    /// while in this mode.
    /// </summary>
    public void SetToGoalie()
    {
        this._Move_State = MOVE_STATE.GOALIE;
        this._Player._Animator.SetInteger("Movement_State", 1);
        this._Player.NM_Agent.radius = 0.20f;
        this._Player.NM_Agent.speed = 3.0f;
        this._Player.GetPlayer().SetMovementState(MOVE_STATE.GOALIE);
    }

    /// <summary>
    /// Players on a team other than the last shooter's move at 2; the shooter's teammates, and
    /// everyone when there is no shooting data, move at 6.
    /// </summary>
    public void SetToCelebrate()
    {
        this._Move_State = MOVE_STATE.GOAL_CELEBRATION;
        this.hasReachedCelebrateGoal = false;
        this._Player._Animator.SetInteger("Movement_State", 0);
        this._Player.NM_Agent.radius = 0.66f;

        if (mBallStateManager.instance._Last_Shooting_Data != null && mBallStateManager.instance._Last_Shooting_Data._Shooter.GetPlayer()._Team.GetID() != this._Player.GetPlayer()._Team.GetID())
        {
            this._Player.NM_Agent.speed = 2f;
        }
        else
        {
            this._Player.NM_Agent.speed = 6f;
        }
        
        this._Player.GetPlayer().SetMovementState(MOVE_STATE.GOAL_CELEBRATION);
    }

    /// <summary>
    /// Also restarts straight-run tracking so a sprint bonus is not carried over from the previous
    /// mode.
    /// </summary>
    public void SetToGeneral()
    {
        this._Move_State = MOVE_STATE.STANDARD;
        this._Player._Animator.SetInteger("Movement_State", 0);
        this._Player.NM_Agent.radius = 0.33f;
        this._Player.GetPlayer().SetMovementState(MOVE_STATE.STANDARD);

        ResetForwardMovementData();
    }

    /// <summary>
    /// Both timers take the same Time.time, and the current facing becomes the reference for the
    /// 15-degree turn check.
    /// </summary>
    private void ResetForwardMovementData()
    {
        this._Timer_Moving_Interval = this._Timer_Moving_Strait = Time.time;
        this.forward_movement = this._Player.transform.forward;
    }

    /// <summary>
    /// Shares animator value 2 with the focused mode; the two differ in how facing is chosen and
    /// when they hand back to standard.
    /// </summary>
    public void SetToEndFieldStrafe()
    {
        this._Move_State = MOVE_STATE.SPLIT_ENDFILED;
        this._Player._Animator.SetInteger("Movement_State", 2);
        this._Player.NM_Agent.radius = 0.33f;
        this._Player.GetPlayer().SetMovementState(MOVE_STATE.SPLIT_ENDFILED);
    }

    public void SetToEndFieldNormal()
    {
        this._Move_State = MOVE_STATE.FOCUSED_ENDFILED;
        this._Player._Animator.SetInteger("Movement_State", 2);
        this._Player.NM_Agent.radius = 0.33f;
        this._Player.GetPlayer().SetMovementState(MOVE_STATE.FOCUSED_ENDFILED);
    }

    public Vector3 GetMovementGoal()
    {
        return this._Movement_Goal;
    }

    /// <summary>
    /// Skipped while there is no MatchController, while paused, or at zero time scale; _Last_Pos is
    /// not updated then, so the first frame afterwards measures the whole distance moved in the
    /// gap.
    /// </summary>
    public void LateUpdate()
    {

        if (MatchController.instance == null)
        {
            return;
        }

        if (PauseUpdate || Time.timeScale == 0)
            return;

        // Velocity must be measured against the previous frame's position before _Last_Pos is
        // overwritten below.
        GetDirection();
        UpdateGeometry();

        this._Last_Pos = this._Player.transform.position;

        UpdateLocomotion();
        UpdatePlayerBehaviour();

        // Runs after locomotion so the lean check above still saw last frame's direction in
        // _Prev_Dir.
        PostProcessing();

        this._TIMER += Time.deltaTime;

        // Recompute the average and seed the next window with it as a single sample. For example a
        // sum of 3.0 over 6 samples gives 0.5, and the next window starts with sum 0.5 and count
        // 1. Averages under 0.1 snap to 0.
        if (this._TIMER > this._TIMER_RESET)
        {
            this._TIMER = 0.0f;
            this._Animation_Velocity_Average = this._Animation_Velocity_Sum / this._Animation_Velocity_Count;
            this._Animation_Velocity_Sum = this._Animation_Velocity_Average;
            this._Animation_Velocity_Count = 1;

            if (this._Animation_Velocity_Average < 0.1f)
            {
                this._Animation_Velocity_Average = 0.0f;
            }
        }

        // Each frame's sample is speed times 1.33 over the stats speed; at 6 units per second with
        // a stats speed of 8 that is about 1.0.
        this._Animation_Velocity_Sum += this.velocity.magnitude * 1.33f / this._SPEED_WITH_STATS;
        this._Animation_Velocity_Count++;
    }

    /// <summary>
    /// Zeroes both the average and the animator Velocity and resets the last position, so the next
    /// frame measures from here.
    /// </summary>
    public void ResetVelocityAverage()
    {
        this._TIMER = 0.0f;
        this._Animation_Velocity_Sum = this._Animation_Velocity_Average = 0.0f;
        this._Animation_Velocity_Count = 1;

        this._Anim.SetFloat("Velocity", 0.0f);
        this._Last_Pos = this._Player.transform.position;
    }

    private void PostProcessing()
    {
        this.previousPosition = this._Player.transform.position;
        this._Prev_Dir = this._Dir;
    }

    /// <summary>
    /// A zero deltaTime returns early, leaving last frame's velocity and direction in place and
    /// avoiding a divide by zero.
    /// </summary>
    private void GetDirection()
    {
        float _dTime = Time.deltaTime;

        if (_dTime == 0.0f)
        {
            return;
        }

        this.velocity = (this._Player.transform.position - this._Last_Pos) / Time.deltaTime;

        // Speeds below 0.7 count as standing still.
        if(velocity.magnitude < 0.7f)
        {
            this.velocity = Vector3.zero;
        }

        this._Dir = this.velocity.normalized;

        // Because slower speeds were zeroed just above, this branch runs exactly when the measured
        // speed was under 0.7, and the standstill timer grows only then.
        if (this.velocity.magnitude <= 0.1f)
        {
            this._Dir = Vector3.zero;
            this._STAND_STILLE_TIMER += Time.deltaTime;
        }
        else
        {
            this._STAND_STILLE_TIMER = 0.0f;
        }

        this._Dir = this._Dir.normalized;

    }

    /// <summary>
    /// Sets the animator Velocity from the current normalised speed, smoothed by a Lerp factor of
    /// deltaTime times 10, then updates the clamped value.
    /// </summary>
    private void UpdateGeometry()
    {
        float playerAngle = 0.0f;

        float dot = Vector3.Dot(this._Player.transform.forward, this._Dir);

        playerAngle = Vector3.Angle(new Vector3(1.0f, 0.0f, 0.0f), this._Player.transform.forward);

        float n_Anim_Ref = this._Animation_Velocity_Average;
        
        if (this._Player.GetPlayer().GetFormationPosition() != mFormationManager.Position_Names.Goalie)
        {
            if (dot < 0.0f && n_Anim_Ref != 0.0f)
            {
                n_Anim_Ref = -1.0f;
            }
        }

        float magnitudeNow = (velocity.magnitude * 1.33f) / _SPEED_WITH_STATS;
        _Anim.SetFloat("Velocity", Mathf.Lerp(_Anim.GetFloat("Velocity"), magnitudeNow, Time.deltaTime * 10));
        
        UpdateGeometryMore();
    }

    /// <summary>
    /// Scales the average by 1/1.6 and clamps it to 0.1 to 1: an average of 0.8 gives 0.5, and 2.0
    /// gives 1.0.
    /// </summary>
    private void UpdateGeometryMore()
    {
        float temp = this._Animation_Velocity_Average / 1.6f;

        if (temp < 0.1f)
        {
            temp = 0.1f;
        }else if( temp > 1.0f)
        {
            temp = 1.0f;
        }

        this._Anim.SetFloat("VelocityClamped", temp);

    }



    /// <summary>
    /// Runs the handler for the current mode, then works out the lean for standard mode, then, for
    /// a passing target outside standard mode, turns toward the last ball owner.
    /// </summary>
    private void UpdateLocomotion()
    {
        bool isHuman = PlayerBehaviourComponent.humanOrNPC == HumanOrNPC.Human;
        bool isNPC = PlayerBehaviourComponent.humanOrNPC == HumanOrNPC.NPC;

        switch (this._Move_State)
        {
            case MOVE_STATE.GOALIE:
                GoalieMove();
                break;
            case MOVE_STATE.STANDARD:
                StandardMove();
                break;
            case MOVE_STATE.SPLIT_ENDFILED:
                SplitEndfieldLook();
                break;
            case MOVE_STATE.FOCUSED_ENDFILED:
                FocusedEndFieldMove();
                break;
            case MOVE_STATE.GOAL_CELEBRATION:
                CelebrateMove();
                break;
        }

        if(this._Move_State == MOVE_STATE.STANDARD)
        {
            // Difference between last frame's and this frame's direction on the ground plane; its
            // z part is read together with the sign of the current x direction to pick a lean.
            Vector3 turnVector = new Vector3(this._Prev_Dir.x - this._Dir.x, 0.0f, this._Prev_Dir.z - this._Dir.z);

            // Leaning needs an average above 1.4. Example: moving toward negative x, with z
            // direction dropping from 0.2 to 0.1, gives 0.1, which is above 0.01, so Left. The
            // same change while moving toward positive x gives Right.
            if (this._Animation_Velocity_Average > 1.4f)
            {
                if (this._Dir.x < 0.0f)
                {
                    if (turnVector.z > 0.0f)
                    {
                        float temp = turnVector.z;

                        if (temp > 0.01f)
                        {
                            this.turning_Lean = Turninglean.Left;
                        }
                        else
                        {
                            this.turning_Lean = Turninglean.Neutral;
                        }
                    }
                    else if (turnVector.z < 0.0f)
                    {
                        float temp = turnVector.z * -1.0f;

                        if (temp > 0.01f)
                        {
                            this.turning_Lean = Turninglean.Right;
                        }
                        else
                        {
                            this.turning_Lean = Turninglean.Neutral;
                        }
                    }
                    else
                    {
                        this.turning_Lean = Turninglean.Neutral;
                    }
                }
                else if (this._Dir.x > 0.0f)
                {
                    if (turnVector.z > 0.0f)
                    {
                        float temp = turnVector.z;

                        if (temp > 0.01f)
                        {
                            this.turning_Lean = Turninglean.Right;
                        }
                        else
                        {
                            this.turning_Lean = Turninglean.Neutral;
                        }
                    }
                    else if (turnVector.z < 0.0f)
                    {
                        float temp = turnVector.z * -1.0f;

                        if (temp > 0.01f)
                        {
                            this.turning_Lean = Turninglean.Left;
                        }
                        else
                        {
                            this.turning_Lean = Turninglean.Neutral;
                        }
                    }
                    else
                    {
                        this.turning_Lean = Turninglean.Neutral;
                    }
                }
                else
                {
                    this.turning_Lean = Turninglean.Neutral;
                }
            }
            else
            {
                this.turning_Lean = Turninglean.Neutral;
            }
        }
        else
        {
            this.turning_Lean = Turninglean.Neutral;
        }

        // A passing target in a non-standard mode turns toward the player who last held the ball
        // so it can receive the pass.
        if(this._Player.stateManager.getState() == mPlayerStateManager.mPlayerState.Passing_Target && this._Move_State != MOVE_STATE.STANDARD)
        {
            Vector3 n_Dir = Vector3.zero;

            if(MatchController.instance != null)
            {
                Vector3 _Direction = mBall.instance.last_Owner.transform.position - this._Player.transform.position;
                _Direction = _Direction.normalized;

                n_Dir = _Direction;
            }

            if (n_Dir != Vector3.zero)
            {
                _Player.transform.rotation = Quaternion.Lerp(_Player.transform.rotation, Quaternion.LookRotation(n_Dir, _Player.transform.up), Time.deltaTime * _RotationSpeed);
                // The player turns only around the vertical axis; any tilt from LookRotation is
                // dropped by zeroing the x and z angles.
                _Player.transform.eulerAngles = new Vector3(0.0f, _Player.transform.eulerAngles.y, 0.0f);
                _Player.transform.eulerAngles = new Vector3(0.0f, _Player.transform.eulerAngles.y, 0.0f);
            }
        }
    }

    private void CelebrateMove()
    {
        // The method exits once the goal spot has been reached, when there is no shooting data, or
        // when this player is the last shooter.
        if(this.hasReachedCelebrateGoal || mBallStateManager.instance._Last_Shooting_Data == null || mBallStateManager.instance._Last_Shooting_Data._Shooter == _Player)
        {
            return;
        }

        float distance_To_Goal = Vector3.Distance(this._Player.NM_Agent.destination, this._Player.transform.position);

        // Within 0.5 units of the destination, the agent is pinned in place by making its own
        // position the destination. hasReachedCelebrateGoal is cleared each time celebration starts.
        if (distance_To_Goal < 0.5f)
        {
            hasReachedCelebrateGoal = true;
            this._Player.NM_Agent.destination = this._Player.transform.position;
        }

        Vector3 lookPoint = Vector3.zero;

        // The shooter's teammates turn toward their own team's goalie, and other players turn
        // toward the shooter.
        if(this._Player.GetPlayer()._Team.GetID() == mBallStateManager.instance._Last_Shooting_Data._Shooter.GetPlayer()._Team.GetID())
        {
            lookPoint = this._Player.GetPlayer()._Team.Goalie.GetObject().transform.position;
        }
        else
        {
            lookPoint = mBallStateManager.instance._Last_Shooting_Data._Shooter.transform.position;
        }

        Vector3 n_Dir = this._Player.transform.forward;

        // While still more than 0.1 from the destination the player faces its travel direction;
        // closer than that it turns toward the look point.
        if(Vector3.Distance(this._Player.NM_Agent.destination, this._Player.transform.position) > 0.1f)
        {
            n_Dir = this._Dir;
        }
        else
        {
            n_Dir = (lookPoint - this._Player.transform.position).normalized;
        }

        if (n_Dir != Vector3.zero)
        {
            _Player.transform.rotation = Quaternion.Lerp(_Player.transform.rotation, Quaternion.LookRotation(n_Dir, _Player.transform.up), Time.deltaTime * _RotationSpeed);
            _Player.transform.eulerAngles = new Vector3(0.0f, _Player.transform.eulerAngles.y, 0.0f);
            _Player.transform.eulerAngles = new Vector3(0.0f, _Player.transform.eulerAngles.y, 0.0f);
        }
    }

    /// <summary>
    /// Handles blocking, the switch back to an end-field default for AI players near their
    /// destination, the straight-run speed bonus, the choice of facing and the final agent speed.
    /// </summary>
    private void StandardMove()
    {
        float distance_To_Goal = Vector3.Distance(this._Player.NM_Agent.destination, this._Player.transform.position);

        // A blocking player moves at 80% of its stats speed and switches to the focused end-field
        // mode right away.
        if (this._Player.isBlocking)
        {
            this._Player.NM_Agent.speed = this._SPEED_WITH_STATS * 0.8f;
            SetToEndFieldNormal();
            return;
        }

        // The return to an end-field default applies only to AI players who do not hold the ball,
        // and only while the match is in Playing or PreGame.
        if(this._Player != MatchController.instance.GetInputPlayer() && mBall.instance.owner != this._Player)
        {

            if(MatchStateManager.instance.GetState() == MatchStateManager.Match_State.Playing || MatchStateManager.instance.GetState() == MatchStateManager.Match_State.PreGame)
            {
                if (this._Default_State == MOVE_STATE.SPLIT_ENDFILED)
                {
                    if (MatchController.instance != null && this._Player.GetPlayer().GetBrain().GetAITarget() != null)
                    {
                        if (mBall.instance.owner != null && this._Player.GetPlayer().GetBrain().GetAITarget() == mBall.instance.owner.GetPlayer())
                        {
                            //Dont swap we can still chase the ball
                        }
                        else
                        {
                            // Example with the default threshold of 3: within 2.0 units of the
                            // destination, the direction to the net picked by team id (Local_Net
                            // for team 0) is compared on the ground plane with the direction to
                            // the AI target.
                            if (distance_To_Goal <= (this.DISTANCE_TO_SWAP_TO_GENERAL - 1.0f))
                            {
                                Vector3 target = Vector3.zero;

                                if (this._Player.GetPlayer()._Team.GetID() == 0)
                                {
                                    target = MatchController.instance.Local_Net.transform.position;
                                }
                                else
                                {
                                    target = MatchController.instance.Visitor_Net.transform.position;
                                }

                                Vector3 a_Dir = target - this._Player.transform.position;
                                a_Dir = new Vector3(a_Dir.x, 0.0f, a_Dir.z);
                                a_Dir = a_Dir.normalized;

                                Vector3 b_Dir = this._Player.GetPlayer().GetBrain().GetAITarget().GetObject().transform.position - this._Player.transform.position;
                                b_Dir = new Vector3(b_Dir.x, 0.0f, b_Dir.z);
                                b_Dir = b_Dir.normalized;

                                float dot = Vector3.Dot(a_Dir, b_Dir);

                                // A dot product of -0.5 or less means the target lies at least 120
                                // degrees away from the net direction, which restores the split
                                // end-field default.
                                if (dot <= -0.5f)
                                {
                                    float distance_To_Target = Vector3.Distance(target, this._Player.transform.position);

                                    this.ResetToDefaultState();
                                    return;
                                }
                            }
                        }
                    }
                }
                else if (MatchController.instance.GetInputPlayer() != this._Player && mBall.instance.owner != this._Player && this._Default_State == MOVE_STATE.FOCUSED_ENDFILED)
                {
                    // A focused end-field default returns once the player is within the same
                    // reduced distance of its destination, without any direction check.
                    if (distance_To_Goal <= (this.DISTANCE_TO_SWAP_TO_GENERAL - 1.0f))
                    {
                        this.ResetToDefaultState();
                    }
                }
            }
        }

        float _fDO = 0.0f;

        float _Angle_Since_Reset = Vector3.Angle(this.forward_movement, this._Player.transform.forward);


        float _distance_Magnitude = 1.0f;

        // Slows the player on its final approach: within one unit the factor equals the distance,
        // 0.05 is the floor below which it becomes 0, and anything up to 0.65 is raised to 0.65.
        // For example 0.8 stays 0.8, 0.3 becomes 0.65, and 0.03 becomes 0 here and 0.2 further
        // down.
        if (distance_To_Goal <= 1.0f)
        {
            _distance_Magnitude = distance_To_Goal / 1.0f;
        }

        if (_distance_Magnitude < 0.05f)
        {
            _distance_Magnitude = 0.0f;
        }
        else if (_distance_Magnitude <= 0.65f)
        {
            _distance_Magnitude = 0.65f;
        }

        //Reset if turning or magnitude is too slow
        if (_Angle_Since_Reset > 15.0f || this._Animation_Velocity_Average < 0.9f)
        {
            this.ResetForwardMovementData();
        }
        else
        {
            // After more than 0.25 seconds of straight running, _fDO becomes 2.5, the animator
            // Velocity is forced to 1.6, and the facing reference is captured again so the
            // 15-degree check measures from the current heading.
            if ((Time.time - this._Timer_Moving_Strait) > 0.25f)
            {
                float n_Mod = (Mathf.Abs(Time.time - this._Timer_Moving_Strait) - 0.25f) / 0.5f;

                n_Mod = 1.0f;

                if (n_Mod > 1.0f)
                {
                    n_Mod = 1.0f;
                }

                if(n_Mod <= 0.1f)
                {
                    n_Mod = 0.1f;
                }

                _fDO = 2.5f * n_Mod;

                this._Anim.SetFloat("Velocity", 1.6f);

                this.forward_movement = this._Player.transform.forward;
            }
        }


        Vector3 n_Dir = Vector3.zero;

        // The input player faces its travel direction while moving or until the standstill timeout
        // passes. After that it faces a loose ball, an opponent who holds the ball, or, when a
        // teammate holds it, a net chosen by the carrier's team id (Visitor_Net for team 0).
        if(MatchController.instance != null && MatchController.instance.GetInputPlayer() == this._Player)
        {
            if(this._STAND_STILLE_TIMER < mConstants._STANDSTILLE_TURN_TIMEOUT || this._Animation_Velocity_Average != 0.0f)
            {
                n_Dir = this._Dir;
            }
            else
            {
                if (mBall.instance != null && (mBall.instance.owner == null || mBall.instance.owner.GetPlayer()._Team.GetID() != this._Player.GetPlayer()._Team.GetID()))
                {
                    if(mBall.instance.owner == null)
                    {
                        Vector3 _Direction = mBall.instance.transform.position - this._Player.transform.position;
                        _Direction = _Direction.normalized;

                        n_Dir = _Direction;
                    }
                    else
                    {
                        Vector3 _Direction = mBall.instance.owner.transform.position - this._Player.transform.position;
                        _Direction = _Direction.normalized;

                        n_Dir = _Direction;
                    }
                }
                else
                {
                    Vector3 target;

                    if (mBall.instance != null && mBall.instance.owner.GetPlayer()._Team.GetID() == 0)
                    {
                        target = MatchController.instance.Visitor_Net.transform.position;
                    }
                    else
                    {
                        target = MatchController.instance.Local_Net.transform.position;
                    }

                    Vector3 _Direction = target - this._Player.transform.position;
                    _Direction = _Direction.normalized;

                    n_Dir = _Direction;
                }
            }
        }
        else
        {
            // Outside face-offs an AI player faces its travel direction until the standstill
            // timeout, then the ball carrier if that carrier is its AI target, otherwise the ball.
            if (MatchController.instance != null)
            {
                if (MatchStateManager.instance.GetState() != MatchStateManager.Match_State.Face_Off && MatchStateManager.instance.GetState() != MatchStateManager.Match_State.Face_Off_Struggle)
                {
                    if (this._STAND_STILLE_TIMER < mConstants._STANDSTILLE_TURN_TIMEOUT)
                    {
                        n_Dir = this._Dir;
                    }
                    else if (this._Player.GetPlayer().GetBrain().GetAITarget() != null && mBall.instance.owner != null && this._Player.GetPlayer().GetBrain().GetAITarget() == mBall.instance.owner.GetPlayer())
                    {
                        Vector3 _Direction = mBall.instance.owner.transform.position - this._Player.transform.position;
                        _Direction = _Direction.normalized;

                        n_Dir = _Direction;
                    }
                    else if (mBall.instance != null)
                    {
                        Vector3 _Direction = mBall.instance.transform.position - this._Player.transform.position;
                        _Direction = _Direction.normalized;

                        n_Dir = _Direction;
                    }
                }
                else
                {
                    // During face-offs a loose ball is faced once the player stops moving; when
                    // someone holds it, the player faces the net chosen by the owner's team id
                    // (Local_Net for team 0).
                    if (mBall.instance.owner == null)
                    {
                        if (this.velocity.magnitude > 0.05f)
                        {
                            n_Dir = this._Dir;
                        }
                        else
                        {
                            Vector3 _Direction = mBall.instance.transform.position - this._Player.transform.position;
                            _Direction = _Direction.normalized;

                            n_Dir = _Direction;
                        }
                    }
                    else
                    {
                        Vector3 target;

                        if (mBall.instance.owner.GetPlayer()._Team.GetID() == 0)
                        {
                            target = MatchController.instance.Local_Net.transform.position;
                        }
                        else
                        {
                            target = MatchController.instance.Visitor_Net.transform.position;
                        }

                        Vector3 _Direction = target - this._Player.transform.position;
                        _Direction = _Direction.normalized;

                        n_Dir = _Direction;
                    }
                }
            }
        }

        if (n_Dir != Vector3.zero)
        {
            _Player.transform.rotation = Quaternion.Lerp(_Player.transform.rotation, Quaternion.LookRotation(n_Dir, _Player.transform.up), Time.deltaTime * _RotationSpeed);
            _Player.transform.eulerAngles = new Vector3(0.0f, _Player.transform.eulerAngles.y, 0.0f);
        }

        // The approach factor never goes below 0.2 for the speed, so even at the destination the
        // speed is not pushed to 0 by distance alone.
        if (_distance_Magnitude < 0.2f)
        {
            _distance_Magnitude = 0.2f;
        }

        // Example: stats speed 8, straight-run bonus 2.5, magnitude 1, far from the destination
        // gives (8 + 2.5) x 1 x 1 = 10.5.
        this._Player.NM_Agent.speed = (_SPEED_WITH_STATS + _fDO) * this._Magnitude * _distance_Magnitude;
    }

    /// <summary>
    /// Keeps the goalie facing the ball unless it holds the ball or the ball is being shot or has
    /// been scored. It sets strafe animation values but leaves the agent speed at the value
    /// SetToGoalie chose.
    /// </summary>
    private void GoalieMove()
    {
        if (mBall.instance.owner != this._Player && mBallStateManager.instance.GetState() != mBallStateManager.Ball_State.Shooting && mBallStateManager.instance.GetState() != mBallStateManager.Ball_State.Scored)
        {
            this._Player.transform.LookAt(mBall.instance.transform.position);
        }

        // Travel roughly along the facing (dot above 0.7) gives X = 1, roughly against it gives
        // -1, and anything sideways gives 0.
        float dot = Vector3.Dot(this._Dir.normalized, _Player.transform.forward);

        if (dot > 0.7f)
        {
            this._Anim.SetFloat("transformedNormalisedTravelX", 1.0f);
        }
        else if (dot < -0.7f)
        {
            this._Player._Animator.SetFloat("transformedNormalisedTravelX", -1.0f);
        }
        else
        {
            this._Player._Animator.SetFloat("transformedNormalisedTravelX", 0.0f);
        }

        // LookAt toward the ball can tilt the goalie, so the x and z angles are zeroed to keep it
        // upright.
        _Player.transform.eulerAngles = new Vector3(0.0f, _Player.transform.eulerAngles.y, 0.0f);

        // Z is chosen by the sign of the world z direction, not the local one, and is updated only
        // while the average is above 0.05; otherwise it keeps its last value.
        if (this._Animation_Velocity_Average > 0.05f)
        {
            if (this._Dir.z > 0.0f)
            {
                this._Anim.SetFloat("transformedNormalisedTravelZ", 0.0f);
            }
            else
            {
                this._Anim.SetFloat("transformedNormalisedTravelZ", 1.0f);
            }
        }
    }

    /// <summary>
    /// Faces the ball with a yaw-only turn by dropping the tilt that LookAt can add.
    /// </summary>
    private void BallLook()
    {
        _Player.transform.LookAt(mBall.instance.transform.position);
        _Player.transform.eulerAngles = new Vector3(0.0f, _Player.transform.eulerAngles.y, 0.0f);
    }

    /// <summary>
    /// Keeps a split end-field player facing between the ball and its AI target and drives the
    /// strafe animation and speed. It hands back to standard when the input player takes control
    /// without blocking, or, for a split default, when play stops, when the target carries the
    /// ball, or when the geometry no longer fits.
    /// </summary>
    private void SplitEndfieldLook()
    {
        Vector3 n_Dir = Vector3.zero;

        if (MatchController.instance.GetInputPlayer() == this._Player && !_Player.isBlocking)
        {
            SetToGeneral();
            return;
        }

        if (this._Default_State == MOVE_STATE.SPLIT_ENDFILED)
        {
            if(MatchStateManager.instance.GetState() != MatchStateManager.Match_State.Playing && MatchStateManager.instance.GetState() != MatchStateManager.Match_State.PreGame)
            {
                SetToGeneral();
                return;
            }

            if (MatchController.instance != null && this._Player.GetPlayer().GetBrain().GetAITarget() != null)
            {
                if (mBall.instance.owner != null && this._Player.GetPlayer().GetBrain().GetAITarget() == mBall.instance.owner.GetPlayer())
                {
                    SetToGeneral();
                    return;
                }
                else
                {

                    Vector3 target = Vector3.zero;

                    if (this._Player.GetPlayer()._Team.GetID() == 0)
                    {
                        target = MatchController.instance.Local_Net.transform.position;
                    }
                    else
                    {
                        target = MatchController.instance.Visitor_Net.transform.position;
                    }

                    Vector3 a_Dir = target - this._Player.transform.position;
                    a_Dir = new Vector3(a_Dir.x, 0.0f, a_Dir.z);
                    a_Dir = a_Dir.normalized;

                    Vector3 b_Dir = this._Player.GetPlayer().GetBrain().GetAITarget().GetObject().transform.position - this._Player.transform.position;
                    b_Dir = new Vector3(b_Dir.x, 0.0f, b_Dir.z);
                    b_Dir = b_Dir.normalized;

                    float _distance = Vector3.Distance(target, this._Player.transform.position);

                    float dot = Vector3.Dot(a_Dir, b_Dir);

                    // Stays in this mode only while the AI target lies more than about 101.5
                    // degrees from the net direction (dot below -0.2) and the destination is
                    // within the swap distance.
                    if (dot >= -0.2f || Vector3.Distance(this._Player.NM_Agent.destination, this._Player.transform.position) > DISTANCE_TO_SWAP_TO_GENERAL)
                    {
                        SetToGeneral();
                        return;
                    }
                }
            }
        }

        if (MatchController.instance != null && this._Player.GetPlayer().GetBrain().GetAITarget() != null)
        {
            // Only runs when there is an AI target. The ball direction is
            // weighted 1.2 against 1.0 for the target, which biases facing toward the ball.
            Vector3 tempDir = this._Player.GetPlayer().GetBrain().GetAITarget().GetObject().transform.position - this._Player.transform.position;
            tempDir = tempDir.normalized;

            Vector3 _Tip = mBall.instance.transform.position - this._Player.transform.position;
            _Tip = _Tip.normalized * 1.2f;

            //Weighted
            n_Dir = _Tip + tempDir;
            n_Dir = n_Dir.normalized;
        }

        if (n_Dir != Vector3.zero)
        {
            _Player.transform.rotation = Quaternion.Lerp(_Player.transform.rotation, Quaternion.LookRotation(n_Dir, _Player.transform.up), Time.deltaTime * _RotationSpeed);
            _Player.transform.eulerAngles = new Vector3(0.0f, _Player.transform.eulerAngles.y, 0.0f);
            _Player.transform.eulerAngles = new Vector3(0.0f, _Player.transform.eulerAngles.y, 0.0f);
        }

        float distance_To_End_Field = Vector3.Distance(this._Player.NM_Agent.destination, this._Player.transform.position);

        float __X = _Player._Animator.GetFloat("transformedNormalisedTravelX");
        float __Z = _Player._Animator.GetFloat("transformedNormalisedTravelZ");

        // Gated on the averaged velocity, so short stops keep the strafe animation running until
        // the average falls below 0.05.
        if (this._Animation_Velocity_Average >= 0.05f)
        {
            float n_Distance_To_Destination__Multiplier = 1.0f;


            // Same shaping as the standard approach factor but with a 0.4 floor: 0.3 becomes 0.4,
            // 0.7 stays 0.7, and under 0.05 becomes 0.
            if (distance_To_End_Field <= 1f)
            {
                n_Distance_To_Destination__Multiplier = distance_To_End_Field / 1.0f;
            }
                
            if(n_Distance_To_Destination__Multiplier < 0.05f)
            {
                n_Distance_To_Destination__Multiplier = 0.0f;
            }else if (n_Distance_To_Destination__Multiplier <= 0.4f)
            {
                n_Distance_To_Destination__Multiplier = 0.4f;
            }


            // Expresses the travel direction in the player's own frame, so x is sideways and z is
            // forward or back relative to where the player faces.
            Vector3 n__Dir = this._Player.transform.InverseTransformDirection(this._Dir);
            n__Dir = n__Dir.normalized;


                // The animator values ease toward the local direction times the factor times 1.5;
                // a pure sidestep to the right at full factor targets X = 1.5 and Z = 0.
                this._Player._Animator.SetFloat("transformedNormalisedTravelX", Mathf.Lerp(__X, (n__Dir.x * n_Distance_To_Destination__Multiplier) * 1.5f, 10.0f * Time.deltaTime));
                this._Player._Animator.SetFloat("transformedNormalisedTravelZ", Mathf.Lerp(__Z, (n__Dir.z * n_Distance_To_Destination__Multiplier) * 1.5f, 10.0f * Time.deltaTime));

                if (n_Distance_To_Destination__Multiplier < 0.2f)
                {
                    n_Distance_To_Destination__Multiplier = 0.2f;
                }

                // A forward component under 0.66 uses the backstep multiplier of 0.45, except from
                // 0 up to 0.33, which uses the sidestep multiplier. For example, stats speed 7 with
                // multiplier 1 gives 3.15 on the backstep multiplier.
                if (n__Dir.z < 0.66f && (n__Dir.z < 0.0f || n__Dir.z >= 0.33f))
                {
                    this._Player.NM_Agent.speed = this._SPEED_WITH_STATS * _BACKSTEP_SPEED_MULTIPLER * n_Distance_To_Destination__Multiplier;
                }
                else if (n__Dir.z < 0.33f)
                {
                    this._Player.NM_Agent.speed = this._SPEED_WITH_STATS * _SIDESTEP_SPEED_MULTIPLYER * n_Distance_To_Destination__Multiplier;
                }
                else
                {
                    // A forward component of 0.66 or more moves at 90% of the stats speed.
                    this._Player.NM_Agent.speed = this._SPEED_WITH_STATS * 0.9f * n_Distance_To_Destination__Multiplier;
                }
        }
        else
        {
            // When not moving, both strafe values ease back toward 0 at the same rate.
            this._Player._Animator.SetFloat("transformedNormalisedTravelX", Mathf.Lerp(__X, 0.0f, 10.0f * Time.deltaTime));
            this._Player._Animator.SetFloat("transformedNormalisedTravelZ", Mathf.Lerp(__Z, 0.0f, 10.0f * Time.deltaTime));
        }
    }

    /// <summary>
    /// Faces the ball, or while blocking the ball carrier, then the last owner, then the ball, and
    /// drives the same strafe animation and speed rules as the split mode. It hands back to
    /// standard when the input player takes control without blocking, or when an AI player that is
    /// not blocking and has a non-standard default sees play stop or ends up the swap distance or
    /// more from its destination.
    /// </summary>
    private void FocusedEndFieldMove()
    {
        Vector3 n_Dir = Vector3.zero;

        float distance_To_Destination = Vector3.Distance(this._Player.NM_Agent.destination, this._Player.transform.position);

        if (MatchController.instance.GetInputPlayer() == this._Player && !_Player.isBlocking)
        {
            SetToGeneral();
            return;
        }

        if(!_Player.isBlocking && (MatchController.instance.GetInputPlayer() != this._Player && this._Default_State != MOVE_STATE.STANDARD))
        {
            if (MatchStateManager.instance.GetState() != MatchStateManager.Match_State.Playing && MatchStateManager.instance.GetState() != MatchStateManager.Match_State.PreGame)
            {
                SetToGeneral();
                return;
            }

            if (distance_To_Destination >= DISTANCE_TO_SWAP_TO_GENERAL)
            {
                SetToGeneral();
                return;
            }
        }

        if (MatchController.instance != null)
        {
            Vector3 lookPoint = Vector3.zero;

            if (_Player.isBlocking)
            {
                if (mBall.instance.owner != null)
                {
                    lookPoint = mBall.instance.owner.transform.position;
                }
                else if (mBall.instance.last_Owner != null)
                {
                    lookPoint = mBall.instance.last_Owner.transform.position;
                }
                else
                {
                    lookPoint = mBall.instance.transform.position;
                }
            }
            else
            {
                lookPoint = mBall.instance.transform.position;
            }

            Vector3 tempDir = lookPoint - this._Player.transform.position;
            tempDir = tempDir.normalized;

            n_Dir = tempDir;
        }        

        if (n_Dir != Vector3.zero)
        {
            _Player.transform.rotation = Quaternion.Lerp(_Player.transform.rotation, Quaternion.LookRotation(n_Dir, _Player.transform.up), Time.deltaTime * _RotationSpeed);
            _Player.transform.eulerAngles = new Vector3(0.0f, _Player.transform.eulerAngles.y, 0.0f);
            _Player.transform.eulerAngles = new Vector3(0.0f, _Player.transform.eulerAngles.y, 0.0f);
        }

        float __X = _Player._Animator.GetFloat("transformedNormalisedTravelX");
        float __Z = _Player._Animator.GetFloat("transformedNormalisedTravelZ");

        // Unlike the split mode this checks the frame's direction, which is either zero or unit
        // length, so the strafe values respond as soon as the player starts or stops.
        if (this._Dir.magnitude >= 0.05f)
        {
            float n_Distance_To_Destination__Multiplier = 1.0f;


            if (distance_To_Destination <= 1f)
            {
                n_Distance_To_Destination__Multiplier = (distance_To_Destination / 1.0f);
            }
                
            if(n_Distance_To_Destination__Multiplier < 0.05f)
            {
                n_Distance_To_Destination__Multiplier = 0.0f;
            }
            else if (n_Distance_To_Destination__Multiplier <= 0.4f)
            {
                n_Distance_To_Destination__Multiplier = 0.4f;
            }

            Vector3 n__Dir = this._Player.transform.InverseTransformDirection(this._Dir);
            n__Dir = n__Dir.normalized;


            this._Player._Animator.SetFloat("transformedNormalisedTravelX", Mathf.Lerp(__X, (n__Dir.x * n_Distance_To_Destination__Multiplier) * 1.5f, 10.0f * Time.deltaTime));
            this._Player._Animator.SetFloat("transformedNormalisedTravelZ", Mathf.Lerp(__Z, (n__Dir.z * n_Distance_To_Destination__Multiplier) * 1.5f, 10.0f * Time.deltaTime));

            if (n_Distance_To_Destination__Multiplier < 0.2f)
            {
                n_Distance_To_Destination__Multiplier = 0.2f;
            }

            if (n__Dir.z < 0.66f && (n__Dir.z < 0.0f || n__Dir.z >= 0.33f))
            {
                this._Player.NM_Agent.speed = this._SPEED_WITH_STATS * _BACKSTEP_SPEED_MULTIPLER * n_Distance_To_Destination__Multiplier;
            }
            else if (n__Dir.z < 0.33f)
            {
                this._Player.NM_Agent.speed = this._SPEED_WITH_STATS * _SIDESTEP_SPEED_MULTIPLYER * n_Distance_To_Destination__Multiplier;
            }
            else
            {
                this._Player.NM_Agent.speed = this._SPEED_WITH_STATS * 0.9f * n_Distance_To_Destination__Multiplier;
            }
        }
        else
        {
            this._Player._Animator.SetFloat("transformedNormalisedTravelX", Mathf.Lerp(__X, 0.0f, 10.0f * Time.deltaTime));
            this._Player._Animator.SetFloat("transformedNormalisedTravelZ", Mathf.Lerp(__Z, 0.0f, 10.0f * Time.deltaTime));
        }
    }

    /// <summary>
    /// For human-controlled players the travel state is Idle when no direction was measured this
    /// frame and Forwards otherwise; the turn state is copied from the animator's
    /// TurningStateActive flag for every player.
    /// </summary>
    private void UpdatePlayerBehaviour()
    {
        if (this.PlayerBehaviourComponent.humanOrNPC == HumanOrNPC.Human)
        {
            if (this._Dir.magnitude == 0.0f)
            {
                this.PlayerBehaviourComponent.travelTypeState = TravelTypeState.Idle;
            }
            else
            {
                this.PlayerBehaviourComponent.travelTypeState = TravelTypeState.Forwards;
            }
        }

        if (this._Anim.GetBool("TurningStateActive"))
        {
            this.PlayerBehaviourComponent.turnTypeState = TurnTypeState.Turning;
        }
        else
        {
            this.PlayerBehaviourComponent.turnTypeState = TurnTypeState.NotTurning;
        }
    }
}
