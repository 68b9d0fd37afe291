/*
 * Runs one player's action state machine, which the owner advances by calling Update each frame.
 * Public entry points such as Poke, Tackle, SetPass, SetShot, SetFaceOff, Stumble and SetDodge set
 * a state and start animations and sounds. In online games, Poke, Tackle, SetPass and SetShot also
 * send Photon RPCs to the other clients. Update hands the current state to a CASE_ handler; the
 * timed ones return to CONTROLLING once enough Time.time has passed since a stored stamp. Passes
 * and shots take two steps: SetPass or SetShot fills the shared passing or shooting data and plays
 * the animation, and Pass_Ball or Shoot_Ball later releases the ball and restores CONTROLLING.
 */
using System.Collections.Generic;
using UnityEngine;

public class mPlayerStateManager{

    public static float TIME_TO_RELEASE_SHOT = 0.25f;
    public static float TIME_TO_ROTATE = 0.2f;
    public static float TIME_TO_RETURN_TO_NORMAL_FROM_SHOOT = 0.5f;
    public static float TIME_TO_RECOVER_FROM_TACKLE = 0.5f;
    /// <summary>
    /// Seconds after _Tackle_Time_Stamp that CASE_TACKLING holds a poke or a check before the
    /// player returns to CONTROLLING.
    /// </summary>
    public static float TIME_TO_TACKLE = 1.5f;
    /// <summary>
    /// Seconds CASE_STUMBLE keeps the player in STUMBLING, counted from _Stumble_Time_Stamp.
    /// </summary>
    public static float TIME_TO_STUMBLE = 0.5f;

    private Vector3 b_Passing_Target_Position;
    private mPlayerControl _Pass_Target;
    /// <summary>
    /// Set by Poke and Tackle. CASE_TACKLING keeps facing it, and ReleasePoke needs it to still own
    /// the ball and stand within 3 units.
    /// </summary>
    public mPlayerControl _Tackle_Target;
    /// <summary>
    /// Time.time when the poke or check started; RecieveTackled on the target also receives it.
    /// </summary>
    public float _Tackle_Time_Stamp;

    public float _Stumble_Time_Stamp;

    public enum mPlayerState
    {
        CONTROLLING,
        SHOOTING,
        PASSING,
        Tackling,
        GETTING_TACKLED,
        In_Face_Off,
        Exit_Face_Off,
        Face_Off_Struggle,
        Passing_Target,
        POKING,
        STUMBLING,
        DODGING,
    }

    private mPlayerControl _Player;

    /// <summary>
    /// CASE_EXIT_FACE_OFF uses these to blend the capsule height from NORMAL_HEIGHT to
    /// CROUCH_HEIGHT over TIME_TO_CROUCH seconds, counted from crouch_Time_Stamp.
    /// </summary>
    private float TIME_TO_CROUCH = 0.5f;
    private float crouch_Time_Stamp;

    private float CROUCH_Y = 0.3f;
    private float CROUCH_HEIGHT = 1.01f;
    private float NORMAL_HEIGHT = 2f;

    /// <summary>
    /// Meter value passed to Poke. ReleasePoke accepts the poke only if this lies inside the visual
    /// meter's low/high window, both ends included.
    /// </summary>
    public float _Last_Poke_Meter;

    /// <summary>
    /// Set by SetQuickShot and consumed or cleared only in EndDodge and ExecuteQuickShot.
    /// </summary>
    private bool isQuickShotQueued = false;
    private Vector3 quickShotTarget = Vector3.zero;

    /// <summary>
    /// Fetched once in the constructor. Only CASE_EXIT_FACE_OFF resizes it; the face-off methods
    /// toggle _Player._Collider instead.
    /// </summary>
    private CapsuleCollider _Collider;

    /// <summary>
    /// Last tackler whose hit got past the iFrames check in RecieveTackled.
    /// </summary>
    private mPlayerControl _Last_Poker;

    /// <summary>
    /// GetComponent returns null when the player's GameObject has no CapsuleCollider, so
    /// CASE_EXIT_FACE_OFF would then have no collider to resize.
    /// </summary>
    public mPlayerStateManager(mPlayerControl player)
    {
        _Player = player;
        _Collider = _Player.gameObject.GetComponent<CapsuleCollider>();
    }

    public bool isAwaitingShotReponse = false;

    /// <summary>
    /// An enum field starts at its first value, so a new manager begins in CONTROLLING.
    /// </summary>
    mPlayerState _State;

    /// <summary>
    /// This is the only direct write to _State. It has no enter or exit hooks, so every side effect
    /// of a transition sits in the public method that calls it.
    /// </summary>
    private void SetState(mPlayerState nState)
    {
        _State = nState;
    }

    public void SetShootEnd()
    {
        SetState(mPlayerState.CONTROLLING);
    }

    public mPlayerState getState()
    {
        return _State;
    }

    /// <summary>
    /// Handlers for CONTROLLING, SHOOTING, PASSING, GETTING_TACKLED, In_Face_Off, Face_Off_Struggle
    /// and DODGING are empty. Those states last until an outside call such as Pass_Ball,
    /// Shoot_Ball, EndFaceOff, EndTackle or EndDodge replaces them.
    /// </summary>
    public void Update()
    {
        switch (_State)
        {
            case mPlayerState.CONTROLLING:
                CASE_CONTROLLING();
                break;
            case mPlayerState.SHOOTING:
                CASE_SHOOTING();
                break;
            case mPlayerState.PASSING:
                CASE_PASSING();
                break;
            case mPlayerState.Tackling:
                CASE_TACKLING();
                break;
            // POKING shares the tackle timer. ActivateTackle also sets POKING, so pokes and checks
            // both end after TIME_TO_TACKLE.
            case mPlayerState.POKING:
                CASE_TACKLING();
                break;
            case mPlayerState.STUMBLING:
                CASE_STUMBLE();
                break;
            case mPlayerState.GETTING_TACKLED:
                CASE_GETTING_TACKLED();
                break;
            case mPlayerState.In_Face_Off:
                CASE_FACE_OFF();
                break;
            case mPlayerState.Exit_Face_Off:
                CASE_EXIT_FACE_OFF();
                break;
            case mPlayerState.Face_Off_Struggle:
                CASE_FACE_OFF_STRUGGLE();
                break;
            case mPlayerState.Passing_Target:
                CASE_PASSING_TARGET();
                break;
            case mPlayerState.DODGING:
                CASE_DODGING();
                break;
            default:
                break;
        }

    }

    /// <summary>
    /// ReleasePoke calls this on the ball owner after a successful poke.
    /// </summary>
    public void Stumble()
    {
        _Stumble_Time_Stamp = Time.time;
        SetState(mPlayerState.STUMBLING);
    }

    void CASE_STUMBLE()
    {
        // The comparison is strict. For example, a stumble started at 10.0 ends on the first frame
        // with Time.time above 10.5.
        if(Time.time - _Stumble_Time_Stamp > TIME_TO_STUMBLE)
        {
            SetState(mPlayerState.CONTROLLING);
        }
    }

    public void SetPassingTarget()
    {
        SetState(mPlayerState.Passing_Target);
    }

    void CASE_PASSING_TARGET()
    {
        // The receiver stays in Passing_Target only while the ball's state is Passing, and returns
        // to CONTROLLING on the first frame it is anything else.
        if (mBallStateManager.instance.GetState() != mBallStateManager.Ball_State.Passing)
        {
            SetState(mPlayerState.CONTROLLING);
        }
    }

    /// <summary>
    /// Disables the player's collider and sets the nav agent radius to 0 for the face-off;
    /// EndFaceOff re-enables the collider and sets the radius back to 0.6.
    /// </summary>
    public void SetFaceOff()
    {
        SetState(mPlayerState.In_Face_Off);
        _Player._Control.TriggerFaceOff("FaceOffA");
        _Player._Collider.enabled = false;
        // The crouch blend in CASE_EXIT_FACE_OFF is timed from here, the start of the face-off.
        crouch_Time_Stamp = Time.time;
        // Turns toward the world origin's x and z at the player's own height, so the turn target
        // lies in the player's horizontal plane.
        _Player.movement_Manager.TurnTo(new Vector3(0, _Player.transform.position.y, 0));
        _Player._Control.TriggerSwitchHandsToRight();
        _Player.NM_Agent.radius = 0;
    }

    void CASE_FACE_OFF() { 

    }

    public void SetFaceOffStruggle()
    {
        SetState(mPlayerState.Face_Off_Struggle);
        _Player._Control.playerBehaviour.faceOff = FaceOff.Struggling;
        _Player._Animator.SetTrigger("FaceOffStart");
    }

    void CASE_FACE_OFF_STRUGGLE()
    {

    }

    /// <summary>
    /// Restores the collider and agent radius but leaves _Collider.height as CASE_EXIT_FACE_OFF
    /// last set it.
    /// </summary>
    public void EndFaceOff()
    {
        SetState(mPlayerState.CONTROLLING);
        _Player._Collider.enabled = true;
        _Player.NM_Agent.radius = .6f;
    }

    void CASE_EXIT_FACE_OFF()
    {
        // Example: 0.25 s after the stamp, t = 0.5 and the height is Lerp(2, 1.01, 0.5) = 1.505.
        // The clamp makes t exactly 1 once 0.5 s have passed, so the equality test below ends the
        // state.
        float t = (Time.time - crouch_Time_Stamp) / TIME_TO_CROUCH;
        t = Mathf.Clamp(t, 0, 1);

        _Collider.height = Mathf.Lerp(NORMAL_HEIGHT, CROUCH_HEIGHT, t);

        if(t == 1)
        {
            SetState(mPlayerState.CONTROLLING);
        }
    }

    /// <summary>
    /// Records the target, time and meter value, then plays the poke locally. The RPC is sent only
    /// when this client owns the player's Photon view, with the target's formation position, the
    /// meter value and the match time.
    /// </summary>
    public void Poke(mPlayerControl n_Poke_Target, float n_Last_Poke_Meter)
    {
        _Tackle_Target = n_Poke_Target;
        _Tackle_Time_Stamp = Time.time;
        _Last_Poke_Meter = n_Last_Poke_Meter;

        ActivatePoke(n_Poke_Target);

        if (GameController.instance.active_Interface.isOnlineGame() && _Player._Photon_View.isMine)
        {
            _Player._Photon_View.RPC("NetworkPoke", PhotonTargets.Others, new object[] { (int)n_Poke_Target.GetPlayer().GetFormationPosition() , n_Last_Poke_Meter, MatchStateManager.instance.GetMatchTime()});
        }
    }

    /// <summary>
    /// The local effect of a poke, with no RPC. It does not touch _Tackle_Target, which must
    /// already be set for CASE_TACKLING.
    /// </summary>
    public void ActivatePoke(mPlayerControl n_Poke_Target)
    {
        _Player._Control.TriggerCheck("Poke");
        SetState(mPlayerState.POKING);
    }

    public void ReleasePoke()
    {
        // Four conditions must all hold: the meter value is inside the window, the target still
        // owns the ball, and the target is at most 3 units away.
        if (_Last_Poke_Meter >= mVisualMeter.instance._Last_Check_Low && _Last_Poke_Meter <= mVisualMeter.instance._Last_Check_High && mBall.instance.owner == _Tackle_Target && Vector3.Distance(_Tackle_Target.transform.position, _Player.transform.position) <= 3)
        {
            // Knocks the ball away from the poker at 15 units of speed before the vertical part is
            // removed. For example, a ball offset of (3,4,0) normalizes to (0.6,0.8,0) and scales
            // to (9,12,0); zeroing y leaves (9,0,0), so a ball above the poker leaves slower than
            // 15.
            Vector3 p_Result = (mBall.instance.transform.position - _Player.transform.position).normalized * 15;
            p_Result = new Vector3(p_Result.x, 0, p_Result.z);

            // Stumble is reached through mBall.instance.owner before DropBall runs, while that
            // owner is still _Tackle_Target according to the check above.
            mBall.instance.owner.stateManager.Stumble();
            mBallStateManager.instance.DropBall(p_Result);
            mSoundManager.instance.TriggerPokeSFX();
            // Counters, the perfect animation and coins apply only when the local player's ID
            // matches the poker's team ID.
            if (GameController.instance.GetPlayerID() == _Player.GetPlayer()._Team.GetID())
            {
                MatchStateManager.instance._Perfect_Pokes++;
                mVisualMeter.instance.ActivatePerfectAnimation();
                mMatchUI.instance.AddCoins("Perfect Poke!", 5);
            }
        }
    }

    /// <summary>
    /// Works like Poke without a meter value. ActivateTackle applies stamina damage to the target
    /// straight away, and the RPC sends only the target's formation position and the match time.
    /// </summary>
    public void Tackle(mPlayerControl n_Tackle_Target)
    {
        _Tackle_Target = n_Tackle_Target;
        _Tackle_Time_Stamp = Time.time;
        ActivateTackle();
        if(GameController.instance.active_Interface.isOnlineGame() && _Player._Photon_View.isMine)
        {
            _Player._Photon_View.RPC("NetworkTackle", PhotonTargets.Others, new object[] { (int)_Tackle_Target.GetPlayer().GetFormationPosition(), MatchStateManager.instance.GetMatchTime() });
        }
    }

    /// <summary>
    /// Needs _Tackle_Target to be set first. It puts the tackler in POKING, so CASE_TACKLING times
    /// the check.
    /// </summary>
    public void ActivateTackle()
    {
        _Player._Control.TriggerCheck("Check");
        SetState(mPlayerState.POKING);
        _Tackle_Target.stateManager.RecieveTackled(_Player, _Tackle_Time_Stamp);
    }


    void CASE_TACKLING()
    {
        if (Time.time - _Tackle_Time_Stamp > TIME_TO_TACKLE)
        {
            SetState(mPlayerState.CONTROLLING);
        }
        else
        {
            // Re-aims at the target every frame of the poke or check.
            _Player.transform.LookAt(_Tackle_Target.transform);
        }
    }

    /// <summary>
    /// An active iFrames flag makes the whole hit a no-op: no damage, no sound, and no timestamp or
    /// _Last_Poker update. The hit never changes this player's state.
    /// </summary>
    public void RecieveTackled(mPlayerControl _Tackler, float _Time)
    {
        if (_Player.iFrames)
        {
            return;
        }

        _Player.GetPlayer()._Data._Current_Stamina -= mConstants.GetTackleDamage(_Tackler, _Player);
        // Stamina is clamped at 0. For example, 10 stamina minus 15 damage gives -5, which becomes
        // 0, and the poke sound plays instead of the check sound.
        if (_Player.GetPlayer()._Data._Current_Stamina <= 0)
        {
            _Player.GetPlayer()._Data._Current_Stamina = 0;
            mSoundManager.instance.TriggerPokeSFX();
        }
        else
        {
            mSoundManager.instance.TriggerCheckSFX();
        }
        // Stores the tackler's start time as this player's last stamina hit.
        _Player._TIME_SINCE_LAST_STAM_HIT = _Time;
        _Last_Poker = _Tackler;
    }

    /// <summary>
    /// Returns to CONTROLLING whatever the current state is.
    /// </summary>
    public void EndTackle()
    {
        if (_State == mPlayerState.GETTING_TACKLED)
        {
            SetState(mPlayerState.CONTROLLING);
        }
        else
        {
            SetState(mPlayerState.CONTROLLING);
        }
    }

    void CASE_GETTING_TACKLED()
    {

    }

    void CASE_CONTROLLING()
    {

    }

    void CASE_SHOOTING()
    {

    }

    /// <summary>
    /// Must follow SetPass, because it hands the ball to the target that SetPass stored in
    /// _Last_Passing_Data.
    /// </summary>
    public void Pass_Ball()
    {
        mBallStateManager.instance.PassBall(_Player.event_Manager._Last_Passing_Data._Target);
        SetState(mPlayerState.CONTROLLING);
    }

    void CASE_PASSING()
    {
        
    }



    /// <summary>
    /// A null target is ignored and nothing changes. Otherwise the pass is aimed where the target
    /// will be after the ball's flight time.
    /// </summary>
    public void SetPass(mPlayerControl passTarget)
    {
        if(passTarget == null)
        {
            return;
        }
        

        Vector3 ReleasePointVelocity;
        Vector3 ReleasePoint;

        ReleasePoint = passTarget.transform.position;

        ReleasePointVelocity = passTarget.transform.position - mBall.instance.transform.position;
        ReleasePointVelocity = ReleasePointVelocity.normalized;

        // Flight time in seconds is distance divided by pass power. For example, 20 units at power
        // 10 gives d = 2.
        float d = Vector3.Distance(ReleasePoint, mBall.instance.transform.position) / mConstants.GetPassPower(_Player.GetPlayer()._Data.PASSING);

        // Lead equals the target's speed times the flight time along its heading. For example,
        // speed 5 moving in +x with d = 2 shifts the aim 10 units in +x. A target with zero
        // velocity normalizes to zero, so it gets no lead.
        Vector3 nVel = passTarget.movement_Manager.velocity.normalized * passTarget.movement_Manager._SPEED_WITH_STATS * d;

        ReleasePoint += nVel;


        _Player.event_Manager._Last_Passing_Data._Pass_Target = ReleasePoint;
        // The pass starts 0.15 s of match time after now; the completion time below adds the
        // flight duration to that start.
        _Player.event_Manager._Last_Passing_Data._Time_Stamp = MatchStateManager.instance.GetMatchTime() + .15f;
        // The duration is recomputed from the led point, so it can differ from d.
        _Player.event_Manager._Last_Passing_Data._Duration = Vector3.Distance(ReleasePoint, mBall.instance.transform.position) / mConstants.GetPassPower(_Player.GetPlayer()._Data.PASSING);
        _Player.event_Manager._Last_Passing_Data._Completion_Time = _Player.event_Manager._Last_Passing_Data._Time_Stamp + _Player.event_Manager._Last_Passing_Data._Duration;
        _Player.event_Manager._Last_Passing_Data._Target = passTarget;

        // _Pass_Color, _Pass_Distance, _Pass_Accuracy and _Origin are sent as already stored on
        // the event manager; this method never sets them.
        if (GameController.instance.active_Interface.isOnlineGame())
        {
            mBall.instance.network_View.RPC("NetworkPass", PhotonTargets.Others,
                new object[] { (int)_Player.event_Manager._Last_Passing_Data._Pass_Color,
                    _Player.event_Manager._Last_Passing_Data._Pass_Distance ,
                    _Player.event_Manager._Last_Passing_Data._Pass_Accuracy ,
                    _Player.event_Manager._Last_Passing_Data._Duration,
                    _Player.event_Manager._Last_Passing_Data._Pass_Target,
                    (int)_Player.event_Manager._Last_Passing_Data._Origin.GetPlayer().GetFormationPosition(),
                    (int)_Player.event_Manager._Last_Passing_Data._Target.GetPlayer().GetFormationPosition(),
                    _Player.event_Manager._Last_Passing_Data._Completion_Time
                });
        }

        ActivatePass(passTarget);
    }

    /// <summary>
    /// Sets PASSING, plays the pass animation and faces the target. It then writes the ball's
    /// current position as the origin before handing a Clone of the passing data to the ball state
    /// manager.
    /// </summary>
    public void ActivatePass(mPlayerControl passTarget)
    {
        SetState(mPlayerState.PASSING);

        _Player._Control.TriggerPass("PassA");
        _Player.transform.LookAt(passTarget.transform.position);

        _Player.event_Manager._Last_Passing_Data._Origin_Vector = mBall.instance.transform.position;

        mBallStateManager.instance.SetBallPassData(_Player.event_Manager._Last_Passing_Data.Clone());

        mSoundManager.instance.TriggerPassSFX();
    }


    /// <summary>
    /// Reads the ball owner, or last_Owner when nobody holds the ball, to get the expected shot
    /// position and target.
    /// </summary>
    public void SetShot()
    {
        mPlayerControl p = mBall.instance.owner;

        if(p == null)
        {
            p = mBall.instance.last_Owner;
        }

        mBallStateManager.instance.SetBallShotData(p.event_Manager._Expected_Shot_Position, p.event_Manager._Expected_Shot_Target, mBallStateManager.instance._Shot_Meter_Fill);

        mBallStateManager.instance._Last_Shooting_Data._Origin_Vector = mBall.instance.transform.position;

        // The drop is 0.5·g·T². For example, g = 10 and T = 0.4 give 0.5·10·0.16 = 0.8, so the
        // calculated goal's y is shifted by -0.8.
        float p_Height_Drop = (0.5f * STAT_SCALER_CONSTS._SHOT_GRAVITY * mBallStateManager.instance._Last_Shooting_Data.b_Shot_Duration * mBallStateManager.instance._Last_Shooting_Data.b_Shot_Duration);

        mBallStateManager.instance._Last_Shooting_Data.b_Shot_Calculated_Goal = mBallStateManager.instance._Last_Shooting_Data.b_Shot_Goal;

        mBallStateManager.instance._Last_Shooting_Data.b_Shot_Calculated_Goal += new Vector3(0, -p_Height_Drop, 0);

        // The direction runs from b_Shot_Origin, not from the _Origin_Vector written above, to the
        // adjusted goal, and is scaled to b_Shot_Speed.
        Vector3 p_Velocity = (mBallStateManager.instance._Last_Shooting_Data.b_Shot_Calculated_Goal - mBallStateManager.instance._Last_Shooting_Data.b_Shot_Origin).normalized;

        mBallStateManager.instance._Last_Shooting_Data.b_Velocity = p_Velocity * (mBallStateManager.instance._Last_Shooting_Data.b_Shot_Speed);

        mBallStateManager.instance._Last_Shooting_Data._Time_Stamp = MatchStateManager.instance.GetMatchTime() + .15f;
        // The floor and goal collision times are computed only after the velocity and start
        // timestamp are written.
        mBallStateManager.instance._Last_Shooting_Data._Floor_Collision_Time = mBallStateManager.instance.CalculateCollisionTimeWithFloor();
        mBallStateManager.instance._Last_Shooting_Data._Goal_Collision_Time = mBallStateManager.instance.CalculateCollisionTimeWithGoal();
        mBallStateManager.instance._Last_Shooting_Data._Completion_Time = mBallStateManager.instance._Last_Shooting_Data._Time_Stamp + mBallStateManager.instance._Last_Shooting_Data.b_Shot_Duration;

        if (GameController.instance.active_Interface.isOnlineGame())
        {
            mBall.instance.network_View.RPC("NetworkShot", PhotonTargets.Others,
                new object[] {  (int)_Player.GetPlayer().GetFormationPosition(),
                        (int)p.event_Manager._Expected_Shot_Position,
                        p.event_Manager._Expected_Shot_Target,
                        mBallStateManager.instance._Shot_Meter_Fill,
                        mBallStateManager.instance._Last_Shooting_Data.b_Shot_Duration,
                        mBallStateManager.instance._Last_Shooting_Data._Origin_Vector,
                        mBallStateManager.instance._Last_Shooting_Data.b_Shot_Calculated_Goal,
                        mBallStateManager.instance._Last_Shooting_Data.b_Velocity,
                        mBallStateManager.instance._Last_Shooting_Data._Floor_Collision_Time,
                        mBallStateManager.instance._Last_Shooting_Data._Goal_Collision_Time,
                        mBallStateManager.instance._Last_Shooting_Data._Completion_Time
                });
        }

        ActivateShot();
        
    }

    /// <summary>
    /// The perfect-shot animation needs a local-team shooter and a meter fill of at least 1; the
    /// counter and coins also need the match to be in Playing.
    /// </summary>
    public void ActivateShot()
    {
        if (GameController.instance.GetPlayerID() == _Player.GetPlayer()._Team.GetID() && mBallStateManager.instance._Shot_Meter_Fill >= 1)
        {
            mVisualMeter.instance.ActivatePerfectAnimation();
            if (MatchStateManager.instance.GetState() == MatchStateManager.Match_State.Playing)
            {
                MatchStateManager.instance._Perfect_Shots++;
                mMatchUI.instance.AddCoins("Perfect Shot!", 5);
            }
        }

        //Find net position based on player's position and team
        Vector3 netPosition = MatchController.instance.Visitor_Net.transform.position;
        // Team 1 aims at Local_Net and every other team ID at Visitor_Net, the same rule
        // Shoot_Ball uses.
        if (_Player.GetPlayer()._Team.GetID() == 1)
        {
            netPosition = MatchController.instance.Local_Net.transform.position;
        }

        //Get the direction of the shot and the angle between the player and their shot direction
        Vector3 dir = netPosition - _Player.transform.position;
        dir = new Vector3(dir.x, 0, dir.z);
        dir = dir.normalized;

        // Measures the unsigned angle between the horizontal facing and the horizontal direction
        // to the net, from 0 to 180 degrees.
        float aD = Vector3.Angle(new Vector3(_Player.transform.forward.x, 0, _Player.transform.forward.z), dir);

        //Animate direction depdning on where the player is aiming at
        if (aD <= 90)
        {
            // With integer arguments the maximum is exclusive, so this picks 0, 1 or 2.
            int rand = UnityEngine.Random.Range(0, 3);

            switch (rand)
            {
                default:
                case 0:
                    _Player._Control.TriggerShoot("Shoot45");
                    break;
                case 1:
                    _Player._Control.TriggerShoot("SideArm");
                    break;
                case 2:
                    _Player._Control.TriggerShoot("UnderArm");
                    break;
            }
        }
        else if (aD < 135f)
        {
            _Player._Control.TriggerShoot("Shoot90");
        }
        else
        {
            _Player._Control.TriggerShoot("Shoot135");
        }

        SetState(mPlayerState.SHOOTING);
        mSoundManager.instance.TriggerShotSFX();
    }

    public void Shoot_Ball()
    {
        //Find net position based on player's position and team
        Vector3 netPosition = MatchController.instance.Visitor_Net.transform.position;
        if (_Player.GetPlayer()._Team.GetID() == 1)
        {
            netPosition = MatchController.instance.Local_Net.transform.position;
        }

        // The defence is judged at the moment of release, so defenders who started blocking during
        // the windup count.
        mBallStateManager.instance._Last_Shooting_Data._Defense = GetShotDefence();

        mBallStateManager.instance.ShootBall();
        // As Pass_Ball: once the ball is away the shooter is back in control (nothing else ends the shot).
        SetShootEnd();
    }

    public mShootingData.SHOT_DEFENSE GetShotDefence()
    {
        Vector3 netPosition;
        List<mPlayer> players;
        // Team 0 is checked against the visitor players and net; any other team ID uses the local
        // ones.
        if(_Player.GetPlayer()._Team.GetID() == 0)
        {
            players = GameController.instance.active_Interface.GetVisitorTeam().player_List;
            netPosition = MatchController.instance.Visitor_Net.Center.transform.position;
        }
        else
        {
            players = GameController.instance.active_Interface.GetLocalTeam().player_List;
            netPosition = MatchController.instance.Local_Net.Center.transform.position;
        }



        // 999 marks that no defender qualified. In that case closestPlayer stays null and the
        // angle tests below compare 999 against the constants.
        float closestAngle = 999f;
        float closestDistance = 0;
        mPlayerControl closestPlayer = null;

        Vector3 angle = netPosition - _Player.transform.position;
        angle = new Vector4(angle.x, 0, angle.z).normalized;

        // Angles are measured from a point 1.5 units behind the shooter, on the side away from the
        // net.
        Vector3 stickPoint = _Player.transform.position - angle.normalized * 1.5f;

        // Goalies and defenders not blocking are skipped. Among those within block range, the one
        // with the smallest angle off the shot line wins, and ties keep the earlier player.
        for (int k = 0; k < players.Count; k++)
        {
            if(players[k].GetFormationPosition() == mFormationManager.Position_Names.Goalie)
            {
                continue;
            }
            if(players[k].GetObject().isBlocking == false)
            {
                continue;
            }
            float n_Block_Range = mConstants.CalculateBlockRange(players[k]);
            float distance = Vector3.Distance(players[k].GetObject().transform.position, _Player.transform.position);
            if (distance <= n_Block_Range)
            {
                Vector3 p = players[k].GetObject().transform.position - stickPoint;
                p = new Vector4(p.x, 0, p.z).normalized;
                float angle_between = Vector3.Angle(angle, p);
                if (angle_between < closestAngle)
                {
                    closestAngle = angle_between;
                    closestPlayer = players[k].GetObject();
                    closestDistance = distance;
                }
            }
        }

        // Uses a strict less-than against block range, while the loop accepted a distance equal to
        // it.
        if (closestAngle <= mConstants.DEFENDER_BLOCK_ANGLE && closestDistance < mConstants.CalculateBlockRange(closestPlayer.GetPlayer()))
        {
            return mShootingData.SHOT_DEFENSE.FRONTAL_BLOCK;
        }
        else if (closestAngle <= mConstants.DEFENDER_DEFLECT_ANGLE)
        {
            Vector3 goal = _Player.GetPlayer()._Team.GetID() == 0 ? MatchController.instance.Visitor_Net.transform.position : MatchController.instance.Local_Net.transform.position;
            Vector3 goalV = (goal - _Player.transform.position).normalized;
            Vector3 playerV = (closestPlayer.transform.position - _Player.transform.position).normalized;

            // The sign of the Unity cross product picks the side. For example, playerV = (1,0,0)
            // and goalV = (0,0,1) give (0,-1,0), so the result is RIGHT_BLOCK.
            Vector3 crossProduct = Vector3.Cross(playerV, goalV);

            if (crossProduct.y >= 0)
            {
                return mShootingData.SHOT_DEFENSE.LEFT_BLOCK;
            }
            else
            {
                return mShootingData.SHOT_DEFENSE.RIGHT_BLOCK;
            }
        }
        else
        {
            return mShootingData.SHOT_DEFENSE.UNHINDERED;
        }
    }


    /// <summary>
    /// Dodging is allowed only from CONTROLLING, read through the player's stateManager.
    /// </summary>
    public void SetDodge()
    {
        if(_Player.stateManager.getState() != mPlayerState.CONTROLLING)
        {
            return;
        }

        SetState(mPlayerState.DODGING);
        _Player._Control.TriggerDodge();
    }

    void CASE_DODGING()
    {
        
    }

    /// <summary>
    /// Restores CONTROLLING before any queued quick shot fires. The shot fires only if this player
    /// still owns the ball and the match is in Playing or PreGame; the queue is cleared in every
    /// case.
    /// </summary>
    public void EndDodge()
    {
        SetState(mPlayerState.CONTROLLING);
        if(isQuickShotQueued && mBall.instance.owner == _Player)
        {
            if(MatchStateManager.instance.GetState() == MatchStateManager.Match_State.Playing || MatchStateManager.instance.GetState() == MatchStateManager.Match_State.PreGame)
            {
                ExecuteQuickShot();
            }
        }
        isQuickShotQueued = false;
    }

    /// <summary>
    /// Only queues the shot. In this class, only EndDodge consumes the queue.
    /// </summary>
    public void SetQuickShot(Vector3 _Target)
    {
        isQuickShotQueued = true;
        quickShotTarget = _Target;
    }

    void ExecuteQuickShot()
    {
        // Shoots at the queued target with a fixed 0.7 as the second argument, then resets the
        // queue.
        _Player.event_Manager.ShootBall(quickShotTarget, .7f);
        isQuickShotQueued = false;
        quickShotTarget = Vector3.zero;
    }
}
