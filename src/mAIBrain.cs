/*
 * Decides where one AI-controlled player should move and hands each goal to its movement manager.
 * Update simulates a reaction delay: when the ball's owner changes, it waits a random,
 * difficulty-based time before copying the new carrier or pass target into
 * _Brains_Active_Ball_Character. The positioning methods read that delayed value instead of the
 * live owner. UseReactionBasedMovement then shadows the assigned target when it holds the ball, or
 * hovers between the target and the team's net otherwise. Other methods hold formation slots,
 * chase the ball or a pass, and handle out-of-bounds restarts. Most goals pass through TryMoveTo,
 * which flattens them to y = 0, sidesteps opponents in the carrier's way, and cancels the goal
 * unless the player's state allows moving.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class mAIBrain  {

    mPlayer _Player;

    //@ The player target for the AI. If this is null, the AI becomes independent
	mPlayer _AI_Target;

    public static float MIN_STOPPING_DISTANCE = 0.1f;
    public static float WHEN_TO_WALK = 0.75f;

    /// <summary>
    /// Absolute x coordinate that HoverAtThird hovers at: +15 for team IDs other than 1 and -15 for
    /// team 1.
    /// </summary>
    public static float _MID_HOVER_VALUE = 15f;

    /// <summary>
    /// Bounds that HoverAtThird clamps the hover z to, keeping the goal within -16 to 16.
    /// </summary>
    public static float _RESTRAINING_LINE_MAX = 16f;
    public static float _RESTRAINING_LINE_MIN = -16f;

    public static float _LEAD_DISTANCE = 1f;

    /// <summary>
    /// Written to _State by HoverDefense and StickTarget to record which behaviour ran last.
    /// </summary>
    public enum Brain_State{
        STICK_TARGET,
        HOVER_DEFENSE,
    }



    float _Last_Tackle_Event_Time;

    UnityEngine.Vector3 _Target_Vector = UnityEngine.Vector3.zero;
    private float _TACKLE_SPACING = 1.5f;

    /// <summary>
    /// Field initializers run before this body, so a difficulty not matched below keeps a 0.75 to
    /// 1.5 s window with no extra pass delay. Example, MEDIUM: an ordinary owner change waits 0.5
    /// to 0.81 s and a pass waits 0.5 to 1.3 s.
    /// </summary>
    public mAIBrain(mPlayer n_Player){
        _Player = n_Player;

        // Set up the reaction times
        if( _Player._Team.GetData()._diffuculty == mTeamData.DIFFICULTY.HARD){
            _Reaction_Time_For_Pass = 0.5f;
            _REACTION_LOW = 0.7f;
            _REACTION_HIGH = 1.25f;
        }else if( _Player._Team.GetData()._diffuculty == mTeamData.DIFFICULTY.EASY){
            _Reaction_Time_For_Pass = 0.5f;
            _REACTION_LOW = 0.7f;
            _REACTION_HIGH = 1.25f;
        }else if( _Player._Team.GetData()._diffuculty == mTeamData.DIFFICULTY.MEDIUM){
            _Reaction_Time_For_Pass = 0.5f;
            _REACTION_LOW = 0.5f;
            _REACTION_HIGH = 0.8f;
        }else if( _Player._Team.GetData()._diffuculty == mTeamData.DIFFICULTY.VERY_HARD){
            _Reaction_Time_For_Pass = 0.25f;
            _REACTION_LOW = 0.25f;
            _REACTION_HIGH = 0.65f;
        }
    }

    float _REACTION_LOW = 0.75f;
    float _REACTION_HIGH = 1.5f;

    //@ When was the last time this AI was notified of a brain event
    bool isBrainReacting;
    float _Brain_Reaction_Time_Stamp;
    float _Reaction_Time_Roll;

    public void SetHoverPercent( float _P ){
        _Hover_Percent = _P;
    }
    /// <summary>
    /// Fraction of the target-to-net distance at which HoverDefense places the player, measured
    /// from the target; at the default 0 the hover point is the target itself.
    /// </summary>
    float _Hover_Percent = 0f;

    //@ Who was the owner, and did be go through the reaction process yet?
    mPlayerControl _Brains_Active_Ball_Character;
    /// <summary>
    /// True while a reaction countdown runs after the ball's owner stopped matching
    /// _Brains_Active_Ball_Character.
    /// </summary>
    bool isBrainReactingToBallOwner;
    float _Brain_Reaction_Owner_Time_Stamp;
    /// <summary>
    /// Seconds left before the new owner is adopted; zero or below once the delay has elapsed.
    /// </summary>
    float _Reaction_Owner_Time_Roll;
    float _Brain_Reaction_Movement_Time;
    float _Reaction_Time_For_Pass;


    //@ Sets the target of this tracking brain
	public void SetAITarget(mPlayer _Target){

		// GetObject is called on _Target, so it must be non-null here; the target's object also
		// becomes the initial _Last_Stick_Target.
		_AI_Target = _Target;
        _Last_Stick_Target = _AI_Target.GetObject();
    }

    public mPlayer GetAITarget(){
        return _AI_Target;
    }

    public void Update(){
        

       


        // Runs only while the remembered carrier differs from the live owner, and each mismatch
        // starts at most one roll, so the delay is not re-rolled every frame.
        if(_Brains_Active_Ball_Character != mBall.instance.owner){
            if(isBrainReactingToBallOwner == false){
                isBrainReactingToBallOwner = true;
                // Free is read from the previous ball state and Passing from the current one: a
                // ball that was just loose is taken at once, while a pass gets the longer window
                // widened by _Reaction_Time_For_Pass.
                if( mBallStateManager.instance.GetLastState() == mBallStateManager.Ball_State.Free){
                    _Reaction_Owner_Time_Roll = 0;
                }else if( mBallStateManager.instance.GetState() == mBallStateManager.Ball_State.Passing){
                    _Reaction_Owner_Time_Roll = UnityEngine.Random.Range(  _REACTION_LOW, _REACTION_HIGH + _Reaction_Time_For_Pass );
                }else{
                    _Reaction_Owner_Time_Roll = UnityEngine.Random.Range(_REACTION_LOW ,_REACTION_HIGH + 0.01f);
                } 
            }

            if(isBrainReactingToBallOwner == true){
                // Once the roll is spent, the checks below run every frame until someone can be
                // adopted, so an owner who appears later is picked up without a new delay.
                _Reaction_Owner_Time_Roll -= UnityEngine.Time.deltaTime;
                _Brain_Reaction_Movement_Time = 0;
                if(_Reaction_Owner_Time_Roll <= 0){
                    if(  mBallStateManager.instance.GetState() == mBallStateManager.Ball_State.Passing){
                        isBrainReactingToBallOwner = false;
                        _Brains_Active_Ball_Character  = mBallStateManager.instance.GetPassData()._Target;
                    }
                    // A real owner overrides the pass target set just above. When only the pass
                    // target was adopted, it still differs from the null owner, so the next frame
                    // starts a fresh roll.
                    if(mBall.instance.owner != null){
                        isBrainReactingToBallOwner = false;
                        _Brains_Active_Ball_Character = mBall.instance.owner;
                    }
                }
            }
        }

       
    }


    /**
        STICK TARGETING BEHAVIOR
    **/
    public void UseReactionBasedMovement(Brain_State _MovementState){
        
        // Compares against the delayed carrier, not mBall.instance.owner, so switching between
        // marking and hovering lags by the reaction roll; _AI_Target must be set.
        if(_Brains_Active_Ball_Character == _AI_Target.GetObject() ){
            StickTarget();
        }else{
            HoverDefense();
        }
    }

    public void ChasePass(){

        // Without a previous owner the method logs and returns, leaving whatever goal was set
        // before.
        if(mBall.instance.last_Owner == null){
            UnityEngine.Debug.Log("Chase pass bad");
            return;
        }

        TryMoveTo(mBallStateManager.instance.GetPassTargetPosition());
        // Debug line at height 1 from the player to the pass target, visible for half a second.
        UnityEngine.Debug.DrawLine( new UnityEngine.Vector3(_Player.GetObject().transform.position.x, 1, _Player.GetObject().transform.position.z), 
                                    new UnityEngine.Vector3(mBallStateManager.instance.GetPassTargetPosition().x, 1, mBallStateManager.instance.GetPassTargetPosition().z), 
                                    UnityEngine.Color.red, 0.5f);
    }

    public void ChaseBall(){
        UnityEngine.Vector3 _Target_Point = new UnityEngine.Vector3(mBall.instance.transform.position.x, 0, mBall.instance.transform.position.z);
        // Overshoots: the goal lies 3 units past the ball along the player-to-ball direction. A
        // player at (0,0,0) and a ball at (4,y,0) give (7,0,0).
        _Target_Point = ((_Target_Point - _Player.GetObject().transform.position ).normalized * 3f ) + _Target_Point; 
        TryMoveTo(_Target_Point);
    }

    public void OffensiveStickPoint(){
        

        
         // The slot this player's formation position maps to in the team's offensive formation,
         // resolved for its team ID.
         UnityEngine.Vector3 _Hold_Point = _Player._Team.GetAI().GetOffensiveFormation().GetTransformPosition(_Player.GetFormationPosition(),_Player._Team.GetID());
        TryMoveTo(_Hold_Point);
    }


    public void HoverAtThird(){
        // Without an assigned target the player falls back to its defensive formation slot.
        if(_AI_Target != null){
        float _Hover_Height = _MID_HOVER_VALUE;


        

        if( _Player._Team.GetID() == 1){
            _Hover_Height = -_MID_HOVER_VALUE;
        }

        Vector3 player_Target_Pos = new Vector3(_AI_Target.GetObject().transform.position.x, 0, _AI_Target.GetObject().transform.position.z);
        
        // The ahead vector is treated as a world position; only its z is kept and clamped, while x
        // is fixed by team.
        player_Target_Pos = _AI_Target.GetObject().movement_Manager.GetAheadVector();

       


        float _Final_Z = player_Target_Pos.z;
        
        

        // Example: an ahead z of 20 on team 1 gives the goal (-15, 0, 16).
        if(_Final_Z > _RESTRAINING_LINE_MAX){
            _Final_Z = _RESTRAINING_LINE_MAX;
        }

        if(_Final_Z < _RESTRAINING_LINE_MIN){
            _Final_Z = _RESTRAINING_LINE_MIN;
        }

        player_Target_Pos = new Vector3(_Hover_Height,0,_Final_Z);

        
        TryMoveTo(player_Target_Pos);

        }else{
            UnityEngine.Vector3 _Hold_Point = _Player._Team.GetAI().GetDefensiveFormation().GetTransformPosition(_Player.GetFormationPosition(),_Player._Team.GetID());
            TryMoveTo(_Hold_Point);
        }
    }




    /// <summary>
    /// Reached from UseReactionBasedMovement when the assigned target isn't the remembered carrier;
    /// _AI_Target must be non-null.
    /// </summary>
    public void HoverDefense(){
        _State = Brain_State.HOVER_DEFENSE;

        UnityEngine.Vector3 _Target_Point = new UnityEngine.Vector3(0,0,0);
        UnityEngine.Vector3 _Friendly_Net;

        // Team 0 guards Local_Net and any other team guards Visitor_Net; y is dropped so distances
        // are measured on the ground plane.
        if( _Player._Team.GetID() == 0){
            _Friendly_Net = MatchController.instance.Local_Net.transform.position;
        }else{
            _Friendly_Net = MatchController.instance.Visitor_Net.transform.position;
        }

        _Friendly_Net = new Vector3(_Friendly_Net.x, 0, _Friendly_Net.z);
                                           

        Vector3 _Target_Vector = _Friendly_Net - new Vector3(_AI_Target.GetObject().transform.position.x, 0, _AI_Target.GetObject().transform.position.z );

        Vector3 _Target_Position = new Vector3(_AI_Target.GetObject().transform.position.x, 0, _AI_Target.GetObject().transform.position.z );



        if( _Brains_Active_Ball_Character != null){
            float _Target_Distance = Vector3.Distance(_Friendly_Net, _Target_Position);
            Vector3 _Ball_Target_Vector =  new Vector3(_Brains_Active_Ball_Character.transform.position.x, 0, _Brains_Active_Ball_Character.transform.position.z ) - _Target_Position;
            // The direction is the normalized sum of the unit vectors toward the net and toward
            // the carrier, which is their bisector, scaled by _Hover_Percent of the target's
            // distance to the net. With the net ahead, the carrier 90° to the side, a 20-unit
            // distance and 0.5, the point lies 10 units along the 45° bisector. A carrier standing
            // on the target gives a zero vector, which normalizes to zero, so only the net
            // direction is used.
            _Target_Point =  _Target_Position + ( (_Target_Vector.normalized + _Ball_Target_Vector.normalized).normalized * (_Target_Distance * _Hover_Percent ) );
        }else{
            float _Target_Distance = Vector3.Distance(_Friendly_Net, new Vector3(_AI_Target.GetObject().transform.position.x, 0, _AI_Target.GetObject().transform.position.z ));
            // With no known carrier the point steps straight toward the net: 0.25 of a 20-unit
            // distance puts it 5 units in front of the target.
            _Target_Point = _Target_Position + _Target_Vector.normalized * _Hover_Percent * _Target_Distance;
        }
            
       


        // Within 0.4 of the new point the agent's current destination is sent again, so small
        // shifts of the computed point do not change the goal.
        if( Vector3.Distance(_Target_Point, _Player.GetObject().transform.position) <= 0.4f ){
            TryMoveTo(_Player.GetObject().NM_Agent.destination);
        }else{
            TryMoveTo(_Target_Point);
        }
        
    }

    /// <summary>
    /// Object from the most recent StickTarget or SetAITarget call; null when StickTarget received
    /// no target.
    /// </summary>
    public mPlayerControl _Last_Stick_Target;

    public void StickTarget(){
        // Uses the delayed carrier, which must be non-null.
        StickTarget(_Brains_Active_Ball_Character.GetPlayer());
    }


    /**
    Find the friendly net, and the targets goal vector
    Calculate a good defensive position that doesn't go behind the net to allow the target to score
    **/

    Brain_State _State;

    Vector3 _Last_Brain_Target = Vector3.zero;
    /// <summary>
    /// The ahead vector is a world point on the target's predicted path; this method takes the
    /// target's heading from it and the direction from it to this team's net.
    /// </summary>
    public void StickTarget(mPlayer s_Target){
        _State = Brain_State.STICK_TARGET;
        _Last_Stick_Target = s_Target != null ? s_Target.GetObject() : null;

        if(s_Target != null){
            // Find your friendly net
            Vector3 _Friendly_Net = Vector3.zero;
            if( _Player._Team.GetID() == 0){
                _Friendly_Net = new Vector3(MatchController.instance.Local_Net.transform.position.x, 0, MatchController.instance.Local_Net.transform.position.z );
            }else{
                _Friendly_Net = new Vector3(MatchController.instance.Visitor_Net.transform.position.x, 0, MatchController.instance.Visitor_Net.transform.position.z );
            }

            // Find the targets movement vector
            Vector3 _Target_Vector = s_Target.GetObject().movement_Manager.GetAheadVector();
            Vector3 _Target_Position = s_Target.GetObject().transform.position;

            _Target_Position = new Vector3(_Target_Position.x, 0, _Target_Position.z);

            Vector3 _Target_Movement_Normal = (_Target_Vector - _Target_Position).normalized;

            //Find the vector to go to the friendly net
            Vector3 _Net_Normal = (_Friendly_Net - _Target_Vector).normalized;

            //Find the distance from you to the target.
            float _Distance = Vector3.Distance(_Target_Position, _Player.GetObject().transform.position);

            // Do it
            _Last_Brain_Target = _Target_Position + _Target_Movement_Normal * _Distance + _Net_Normal;

            // The goal leads the target by the player's own distance along its heading, plus one
            // unit toward the net. With the target at the origin heading +x, the net straight down
            // -z and the player 3 away, the goal is (3,0,-1). A target with no heading gives a
            // zero normal, leaving only the unit step toward the net.
            TryMoveTo(_Last_Brain_Target);
        }else{
            // No target: hold the defensive formation slot, which is also stored as
            // _Last_Brain_Target.
            _Last_Brain_Target = _Player._Team.GetAI().GetDefensiveFormation().GetTransformPosition(_Player.GetFormationPosition(),_Player._Team.GetID());
            TryMoveTo(_Last_Brain_Target);
        }
    }


    public void GoToDefensivePosition(){
        UnityEngine.Vector3 _Hold_Point = _Player._Team.GetAI().GetDefensiveFormation().GetTransformPosition(_Player.GetFormationPosition(),_Player._Team.GetID());
        TryMoveTo(_Hold_Point);
    }

    public void GoToCurrentPosition(){
        UnityEngine.Vector3 _Hold_Point = _Player._Team.GetAI().GetCurrentFormation().GetTransformPosition(_Player.GetFormationPosition(),_Player._Team.GetID());
        TryMoveTo(_Hold_Point);
    }

    /// <summary>
    /// Sets the flattened goal directly on the movement manager, skipping TryMoveTo's opponent
    /// avoidance and player-state check.
    /// </summary>
    public void TryMovePostGoal(UnityEngine.Vector3 _Goal){


        _Goal = new Vector3 (_Goal.x, 0, _Goal.z);
        
        _Player.GetObject().movement_Manager.SetMovementGoal(_Goal);
    }



    public void HandleOutOfBoundsDefend(){
        // Clamps the restart spot to x from -44 to 44 and z from -18 to 18; a ball out at
        // (50,0,10) gives (44,0,10).
        UnityEngine.Vector3 _Hold_Point = new UnityEngine.Vector3(UnityEngine.Mathf.Clamp(MatchStateManager.instance.GetOutOfBoundsPosition().x,-44, 44),0, UnityEngine.Mathf.Clamp(MatchStateManager.instance.GetOutOfBoundsPosition().z,-18,18));
        TryMoveTo(_Hold_Point);
        // The distance includes the player's height against a y of 0. Once there, the player turns
        // toward the unclamped restart spot.
        if(Vector3.Distance(_Hold_Point, _Player.GetObject().transform.position) < 0.25f){
            _Player.GetObject().movement_Manager.TurnTo(MatchStateManager.instance.GetOutOfBoundsPosition());
        }
    }
    
    //@ Go to the target, get as close to the side line of the out of bounds area
    public void HandleOutOfBoundsChase(){
        Vector3 _Friendly_Net = Vector3.zero;
        // Picks the net opposite to the one HoverDefense and StickTarget use for the same team ID.
        if( _Player._Team.GetID() == 0){
            _Friendly_Net = new Vector3(MatchController.instance.Visitor_Net.transform.position.x, 0, MatchController.instance.Visitor_Net.transform.position.z );
        }else{
            _Friendly_Net = new Vector3(MatchController.instance.Local_Net.transform.position.x, 0, MatchController.instance.Local_Net.transform.position.z );
        }

        // While the restart is waiting the player only turns toward that net; otherwise it moves
        // onto the out-of-bounds spot.
        if(MatchStateManager.instance.GetState() == MatchStateManager.Match_State.Ball_Out_Of_Bounds_Waiting){
            _Player.GetObject().movement_Manager.TurnTo(_Friendly_Net);
        }else{
            TryMoveTo(MatchStateManager.instance.GetOutOfBoundsPosition());
        }


    }


    public void TryMoveTo( UnityEngine.Vector3 _Goal ){

        // Goals are flattened to y = 0 before use.
        _Goal = new Vector3 (_Goal.x, 0, _Goal.z);

        // Debug line that lasts one frame.
        UnityEngine.Debug.DrawLine(new Vector3(_Player.GetObject().transform.position.x, 0, _Player.GetObject().transform.position.z), _Goal, Color.white, Time.deltaTime);
        // && binds tighter than ||, so the avoidance block runs when this player owns the ball
        // during Playing, or during Start whoever owns it.
        if( mBall.instance.owner != null &&
            mBall.instance.owner == _Player.GetObject() &&
            MatchStateManager.instance.GetState() == MatchStateManager.Match_State.Playing ||
            MatchStateManager.instance.GetState() == MatchStateManager.Match_State.Start ){
                

            Vector3 _Movement_Normal = (_Goal - _Player.GetObject().transform.position).normalized;
            List<mPlayer> _Team_Opp_List;

            // Team 0 checks the visitor team's players and any other team checks the local team's
            // players.
            if(_Player._Team.GetID() == 0){
                _Team_Opp_List = GameController.instance.active_Interface.GetVisitorTeam().player_List;
            }else{
                _Team_Opp_List = GameController.instance.active_Interface.GetLocalTeam().player_List;
            }

            for(int i = 0; i < _Team_Opp_List.Count; i++){
                float _Radial_Distance = Vector3.Distance(_Player.GetObject().transform.position, _Team_Opp_List[i].GetObject().transform.position );

                // An opponent counts when within 1.2 units, or within 1.5 if it is blocking.
                if( _Radial_Distance <= 1.2f || (_Team_Opp_List[i].GetObject().isBlocking && _Radial_Distance <= 1.5f)){
                    Vector3 _Expected_Normal = (_Team_Opp_List[i].GetObject().transform.position - _Player.GetObject().transform.position).normalized;

                    float _Dot = Vector3.Dot(_Movement_Normal, _Expected_Normal);
                    // A threshold of 0.8 allows about 37° between the heading and the opponent,
                    // and 0.3 for a blocker allows about 73°, so blockers deflect from a wider
                    // cone.
                    float _Dot_Require = 0.8f;
                    if(_Team_Opp_List[i].GetObject().isBlocking){
                        _Dot_Require = 0.3f;
                    }

                    if( _Dot >= _Dot_Require ){
                        
                        // The goal becomes 0.7 units past the opponent, on the side away from that
                        // opponent's own net. The first matching opponent in list order wins, and
                        // the velocity is cut to 75%.
                        Vector3 _Path_Direction = (_Team_Opp_List[i].GetObject().transform.position - _Team_Opp_List[i]._Team.GetAI().friendly_Net).normalized; 
                        Vector3 _Target = _Team_Opp_List[i].GetObject().transform.position + _Path_Direction * 0.7f;
                        _Player.GetObject().movement_Manager.SetMovementGoal(_Target);

                        _Player.GetObject().NM_Agent.velocity = _Player.GetObject().NM_Agent.velocity*0.75f;
                        return;
                    }
                }
            }

           
        }

        // No avoidance applied: the flattened goal is set.
        _Player.GetObject().movement_Manager.SetMovementGoal(_Goal);

        // The goal is kept only when the player is CONTROLLING, Passing_Target, POKING or DODGING;
        // in any other state it is replaced by the current position, which stops movement. The
        // avoidance return above skips this check.
        if( _Player.GetObject().stateManager.getState() != mPlayerStateManager.mPlayerState.CONTROLLING &&
            _Player.GetObject().stateManager.getState() != mPlayerStateManager.mPlayerState.Passing_Target &&
            _Player.GetObject().stateManager.getState() != mPlayerStateManager.mPlayerState.POKING && 
            _Player.GetObject().stateManager.getState() != mPlayerStateManager.mPlayerState.DODGING ){
            

            _Player.GetObject().movement_Manager.SetMovementGoal(_Player.GetObject().transform.position);

            return;
        }
    }

    public bool isChasing;
}
