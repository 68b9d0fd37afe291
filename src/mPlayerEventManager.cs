/*
 * Turns one player's input actions into state changes by forwarding screen, poke, tackle, pass,
 * shot and dodge requests to that player's state manager. Beyond the player reference, it keeps
 * only the last pass grading and the last shot target. Screen changes also set the player's
 * blocking flag and, in online games where this client owns the character, are sent to the other
 * clients as buffered Photon RPCs. Passing first chooses a teammate by direction and distance,
 * then grades the pass into _Last_Passing_Data. Shooting picks the target net and a point on it
 * from the input direction before handing over to the state manager.
 */
using UnityEngine;

public class mPlayerEventManager  {
    public static float _MAX_TACKLE_DSITANCE = 5.0f;
    public static float _MAX_ANGLE_TO_TACKLE = 90;
    
    public static float _MAX_PASS_DISTANCE = 40.0f ;

    private mPlayerControl _Player;

    /// <summary>
    /// Set by ShootBall to the net region and world point chosen from the input direction.
    /// </summary>
    public mShootingData.SHOT_POSITION _Expected_Shot_Position;
    public Vector3 _Expected_Shot_Target = Vector3.zero;

    /// <summary>
    /// A single reused instance, overwritten by CalculatePassData each time a non-null target is
    /// graded.
    /// </summary>
    public mPassingData _Last_Passing_Data = new mPassingData();
    

    public mPlayerEventManager(mPlayerControl player) { _Player = player; }


    /// <summary>
    /// Photon stores buffered RPCs and replays them to players who join later. Only the client
    /// whose photonView.isMine sends them.
    /// </summary>
    public void BeginScreen() {

        _Player.isBlocking = true;
        if (GameController.instance.active_Interface.isOnlineGame() && _Player._Network_Character.photonView.isMine) {
            _Player._Photon_View.RPC("SetScreen", PhotonTargets.OthersBuffered, 1 );
        }
    }

    public void EndScreen() {
        _Player.isBlocking = false;
        if (GameController.instance.active_Interface.isOnlineGame() && _Player._Network_Character.photonView.isMine) {
            _Player._Photon_View.RPC("SetScreen", PhotonTargets.OthersBuffered, 0);
        }
    }
    
    /// <summary>
    /// Sends a separate CancleScreen RPC instead of SetScreen with 0, though the local effect
    /// matches EndScreen.
    /// </summary>
    public void CancleScreen() {
        _Player.isBlocking = false;
        if (GameController.instance.active_Interface.isOnlineGame() && _Player._Network_Character.photonView.isMine) {
            _Player._Photon_View.RPC("CancleScreen", PhotonTargets.OthersBuffered, 0);
        }
    }

    /// <summary>
    /// Targets the current ball owner, falling back to the last owner when the ball is loose. The
    /// meter's last fill percent is passed along to Poke.
    /// </summary>
    public void CastPoke() {
        // Like CastTackle, this does nothing unless the player is in the CONTROLLING state.
        if (_Player.stateManager.getState() != mPlayerStateManager.mPlayerState.CONTROLLING) return;

        mPlayerControl _Target;
        if (mBall.instance.owner != null) _Target = mBall.instance.owner;
        else if( mBall.instance.last_Owner != null) _Target = mBall.instance.last_Owner;
        else {
            Debug.Log("NO BALL TARGET");
            return;
        }
        _Player.stateManager.Poke(_Target , mVisualMeter.instance._Last_Fill_Percent);


    }

    public void CastTackle(mPlayerControl _Tackle_Target) {
        if (_Player.stateManager.getState() != mPlayerStateManager.mPlayerState.CONTROLLING) return;

        _Player.stateManager.Tackle(_Tackle_Target);

    }
    
    /// <summary>
    /// mBall.instance.owner must be non-null, because the team lookup reads the owner's team.
    /// Positions are flattened to y = 0, so height affects neither distance nor angle.
    /// </summary>
    public mPlayerControl GetPassTarget(Vector3 _Dir) {
        mPlayerControl _Best_Player = null;
        float _Best_Angle = 360f;

        Vector3 _Origin_Position = new Vector3(_Player.transform.position.x, 0 , _Player.transform.position.z);

        mTeam _My_Team;
        
        // For team 0, the ball being at x < 0 during Playing clears _Team_Forward. Team 1 mirrors
        // this at x > 0 and also reverses _Dir.
        bool _Team_Forward = true;
        if( mBall.instance.owner.GetPlayer()._Team.GetID() == 0) {
            _My_Team = GameController.instance.active_Interface.GetLocalTeam();
            if (mBall.instance.transform.position.x < 0 && MatchStateManager.instance.GetState() == MatchStateManager.Match_State.Playing) _Team_Forward = false; 
        }
        else {
            _Dir *= -1;
            _My_Team = GameController.instance.active_Interface.GetVisitorTeam();
            if (mBall.instance.transform.position.x > 0 && MatchStateManager.instance.GetState() == MatchStateManager.Match_State.Playing) _Team_Forward = false;
        }

        for (int i = 0; i < _My_Team.player_List.Count; i++) {
            
            // When not forward, teammates on the far side of x = 0 are skipped, so a team 0 pass
            // with the ball at x < 0 only considers teammates with x <= 0.
            if (!_Team_Forward) {
                if ( _My_Team.GetID() == 0 && _My_Team.player_List[i].GetObject().transform.position.x > 0 ) continue;
                if (_My_Team.GetID() == 1 && _My_Team.player_List[i].GetObject().transform.position.x < 0) continue;
            }

            if (!_My_Team.player_List[i].GetObject().gameObject.activeSelf) {
                continue;
            }
            if (mBall.instance.owner != _My_Team.player_List[i].GetObject()) {
                Vector3 _Measured_Player = new Vector3(_My_Team.player_List[i].GetObject().transform.position.x, 0 , _My_Team.player_List[i].GetObject().transform.position.z);
                float _Target_Distance = Vector3.Distance(new Vector3( _Player.transform.position.x , 0, _Player.transform.position.z), _Measured_Player);
                // A candidate must be active, must not be the ball owner, and must be within
                // _MAX_PASS_DISTANCE (40) units on the ground plane.
                if (_Target_Distance <= _MAX_PASS_DISTANCE) {

                    Vector3 _To_Target = (_Measured_Player - _Origin_Position).normalized;

                    float _My_Angle = Vector3.Angle(_Dir , _To_Target  );
                    // The angle is scaled by distance so that nearer teammates are favoured. With
                    // scalar S, 20 degrees at 10 units scores 200/S and beats 10 degrees at 30
                    // units, which scores 300/S.
                    _My_Angle *= _Target_Distance / STAT_SCALER_CONSTS._PASS_ANGLE_DISTANCE_SCALAR;

                    if (_Best_Player == null) {
                        _Best_Player = _My_Team.player_List[i].GetObject();
                        _Best_Angle = _My_Angle;
                    } else {
                        if (_My_Angle < _Best_Angle) {
                            _Best_Player = _My_Team.player_List[i].GetObject();
                            _Best_Angle = _My_Angle;
                        }
                    }
                }
            }
        }
        // Grades the chosen pass. With no candidate the result is null and _Last_Passing_Data is
        // left unchanged.
        CalculatePassData(_Best_Player);

        return _Best_Player;
        

    }
    
    private void CalculatePassData(mPlayerControl _Best_Player) {
        if (_Best_Player == null) return;
        // Unlike the selection in GetPassTarget, this distance uses full 3D positions.
        _Last_Passing_Data._Pass_Distance = Vector3.Distance(_Best_Player.transform.position, _Player.transform.position);
        _Last_Passing_Data._Origin = _Player;
        _Last_Passing_Data._Target = _Best_Player;
        
        // The green range grows linearly with PASSING: a rating of 99 adds the whole
        // _ADDATIVE_PASS_RANGE and 0 adds nothing. Distances up to the range are green (accuracy
        // 1), distances under 1.5 times it are yellow (0.5), and anything beyond is red (0); a
        // range of 20 gives green up to 20, yellow below 30 and red from 30.
        float _Mid = mConstants._BASE_PASS_RANGE + ((_Player.GetPlayer()._Data.PASSING / 99f) * mConstants._ADDATIVE_PASS_RANGE);
        if (_Last_Passing_Data._Pass_Distance <= _Mid) {
            _Last_Passing_Data._Pass_Accuracy = 1;
            _Last_Passing_Data._Pass_Color = mPassingData.PASS_ACCURACY_COLOR.Green;
        }
        else if (_Last_Passing_Data._Pass_Distance < _Mid * 1.5f) { _Last_Passing_Data._Pass_Accuracy = .5f;  _Last_Passing_Data._Pass_Color = mPassingData.PASS_ACCURACY_COLOR.Yellow; }
        else { _Last_Passing_Data._Pass_Accuracy = 0;  _Last_Passing_Data._Pass_Color = mPassingData.PASS_ACCURACY_COLOR.Red; }

     }

    public void PassBall(Vector3 _Dir) {

        mPlayerControl _Best_Player = GetPassTarget(_Dir);

        // This direction-based entry point still selects a target and passes, but it logs a notice
        // on every call.
        Debug.Log("DONT USE THIS ANYMORE - USE GLOBAL PASS CALC");
        if (_Best_Player != null) PassBall(_Best_Player);
        else Debug.Log("ERROR! - Passing. Best Pass target is null");

    }

    public void PassBall( mPlayerControl _Target ) {
        // Ignores the pass while GetBallHeldTime is below .15. Otherwise the pass data is regraded
        // for the given target before the state manager starts the pass.
        if( _Player.GetBallHeldTime() < .15f) return;
        CalculatePassData(_Target);
        _Player.stateManager.SetPass(  _Target );
    }

    public void ShootBall(Vector3 _Dir, float _Meter_Fill) {


        // Returns only when another player holds the ball; with no owner the shot still goes
        // ahead.
        if (mBall.instance.owner != null && _Player.gameObject != mBall.instance.owner.gameObject) {
            Debug.Log("No one is shooting the ball");
            return;
        }

        _Expected_Shot_Position = mShootingData.SHOT_POSITION.Center;
        mNet _Net;
        // During play, team 0 aims at Visitor_Net and any other team at Local_Net; in every other
        // match state Visitor_Net is used.
        if (MatchStateManager.instance.GetState() == MatchStateManager.Match_State.Playing) {
            if (_Player.GetPlayer()._Team.GetID() == 0) _Net = MatchController.instance.Visitor_Net;
            else _Net = MatchController.instance.Local_Net;

        } else _Net = MatchController.instance.Visitor_Net;

        _Expected_Shot_Target = _Net.GetCenter();
        // Zero input keeps the center. Vertical extremes (z <= -.9 or z >= .9) are checked first,
        // then x >= .8 or x <= -.8 picks a side, and the remaining diagonals split by the sign of
        // z; x of exactly 0 falls to the left-hand cases. For example, (0.5, 0, 0.3) gives
        // Top_Right and (-0.5, 0, -0.3) gives Buttom_Left.
        if (_Dir == Vector3.zero) { }
        else if (_Dir.z <= -.9f) { _Expected_Shot_Target = _Net.GetBottomCenter(); _Expected_Shot_Position = mShootingData.SHOT_POSITION.Bottom_Center; }
        else if (_Dir.z >= .9f) { _Expected_Shot_Target = _Net.GetTopCenter(); _Expected_Shot_Position = mShootingData.SHOT_POSITION.Top_Center; }
        else if (_Dir.x > 0) {
            if (_Dir.x >= .8f) { _Expected_Shot_Target = _Net.GetRight(); _Expected_Shot_Position = mShootingData.SHOT_POSITION.Right;  }
            else if (_Dir.z > 0  ) { _Expected_Shot_Target = _Net.GetTopRight(); _Expected_Shot_Position = mShootingData.SHOT_POSITION.Top_Right; }
            else { _Expected_Shot_Target = _Net.GetBottomRight(); _Expected_Shot_Position = mShootingData.SHOT_POSITION.Buttom_Right; }

        } else if (_Dir.x <= -.8f) { _Expected_Shot_Target = _Net.GetLeft(); _Expected_Shot_Position = mShootingData.SHOT_POSITION.Left; }
        else if (_Dir.z > 0) { _Expected_Shot_Target = _Net.GetTopLeft(); _Expected_Shot_Position = mShootingData.SHOT_POSITION.Top_Left; }
        else { _Expected_Shot_Target = _Net.GetBottomLeft(); _Expected_Shot_Position = mShootingData.SHOT_POSITION.Buttom_Left; }

        // The meter fill is stored on the ball state manager before SetShot is called.
        mBallStateManager.instance._Shot_Meter_Fill = _Meter_Fill;
        _Player.stateManager.SetShot();

    }

    public void TriggerDodge() {

        _Player.stateManager.SetDodge();
    }


}
