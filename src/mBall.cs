/*
 * Tracks which player holds the single match ball, turns physical contact into pickups, goalie
 * saves and net bounces, and flags the ball out of bounds when it leaves the stadium limits.
 * Possession changes go through AdjustOwner, which takes the ball, and ReleaseBall, which drops
 * it; both update the owner history, the "Offense" animator flags on both teams and the shadow
 * icon. In online games the master client decides: other machines send requests, and the master
 * confirms, forces or corrects ownership through Photon RPCs that identify players by team list
 * and formation position. Passes, shots, goals, out-of-bounds, pauses and the match clock reach
 * other machines through the same RPCs. Shared state lives in the static instance,
 * mBallStateManager and MatchStateManager.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class mBall : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so the most recently awoken ball wins; most methods below go through this
    /// static reference rather than this.
    /// </summary>
    public static mBall instance;

    public Rigidbody rBody;
    /// <summary>
    /// Current holder, null while the ball is loose; only AdjustOwner, ReleaseBall and ResetData
    /// change it.
    /// </summary>
    public mPlayerControl owner;
    /// <summary>
    /// last_Owner and old_last_owner form a two-step history that moves only in ReleaseBall: the
    /// releasing owner becomes last_Owner and the previous last_Owner moves down.
    /// </summary>
    public mPlayerControl last_Owner;
    public mPlayerControl old_last_owner;
    /// <summary>
    /// Time.time stamps that move together with the owner history in ReleaseBall, not match time.
    /// </summary>
    public float _Time_Last_Ball_Change;
    public float _Time_Old_last_Ball_Change;

    /// <summary>
    /// Icon shown while the ball is loose and hidden while a player holds it.
    /// </summary>
    public Image _Shadow;

    public PhotonView network_View;

    /// <summary>
    /// Fetched only for online games, so it stays null offline and is only used on online paths.
    /// </summary>
    public mNetworkBall networkBall;

    /// <summary>
    /// Match time at which the current owner took the ball; RequestBallPickUp compares a client's
    /// touch time against it.
    /// </summary>
    private float _Last_Pickup_Time;

    /// <summary>
    /// Needs GameController.instance and its active interface to exist already, as the online check
    /// runs here.
    /// </summary>
    void Awake () {
        instance = this;
        rBody = gameObject.GetComponent<Rigidbody> ();
        if(GameController.instance.active_Interface.isOnlineGame()){
            networkBall = gameObject.GetComponent<mNetworkBall>();
        }
    }

    void Start(){
        if(GameController.instance.active_Interface.isOnlineGame()){
            // Asks the master to run RequestSync, whose reply SyncNetworkClock sets this machine's
            // match clock.
            instance.network_View.RPC("RequestSync", PhotonTargets.MasterClient);
        }
    }

    void Update(){
        // Turns the ball toward the world point (0,1,0) every frame.
        transform.LookAt(Vector3.up);

        // Only the offline game or the master runs out-of-bounds detection; other machines learn
        // of it through RPCs.
        if(!GameController.instance.active_Interface.isOnlineGame() || PhotonNetwork.isMasterClient){
            // A held ball is never flagged here, even if its holder stands outside the limits.
            if(mBallStateManager.instance.GetState() != mBallStateManager.Ball_State.Owned){
                // While Passing the limits widen by 3 units on each side; with a high X limit of
                // 50, a pass at x=52 stays in play and one at x=53.5 goes out.
                float offset = 0.0f;
                if(mBallStateManager.instance.GetState() == mBallStateManager.Ball_State.Passing){
                    offset = 3.0f;
                }
                if(MatchStateManager.instance.GetState() == MatchStateManager.Match_State.Playing || MatchStateManager.instance.GetState() == MatchStateManager.Match_State.Face_Off_Free|| MatchStateManager.instance.GetState() == MatchStateManager.Match_State.PreGame){
                    //Out of Bounds Detection
                    if(transform.position.x > mConstants.STADIUM_HIGH_X + offset || transform.position.x < mConstants.STADIUM_LOW_X - offset
                        || transform.position.z > mConstants.STADIUM_HIGH_Z + offset || transform.position.z < mConstants.STADIUM_LOW_Z - offset){
                        // PreGame has its own out-of-bounds handler; either handler fires on every
                        // frame the ball stays outside until the match state changes.
                        if(MatchStateManager.instance.GetState() == MatchStateManager.Match_State.PreGame){
                            MatchStateManager.instance.SetPreGameOutOfBounds();
                        }
                        else{
                            MatchStateManager.instance.SetOutOfBounds();
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Clears all three references without releasing the holder, showing the shadow or changing
    /// physics.
    /// </summary>
    public void ResetData(){
        owner = last_Owner = old_last_owner = null;
    }

    /// <summary>
    /// Ignored while someone holds the ball, so repeated trigger and RPC calls cannot steal it; the
    /// ground-ball animation is triggered before ownership changes.
    /// </summary>
    public void TryPickUpBall(mPlayerControl nOwner){
        if(owner == null){
            nOwner._Control.TriggerGroundBall("GroundBall");
            AdjustOwner(nOwner);
        }
    }

    /// <summary>
    /// Unlike TryPickUpBall, this takes the ball even from a current owner. The team ID is sent
    /// plus one, so team 0 arrives as 1 and ConfirmBallPickUp reads the local list, while team 1
    /// arrives as 2 and reads the visitor list.
    /// </summary>
    public void CatchShot(mPlayerControl nOwner){
        AdjustOwner(nOwner);
        if(nOwner != null && GameController.instance.active_Interface.isOnlineGame()){
            if(PhotonNetwork.isMasterClient){
                instance.network_View.RPC("ConfirmBallPickUp", PhotonTargets.Others, (int)nOwner.GetPlayer().GetFormationPosition(), nOwner.GetPlayer()._Team.GetID() + 1); //On own team, so always local, local is always 1
            }
        }
    }

    /// <summary>
    /// Any machine may send this, not only the master. Receivers get -1/-1 for a null owner, and
    /// ownership changes locally in both online and offline games.
    /// </summary>
    public void ForceBallChange(mPlayerControl nOwner){
        if(GameController.instance.active_Interface.isOnlineGame()){
            int _Position = -1;
            int _Team_ID = -1;
            if(nOwner != null){ //An own-team/turnover event
                _Position = (int)nOwner.GetPlayer().GetFormationPosition();
                _Team_ID = nOwner.GetPlayer()._Team.GetID(); //Host will be team 1 always, master does not own the object so is always 2
            } //If nor then guard broke in own half
            // DemandBallPickUp maps team 0 to the local list and any other ID to the visitor list;
            // -1 clears ownership there.
            network_View.RPC("DemandBallPickUp", PhotonTargets.Others, _Position, _Team_ID);
            mSoundManager.instance.TriggerCatchSFX();
        }
        AdjustOwner(nOwner);
    }

    /// <summary>
    /// Central possession change. It counts turnovers, sets a stamina floor, releases the previous
    /// holder, then for a non-null player marks the ball owned, sets input and Offense flags,
    /// freezes physics, records the shooter, may reset the shot clock and notifies the team AI.
    /// </summary>
    private void AdjustOwner(mPlayerControl nOwner){
        if(nOwner != null){ //Just caused a turnover
            // Compares with last_Owner, the most recent releaser, not with the current owner. The
            // turnover is charged to the team of the player who lost it.
            if(last_Owner != null && last_Owner.GetPlayer()._Team.GetID() != nOwner.GetPlayer()._Team.GetID()){
                last_Owner.GetPlayer()._Team._Team_Stats.AddTurnovers(last_Owner); //Only if across teams
            }
            // Stamina below 20 is lifted to exactly 20: a player at 12 gets 20, one at 35 keeps
            // 35.
            if(nOwner.GetPlayer()._Data._Current_Stamina < 20){ //Ballhandling determines maxstamina, so give player the boost 
                nOwner.GetPlayer()._Data._Current_Stamina = 20.0f;
            }
        }
        // The previous holder is released, but unlike ReleaseBall the owner history is not
        // shifted, so last_Owner still names the earlier releaser.
        if(owner != null){ //Positional alert for CPU AI
            owner.ReleaseballFromPlayer(); 
        }
        else{ //If no one was in possession, then the player just received a pass, reset inputs
            // Button states reset when a loose ball is taken, but not while it is still Passing.
            if(mBallStateManager.instance.GetState() != mBallStateManager.Ball_State.Passing)
                MatchController.instance.ResetButtonStates();
        }

        // Assigned before the null check, so AdjustOwner(null) still clears possession.
        owner = nOwner; //This player is the new player, does not flag if null, used for a lot of logic
        // The null path returns before ball state, physics and Offense flags change.
        if(nOwner == null){ //Nobody takes it: the ball stays loose, so its shadow shows
            _Shadow.gameObject.SetActive(true);
            return;
        }
        // Adds the ball to the new holder before its state is marked Owned.
        nOwner.AddBallToPlayer(); //This purely adjusts local stuff
        mBallStateManager.instance.MakeOwned();

        // Input moves to the new owner only when that owner is on this machine's team.
        if(nOwner.GetPlayer()._Team.GetID() == GameController.instance.GetPlayerID()){
            MatchController.instance.SetInputPlayer(owner); //Input player for our input controller
        }

        //Same logic as last turnover, we set animation params in the animator controlled by the state
        mTeam _Local_Team = GameController.instance.active_Interface.GetLocalTeam();
        mTeam _Visitor_Team = GameController.instance.active_Interface.GetVisitorTeam();
        // The holding team's players get Offense true and the other team's players get false. Only
        // the local list skips animators that are not active and enabled, and it does so only in
        // this branch.
        if(nOwner.GetPlayer()._Team.GetID() == 0){
            //Send Visitor to defense enum
            for(int i = 0; i < _Local_Team.player_List.Count; i++){
                if(_Local_Team.player_List[i].GetObject()._Animator.isActiveAndEnabled)
                    _Local_Team.player_List[i].GetObject()._Animator.SetBool("Offense", true);
            }
            
            for(int i = 0; i < _Visitor_Team.player_List.Count; i++){
                _Visitor_Team.player_List[i].GetObject()._Animator.SetBool("Offense", false);
            }
        }
        else{
            for(int i = 0; i < _Local_Team.player_List.Count; i++){
                _Local_Team.player_List[i].GetObject()._Animator.SetBool("Offense", false);
            }
            for(int i = 0; i < _Visitor_Team.player_List.Count; i++){
                _Visitor_Team.player_List[i].GetObject()._Animator.SetBool("Offense", true);
            }
        }

        //We stop players' feet from sticking to the ball, the ball is just another component of the player that's visual, everything goes physical as deemed
        instance.rBody.isKinematic = true;
        instance.rBody.useGravity = false;

        // Every new owner is recorded as the shooter, and ShotBounceOffNet and the goalie check
        // read this field.
        if(instance.owner != null){
            mBallStateManager.instance._Last_Shooting_Data._Shooter = instance.owner;
        }

        //Begin shot clock
        if(last_Owner == null || last_Owner.GetPlayer()._Team.GetID() != owner.GetPlayer()._Team.GetID()) {
            mMatchUI.instance.ResetShotClock();
        }

        // Tells the holding team's AI which player now has the ball.
        owner.GetPlayer()._Team.GetAI().GetBall(owner.GetPlayer());

        //Show shadow of ball icon only if not owned
        if(owner != null){
            owner._Control.playerBehaviour.offenseOnBall = OffenseOnBall.Active;
            _Shadow.gameObject.SetActive(false);
            // Stamped with match time, so it can be compared with the times in RequestBallPickUp.
            _Last_Pickup_Time = MatchStateManager.instance.GetMatchTime();
        }
        else{
            _Shadow.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Shows the shadow even if nobody held the ball, but shifts history and clears the Offense
    /// flags only when there was an owner.
    /// </summary>
    public void ReleaseBall(){
        _Shadow.gameObject.SetActive(true);
        if(owner != null){
            old_last_owner = last_Owner;
            last_Owner = owner;
            _Time_Old_last_Ball_Change = _Time_Last_Ball_Change;
            // Example: A drops the ball, B takes it and then drops it. last_Owner becomes B,
            // old_last_owner becomes A, and the times shift the same way.
            _Time_Last_Ball_Change = Time.time;

            if(owner != null)owner.ReleaseballFromPlayer();
            owner = null;

            mTeam _Local_Team = GameController.instance.active_Interface.GetLocalTeam();
            mTeam _Visitor_Team = GameController.instance.active_Interface.GetVisitorTeam();
            // After a release no one is on offense, so both teams get false; on the local team
            // only players with an active, enabled animator are changed.
            for(int i = 0; i < _Local_Team.player_List.Count; i++){
                if(_Local_Team.player_List[i].GetObject()._Animator.isActiveAndEnabled)
                    _Local_Team.player_List[i].GetObject()._Animator.SetBool("Offense", false);
            }
            for(int i = 0; i < _Visitor_Team.player_List.Count; i++){
                _Visitor_Team.player_List[i].GetObject()._Animator.SetBool("Offense", false);
            }
        }
    }

    //Handling Deflections of Shots
    void OnCollisionEnter(Collision collision){
        // Only a moving shot or pass bounces, and only off an object tagged "Net".
        if(mBallStateManager.instance.GetState() == mBallStateManager.Ball_State.Shooting || mBallStateManager.instance.GetState() == mBallStateManager.Ball_State.Passing){
            if (collision.gameObject.tag == "Net")
            {
                ShotBounceOffNet();
            }
        }
    }

    /// <summary>
    /// Marks the ball recently free, then sends it back from the net toward the side the shot came
    /// from.
    /// </summary>
    private void ShotBounceOffNet(){
        mBallStateManager.instance.MakeRecentlyFree();
        // Points from the shot origin to the ball's current position.
        Vector3 _New_Direction = (instance.transform.position - mBallStateManager.instance._Last_Shooting_Data._Origin_Vector).normalized;
        // Only y is replaced, so the vector is no longer unit length. Example: origin (0,1,0) and
        // ball (10,1,0) give (1,0,0), which becomes (1,0.15,0).
        _New_Direction = new Vector3(_New_Direction.x, 0.15f, _New_Direction.z);
        Debug.Log("Bouncing! " + _New_Direction + " " + mBallStateManager.instance._Last_Shooting_Data._Origin_Vector);
        //Send all this off!
        if(GameController.instance.active_Interface.isOnlineGame()){
            if(PhotonNetwork.isMasterClient){
                // The master tells the other machines, which apply the same bounce through
                // BounceGoFree with five times the direction, as the non-master branch below does
                // locally.
                network_View.RPC("NetworkBounceOffNet", PhotonTargets.Others, instance.rBody.transform.position, _New_Direction);
            }
            else{
                instance.networkBall.BounceGoFree(_New_Direction * 5.0f);
            }
        }
        if(!GameController.instance.active_Interface.isOnlineGame() || PhotonNetwork.isMasterClient){
            // Only the master or offline game sets velocity directly. The negative scale reverses
            // the direction: (1,0.15,0) becomes (-15,-2.25,0).
            instance.rBody.velocity = _New_Direction * -15.0f; //From origin vector
        }
    }

    /// <summary>
    /// Runs on every physics step while a collider overlaps, so each branch can repeat until the
    /// state changes. It acts only in live match states, while the ball is loose and for objects
    /// tagged "mPlayer".
    /// </summary>
    void OnTriggerStay(Collider other){
        if(MatchStateManager.instance.GetState() == MatchStateManager.Match_State.Playing || MatchStateManager.instance.GetState() == MatchStateManager.Match_State.Face_Off_Free || MatchStateManager.instance.GetState() == MatchStateManager.Match_State.PreGame){
            if(owner == null){
                if(other.tag == "mPlayer" ){
                    mPlayerControl _Player = other.gameObject.GetComponent<mPlayerControl>();

                    // Free ball: in online games a non-master only asks for the ball, and the
                    // master decides.
                    if(mBallStateManager.instance.GetState() == mBallStateManager.Ball_State.Free){
                        if(GameController.instance.active_Interface.isOnlineGame()){
                            if(!PhotonNetwork.isMasterClient){ //If not the master client (Meaning its on our end) make a request for the ball!!
                                // Only this machine's own players ask, sending their formation
                                // position and the match time of the touch; RequestBallPickUp uses
                                // that time to settle conflicts.
                                if(_Player.GetPlayer()._Team.GetID() == GameController.instance.GetPlayerID()){
                                    network_View.RPC("RequestBallPickUp", PhotonTargets.MasterClient, (int)_Player.GetPlayer().GetFormationPosition(), MatchStateManager.instance.GetMatchTime());
                                }
                            }
                            else{
                                // The master picks up here only for its own team; the other
                                // machine's players arrive through RequestBallPickUp.
                                if(_Player.GetPlayer()._Team.GetID() != GameController.instance.GetPlayerID()){ //We just pick it up automatically if its our own player!
                                    return;
                                }
                                if(_Player.stateManager.getState() == mPlayerStateManager.mPlayerState.CONTROLLING){ //Prevents being pulled back into players
                                    // Team value 1 makes receivers read their local list in
                                    // ConfirmBallPickUp. The RPC is sent before the local pickup.
                                    network_View.RPC("ConfirmBallPickUp", PhotonTargets.Others, (int)_Player.GetPlayer().GetFormationPosition(), 1); //Always send it from the host perspective since host is team 0 always
                                    TryPickUpBall(_Player);
                                }
                            }
                        }
                        else{
                            // Offline, any controlling player on either team takes the ball.
                            if(_Player.stateManager.getState() == mPlayerStateManager.mPlayerState.CONTROLLING){ //Prevents being pulled back into players
                                TryPickUpBall(_Player);
                            }
                        }
                    }
                    //Player is goalie and will try to save the ball
                    else if(_Player.GetPlayer().GetFormationPosition() == mFormationManager.Position_Names.Goalie){
                        // Saves count against a shot by another player, or while the ball is
                        // recently free right after a shot, which covers contact that lasts past
                        // the bounce.
                        if((mBallStateManager.instance.GetState() == mBallStateManager.Ball_State.Shooting && mBallStateManager.instance._Last_Shooting_Data._Shooter != _Player) || //Dashes target A->B and deflections A<->/->B
                        (mBallStateManager.instance.GetState() == mBallStateManager.Ball_State.Recently_Free && mBallStateManager.instance.GetLastState() == mBallStateManager.Ball_State.Shooting)){ //The case where it's still triggering
                            // Only the master or offline game runs the save, so it resolves once.
                            if(!GameController.instance.active_Interface.isOnlineGame() || PhotonNetwork.isMasterClient){
                                _Player.GetPlayer()._Team.GetAI()._Goalie_AI.BallHitGoalie();
                            }
                        }
                    }
                }
            }
        }
    }

    [PunRPC]
    private void DemandBallPickUp(int formation_position, int Team_ID){
        // -1 clears ownership; the lookup below then still searches the visitor list for formation
        // position -1.
        if(Team_ID == -1){
            AdjustOwner(null);
        }

        List<mPlayer> _Relevant_Team = null;
    //We compare team ID's here, master client own's team 1 (0) the ball will always be team 1 (0) on this end
        if(Team_ID == 0){
            _Relevant_Team = GameController.instance.active_Interface.GetLocalTeam().player_List;
        }
        else{
            _Relevant_Team = GameController.instance.active_Interface.GetVisitorTeam().player_List;
        }
        for(int i = 0; i < _Relevant_Team.Count; i++){
            if(_Relevant_Team[i].GetFormationPosition() == (mFormationManager.Position_Names)formation_position){
                AdjustOwner(_Relevant_Team[i].GetObject());
                break;
            }
        }
    }

    [PunRPC]
    private void RequestBallPickUp(int formation_position, float _Time, PhotonMessageInfo info){
        float lag = Mathf.Abs((float)(PhotonNetwork.time - info.timestamp));

        if(owner == null || _Time < instance._Last_Pickup_Time){
            // Team value 2 makes the receiving machine read its visitor list; the master also
            // looks the player up in its own visitor list below.
            network_View.RPC("ConfirmBallPickUp", PhotonTargets.Others, formation_position, 2);
            List<mPlayer> _Relevant_Team = GameController.instance.active_Interface.GetVisitorTeam().player_List;
            for(int i = 0; i < _Relevant_Team.Count; i++){
                if(_Relevant_Team[i].GetFormationPosition() == (mFormationManager.Position_Names)formation_position){
                    if(owner == null){
                        // Free ball: a plain pickup. Otherwise ForceBallChange takes the ball from
                        // the owner and sends DemandBallPickUp to the others.
                        TryPickUpBall(_Relevant_Team[i].GetObject());
                    }
                    else if(owner != _Relevant_Team[i].GetObject()){ //The earlier request takes the ball from its owner, on every machine
                        ForceBallChange(_Relevant_Team[i].GetObject());
                    }
                    break;
                }
            }
        }
    }

    [PunRPC]
    private void ConfirmBallPickUp(int formation_position, int team_ID){
        List<mPlayer> _Relevant_Team = null;
        //Team ID always in perspective of node, but goal 1 = local 2 = host
        if(team_ID == 2){ // We only receive this call, if it's ours!
            _Relevant_Team = GameController.instance.active_Interface.GetVisitorTeam().player_List;
        }
        else{
            _Relevant_Team = GameController.instance.active_Interface.GetLocalTeam().player_List;
        }
        for(int i = 0; i < _Relevant_Team.Count; i++){
            if(_Relevant_Team[i].GetFormationPosition() == (mFormationManager.Position_Names)formation_position){
                TryPickUpBall(_Relevant_Team[i].GetObject());
                break;
            }
        }
    }

    [PunRPC]
    private void CorrectBadNetworkState(int ball_State, int _Team_ID, int _Player_ID){
        Debug.Log("Recieved correction");      
        mPlayerControl _Relevant_Person = null;
        if(_Player_ID != -1){
            List<mPlayer> _Relevant_Team;
            // Team 1 reads the visitor list and any other value the local list. The loop has no
            // break, so the last player at that position wins; if none matches, ownership is
            // cleared.
            if(_Team_ID == 1){ //Team 0, the master's, is the local team on every machine
                _Relevant_Team = GameController.instance.active_Interface.GetVisitorTeam().player_List;
            }
            else{
                _Relevant_Team = GameController.instance.active_Interface.GetLocalTeam().player_List;
            }
            for(int i = 0 ; i < _Relevant_Team.Count; i++){
                if(_Relevant_Team[i].GetFormationPosition() == (mFormationManager.Position_Names)_Player_ID){
                    _Relevant_Person = _Relevant_Team[i].GetObject();
                }
            }
            instance.AdjustOwner(_Relevant_Person);
        }
        else{
            instance.AdjustOwner(null);
        }
        // Runs after AdjustOwner, which sets Owned for a non-null player, so the master's state
        // overrides it.
        mBallStateManager.instance.SetState((mBallStateManager.Ball_State)ball_State);
    }

    [PunRPC]
    private void NetworkPass(int pass_color, float _Pass_Distance, float _Pass_Accuracy, float _Duration, Vector3 _P_Target, int _Origin, int _Target, float nCompletion_Time, PhotonMessageInfo info){
        float lag = Mathf.Abs((float)(PhotonNetwork.time - info.timestamp)); 
        mPlayerControl _Pass_Origin = null;
        mPlayerControl _Pass_Target = null;
        List<mPlayer> _Relevant_Team;
        // The sender's players sit in the opposite list from this machine's view: player ID 0
        // reads the visitor list and any other ID the local list. Origin and target are looked up
        // in the same list.
        if(GameController.instance.GetPlayerID() == 0){
            _Relevant_Team = GameController.instance.active_Interface.GetVisitorTeam().player_List;
        }
        else{
             _Relevant_Team = GameController.instance.active_Interface.GetLocalTeam().player_List;
        }

        for(int i = 0 ; i < _Relevant_Team.Count; i++){
            if(_Relevant_Team[i].GetFormationPosition() == (mFormationManager.Position_Names)_Origin){
                _Pass_Origin = _Relevant_Team[i].GetObject();
            }

            if(_Relevant_Team[i].GetFormationPosition() == (mFormationManager.Position_Names)_Target){
                _Pass_Target = _Relevant_Team[i].GetObject();
            }
        }

        // The master rejects a pass from a player it does not see holding the ball, sends its own
        // owner and state back, and stops. Other machines do not run this check.
        if(PhotonNetwork.isMasterClient && instance.owner != _Pass_Origin){
            int _Team_ID = -1;
            int _Player_ID = -1;
            int _Ball_State = (int)mBallStateManager.instance.GetState();
            if(instance.owner != null){
                _Team_ID = instance.owner.GetPlayer()._Team.GetID();
                _Player_ID = (int)instance.owner.GetPlayer().GetFormationPosition();
            }
            instance.network_View.RPC("CorrectBadNetworkState", PhotonTargets.Others, _Ball_State, _Team_ID, _Player_ID);
            Debug.Log("PASSING STATE NEEDS SYNCH TO MASTER");
            return;
        }

        mPassingData _Data = new mPassingData();
        _Data._Pass_Color = (mPassingData.PASS_ACCURACY_COLOR)pass_color;
        _Data._Pass_Distance = _Pass_Distance;
        _Data._Pass_Accuracy = _Pass_Accuracy;
        _Data._Duration = _Duration;
        _Data._Pass_Target = _P_Target;
        // Lag is the absolute gap in seconds between now and the sender's timestamp.
        _Data._Network_Lag = lag;
        _Data._Origin = _Pass_Origin;
        _Data._Target = _Pass_Target;
        _Data._Completion_Time = nCompletion_Time;
        // Arch height grows linearly with distance, in units of DISTANCE_PER_ONE_HEIGHT.
        _Data._Arch_Height = _Data._Pass_Distance/ mBallStateManager.DISTANCE_PER_ONE_HEIGHT;

        // The data is stored on the passer before ActivatePass, so the pass state can read it.
        _Pass_Origin.event_Manager._Last_Passing_Data = _Data.Clone();
        _Pass_Origin.stateManager.ActivatePass(_Pass_Target);
    }

    [PunRPC]
    private void NetworkShot(int _Origin, int n_Expected_Shot_Position, Vector3 n_Expected_Shot_Target, float n_Shot_Meter_Fill, float b_Shot_Duration, 
    Vector3 _Shot_Origin, Vector3 b_Shot_Calculated_Goal, Vector3 b_Velocity, float _Floor_Time, float _Ground_Time, float _Completion_Time, PhotonMessageInfo info){
        float lag = Mathf.Abs((float)(PhotonNetwork.time - info.timestamp));

        mPlayerControl _Shot_Player = null;
        List<mPlayer> _Relevant_Team;
        if(GameController.instance.GetPlayerID() == 0){
            _Relevant_Team = GameController.instance.active_Interface.GetVisitorTeam().player_List;
        }
        else{
             _Relevant_Team = GameController.instance.active_Interface.GetLocalTeam().player_List;
        }

        for(int i = 0 ; i < _Relevant_Team.Count; i++){
            if(_Relevant_Team[i].GetFormationPosition() == (mFormationManager.Position_Names)_Origin){
                _Shot_Player = _Relevant_Team[i].GetObject();
            }
        }

        if(PhotonNetwork.isMasterClient && instance.owner != _Shot_Player){
            int _Team_ID = -1;
            int _Player_ID = -1;
            int _Ball_State = (int)mBallStateManager.instance.GetState();
            if(instance.owner != null){
                _Team_ID = instance.owner.GetPlayer()._Team.GetID();
                _Player_ID = (int)instance.owner.GetPlayer().GetFormationPosition();
            }
            instance.network_View.RPC("CorrectBadNetworkState", PhotonTargets.Others, _Ball_State, _Team_ID, _Player_ID);
            Debug.Log("SHOOTING STATE NEEDS SYNCH TO MASTER");
            return;
        }

        _Shot_Player.event_Manager._Expected_Shot_Position = (mShootingData.SHOT_POSITION)n_Expected_Shot_Position;
        _Shot_Player.event_Manager._Expected_Shot_Target = n_Expected_Shot_Target;
        mBallStateManager.instance._Shot_Meter_Fill = n_Shot_Meter_Fill;

        mBallStateManager.instance._Last_Shooting_Data._Network_Lag = lag;
        mBallStateManager.instance._Last_Shooting_Data._Origin_Vector = _Shot_Origin;
        mBallStateManager.instance._Last_Shooting_Data.b_Shot_Calculated_Goal = b_Shot_Calculated_Goal;
        mBallStateManager.instance._Last_Shooting_Data.b_Velocity = b_Velocity;
        mBallStateManager.instance._Last_Shooting_Data.b_Shot_Duration = b_Shot_Duration;
        mBallStateManager.instance._Last_Shooting_Data._Floor_Collision_Time = _Floor_Time;
        // The _Ground_Time argument fills the goal collision time field.
        mBallStateManager.instance._Last_Shooting_Data._Goal_Collision_Time = _Ground_Time;
        mBallStateManager.instance._Last_Shooting_Data._Completion_Time = _Completion_Time;
        mBallStateManager.instance._Last_Shooting_Data._Shooter = _Shot_Player;

        // Started only after all shot data is written, so the shot state reads the values sent.
        _Shot_Player.stateManager.ActivateShot();
    }

    //NETWORK MATCH STATE DATA - Some need to cross check in from the Node clients to master in case there's synch issues
    [PunRPC]
    public void NetworkResetBall(){
        instance.rBody.velocity = Vector3.zero;
        mBallStateManager.instance.SetState(mBallStateManager.Ball_State.Free); //Cant be owned since ball was forced
    }

    [PunRPC]
    public void NetworkOutOfBounds(int _Team_ID, int _Winner_ID, int _Defender_ID, Vector3 _Out_Of_Bounds_Position){
        if(_Team_ID == -1){
            return;
        }

        MatchStateManager.instance._Out_Of_Bounds_Position = _Out_Of_Bounds_Position;

        mPlayerControl _Winner = null;
        mPlayerControl _Defender = null;

        List<mPlayer> _Relevant_Team;
        List<mPlayer> _Alternate_Team;
        // Team 0 takes the winner from the local list and the defender from the visitor list; any
        // other ID swaps the lists.
        if(_Team_ID == 0){
            _Relevant_Team = GameController.instance.active_Interface.GetLocalTeam().player_List;
            _Alternate_Team = GameController.instance.active_Interface.GetVisitorTeam().player_List;
        }
        else{
            _Relevant_Team = GameController.instance.active_Interface.GetVisitorTeam().player_List;
            _Alternate_Team = GameController.instance.active_Interface.GetLocalTeam().player_List;
        }

        for(int i = 0 ; i < _Relevant_Team.Count; i++){
            if(_Relevant_Team[i].GetFormationPosition() == (mFormationManager.Position_Names)_Winner_ID){
                _Winner = _Relevant_Team[i].GetObject();
                break;
            }
        }

        for(int i = 0 ; i < _Alternate_Team.Count; i++){
            if(_Alternate_Team[i].GetFormationPosition() == (mFormationManager.Position_Names)_Defender_ID){
                _Defender = _Alternate_Team[i].GetObject();
                break;
            }
        }

        MatchStateManager.instance._OutOfBounds_Target = _Winner;
        MatchStateManager.instance._OutOfBounds_Defender = _Defender;

        // Both players are used directly, so both IDs must match a player in their lists.
        MatchStateManager.instance._OutOfBounds_Target.movement_Manager.SetDefaultState(MovementStateManager.MOVE_STATE.STANDARD);
        MatchStateManager.instance._OutOfBounds_Defender.movement_Manager.SetDefaultState(MovementStateManager.MOVE_STATE.STANDARD);

        // Unlike NetWorkPenaltyBounds, the holder is not released here; the ball is stopped and
        // set Free before the match enters Ball_Out_Of_Bounds.
        instance.rBody.velocity = Vector3.zero;
        mBallStateManager.instance.SetState(mBallStateManager.Ball_State.Free);
        MatchStateManager.instance.SetState(MatchStateManager.Match_State.Ball_Out_Of_Bounds);
    }

    [PunRPC]
    private void SyncNetworkClock(float _Last_Time, PhotonMessageInfo info){
        float lag = Mathf.Abs((float)(PhotonNetwork.time - info.timestamp)); //They don't know about what the client should see on match time

        MatchStateManager.instance.Match_Time = _Last_Time + lag;
    }

    [PunRPC]
    private void RequestSync(){
        instance.network_View.RPC("SyncNetworkClock", PhotonTargets.Others, MatchStateManager.instance.Match_Time);
    }

    [PunRPC]
    private void PauseForDisconnect() {
        mConnectionManager.instance.ActivatePauseForLag();
    }

    [PunRPC]
    private void UnpauseForDisconnect(){
        mConnectionManager.instance.ActivateUnpauseForLag();
    }

    [PunRPC]
    private void SetPregameTimer(float _Stamp, PhotonMessageInfo info){
        float lag = Mathf.Abs((float)(PhotonNetwork.time - info.timestamp));

        MatchStateManager.instance.SetPregameTime(_Stamp);
    }

    //These would be actions that require the client's action to effect the game anyway, since the foot faulting occurs with the client's action with movement
    [PunRPC]
    private void SetFaceoffData(int id, Vector2 _Dir, float _Dist, PhotonMessageInfo info){
        MatchStateManager.instance.SetFaceOffResolveData(id, _Dir, _Dist); //The sender's meter distance, as both sides judge the face off by it
    }

    [PunRPC]
    private void TryRegisterGoal(int TEAM_ID, float _Time_Stamp, PhotonMessageInfo info){
        if(MatchStateManager.instance.GetState() == MatchStateManager.Match_State.Playing){
            if(TEAM_ID == 0){
                mBallStateManager.instance.MakeScored(1);
            }
            else{
                mBallStateManager.instance.MakeScored(0);
            }

            // Others apply the same mapping in AlertClientGoal, which also counts it only in
            // Playing.
            instance.network_View.RPC("AlertClientGoal", PhotonTargets.Others, TEAM_ID, MatchStateManager.instance.Match_Time);
        }
    }

    [PunRPC]
    private void AlertClientGoal(int TEAM_ID, float _Time_Stamp, PhotonMessageInfo info){
        if(MatchStateManager.instance.GetState() == MatchStateManager.Match_State.Playing){
            if(TEAM_ID == 0){
                mBallStateManager.instance.MakeScored(1);
            }
            else{
                mBallStateManager.instance.MakeScored(0);
            }
        }
    }

    [PunRPC]
    private void NetWorkPenaltyBounds(int _Team_ID, int _Winner_ID, int _Defender_ID, Vector3 _Pos){
        if(_Team_ID == -1){
            return;
        }

        mPlayerControl _Winner = null;
        mPlayerControl _Defender = null;

        List<mPlayer> _Relevant_Team = null;
        List<mPlayer> _Alternate_Team = null;

        if(_Team_ID == 0){
            _Relevant_Team = GameController.instance.active_Interface.GetLocalTeam().player_List;
            _Alternate_Team = GameController.instance.active_Interface.GetVisitorTeam().player_List;
        }
        else{
            _Relevant_Team = GameController.instance.active_Interface.GetVisitorTeam().player_List;
            _Alternate_Team = GameController.instance.active_Interface.GetLocalTeam().player_List;
        }

        for(int i = 0 ; i < _Relevant_Team.Count; i++){
            if(_Relevant_Team[i].GetFormationPosition() == (mFormationManager.Position_Names)_Winner_ID){
                _Winner = _Relevant_Team[i].GetObject();
                break;
            }
        }

        for(int i = 0 ; i < _Alternate_Team.Count; i++){
            if(_Alternate_Team[i].GetFormationPosition() == (mFormationManager.Position_Names)_Defender_ID){
                _Defender = _Alternate_Team[i].GetObject();
                break;
            }
        }

        MatchStateManager.instance._OutOfBounds_Target = _Winner;
        MatchStateManager.instance._OutOfBounds_Defender = _Defender;
        MatchStateManager.instance._Out_Of_Bounds_Position = _Pos;

        // ReleaseBall shifts the owner history, shows the shadow and clears the Offense flags
        // before the ball is stopped.
        instance.ReleaseBall();
        instance.rBody.velocity = Vector3.zero;
        MatchStateManager.instance.SetState(MatchStateManager.Match_State.Ball_Out_Of_Bounds);
        mBallStateManager.instance.SetState(mBallStateManager.Ball_State.Dropped);
    }


    //Bounce off net
    [PunRPC]
    public void NetworkBounceOffNet(Vector3 _Pos, Vector3 _Vel){
        mBallStateManager.instance.MakeRecentlyFree();
        instance.networkBall.BounceGoFree(_Vel * 5.0f); 
    }
}
