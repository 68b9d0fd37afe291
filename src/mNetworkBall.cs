/*
 * Keeps the ball's position in step between the two peers. The view owner writes position and
 * speed in OnPhotonSerializeView. The receiver shifts its two-sample window, and
 * UpdateEstimateData projects estimatedGoal ahead along the motion by lag plus 0.1 s. During
 * passes and shots each peer resamples the local transform every frame; the peer whose side did
 * not throw also drives the rigidbody along the path stored in mBallStateManager. When nobody
 * holds the ball and the view is remote, the ball eases toward estimatedGoal. The go-free methods
 * end a pass or shot by placing estimatedGoal a short way along the last motion.
 */
using UnityEngine;

public class mNetworkBall : Photon.MonoBehaviour {

	//impacted by lag
	public Vector3 realPosition;
	/// <summary>
	/// This is the previous sample; with realPosition it gives the direction used for
	/// extrapolation.
	/// </summary>
	public Vector3 lastRealPosition;

	//Test for ball
	private Vector3 estimatedGoal;
	private Vector3 _Estimated_Velocity;
	private float Time_Since_Last_Update;
	private float lag;
	/// <summary>
	/// This is the Time.time when a pass or shot last refreshed the estimate locally, and it is
	/// used to hold back stale stream data.
	/// </summary>
	private float Time_Last_Local_Packet;

	private float lastSpeed;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update ()
    {
		//if we aren't in control of this ball.
		if (mBallStateManager.instance.GetState() == mBallStateManager.Ball_State.Passing)
		{
            // The sample window is shifted before the local estimate, so the direction comes from
            // the last two frames.
            lastRealPosition = realPosition;
            realPosition = transform.position;

            UpdateLocalPass();

            // Only the side that did not throw forces the ball along the computed path.
            if (mBall.instance.last_Owner.GetPlayer()._Team.GetID() != GameController.instance.GetPlayerID())
                NetworkPassTransform();
		}
		else if (mBallStateManager.instance.GetState() == mBallStateManager.Ball_State.Shooting)
		{
            lastRealPosition = realPosition;
            realPosition = transform.position;

            UpdateLocalShot();

            if (mBall.instance.last_Owner.GetPlayer()._Team.GetID() != GameController.instance.GetPlayerID())
                NetworkShotTransform();
		}
        else if (mBall.instance.owner == null && !photonView.isMine)//Fix for small rubber band upon first reception 
        {
            // This runs only when the ball is loose and this peer does not own the view.
            UpdateNetworkPosition();
        }
    }

    public void UpdateLocalPass()
    {
        UpdateEstimateData(0, mConstants.GetPassPower(mBall.instance.last_Owner.GetPlayer()._Data.PASSING));
        Time_Last_Local_Packet = Time.time;
    }

    public void UpdateLocalShot()
    {
        // Shots use a fixed speed of 25 for the estimate, while passes use the power derived from
        // the passer's PASSING stat.
        UpdateEstimateData(0, 25);
        Time_Last_Local_Packet = Time.time;
    }

    /// <summary>
    /// Called behind the scenes in the photon transfer every so often.
    /// </summary>
    /// <param name="stream"></param>
    /// <param name="info"></param>
    void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info)
    {
        // On the owner, the samples are shifted here too, so both peers hold the same two-position
        // window.
        if (stream.isWriting)
        {
            lastRealPosition = realPosition;
            realPosition = transform.position;

            stream.SendNext(transform.position);
            stream.SendNext(mBall.instance.rBody.velocity.magnitude);
        }
        else if (Time.time - Time_Last_Local_Packet >= (float)(PhotonNetwork.time - info.timestamp)) //Fix for overlap in sync time by delaying stream usage
        {
            // A packet is used only when the time since the last local refresh is at least its
            // age. For example, a packet 0.08 s old is skipped if a pass refreshed the estimate
            // 0.03 s ago. Because passes and shots refresh every frame, stream data mostly applies
            // once the ball is loose.
            lastRealPosition = realPosition;
            realPosition = (Vector3)stream.ReceiveNext();
            lastSpeed = (float)stream.ReceiveNext();

            // Speeds at or below 0.05 count as stopped, so the goal stays on the received
            // position.
            if (lastSpeed <= 0.05f) lastSpeed = 0.0f;

            // The lag is the packet age in seconds, from Photon's shared clock minus the send
            // timestamp.
            lag = Mathf.Abs((float)(PhotonNetwork.time - info.timestamp));

            UpdateEstimateData(lag, lastSpeed);
        }

        Time_Since_Last_Update = Time.time;
        
    }

    private void UpdateEstimateData(float lag, float n_Speed)
    {
        lastSpeed = n_Speed;
        // Example: last (0,0,0), real (2,0,0) and speed 10 give velocity (10,0,0); a lag of 0.1
        // then puts the goal at (4,0,0). Equal positions normalize to zero, which leaves the goal
        // on realPosition.
        _Estimated_Velocity = (realPosition - lastRealPosition).normalized * lastSpeed;
        estimatedGoal = realPosition + (_Estimated_Velocity * (lag + 0.1f));
    }

    private void UpdateNetworkPosition()
    {
        //cheap hack to temporarily fix inability to lerp across long distances
        if (Vector3.Distance(estimatedGoal, transform.position) > 5f)
            transform.position = estimatedGoal;
        else
        {
            transform.position = Vector3.Lerp(transform.position, estimatedGoal, .15f);
            if (transform.position.y < 0.15f)
                transform.position = new Vector3(transform.position.x, 0.15f, transform.position.z);
        }
    }

    private void NetworkPassTransform()
    {
        // Example: completion at 10, match time 9 and duration 2 give a remaining time of 1 and a
        // fraction of 0.5; sin(0.5π) = 1, so the ball sits at full arch height midway.
        float time = mBallStateManager.instance.GetPassData()._Completion_Time - MatchStateManager.instance.GetMatchTime();
        float time_Percentage = 1.0f - (time / mBallStateManager.instance.GetPassData()._Duration);

        // From fraction 1 onward the path no longer moves the ball. The ball is freed if it is
        // more than 2 units from the receiver on the ground plane, or if the pass was red.
        if (time_Percentage < 1.0f)
        {
            //Lerp distance
            Vector3 origin = mBallStateManager.instance.GetPassData()._Origin_Vector;
            Vector3 target = mBallStateManager.instance.GetPassData()._Pass_Target;
            Vector3 lerp_Distance = Vector3.Lerp(origin, target, time_Percentage);

            //Calculate height
            float levelY = Mathf.Lerp(origin.y, origin.y + mBallStateManager.instance.GetPassData()._Arch_Height, Mathf.Sin(Mathf.Clamp01(time_Percentage) * Mathf.PI));

            //Return value
            lerp_Distance = new Vector3(lerp_Distance.x, levelY, lerp_Distance.z);
            mBall.instance.rBody.position = lerp_Distance;
        }
        else
        {
            //Only when receiving close to the start of the floor, or when the managed timer expires. Don't specifically need to check for last owner player but i'd rather be safe
            if (Vector3.Distance(new Vector3(mBall.instance.transform.position.x, 0f, mBall.instance.transform.position.z),
                                                new Vector3(mBallStateManager.instance.GetPassData()._Target.transform.position.x, 0f, mBallStateManager.instance.GetPassData()._Target.transform.position.z)) > 2f ||
                                                mBallStateManager.instance.GetPassData()._Pass_Color == mPassingData.PASS_ACCURACY_COLOR.Red)
            {
                // The view owner frees the ball through the state manager, and other peers use the
                // local version below.
                if (mBall.instance.network_View.isMine)
                {
                    //Standard set position for generic pass vs morphing direction of hold phase
                    mBallStateManager.instance.PassGoFree();
                }
                else
                {
                    NetworkPassGoFree();
                }
            }
        }
    }

    private void NetworkShotTransform()
    {
        // This is the elapsed shot time: the duration minus the time remaining until completion.
        float time = mBallStateManager.instance._Last_Shooting_Data.b_Shot_Duration - (mBallStateManager.instance._Last_Shooting_Data._Completion_Time - MatchStateManager.instance.GetMatchTime());

        mBall.instance.rBody.position = mMathConstants.ShotLerp(mBallStateManager.instance._Last_Shooting_Data._Origin_Vector, mBallStateManager.instance._Last_Shooting_Data.b_Shot_Calculated_Goal, mBallStateManager.instance._Last_Shooting_Data.b_Velocity, time);

        // The goalie checked is on the side opposite the shooter: a shot from team 0 checks the
        // visitor goalie.
        if (mBallStateManager.instance._Last_Shooting_Data._Shooter.GetPlayer()._Team.GetID() == 0)
        {
            GameController.instance.active_Interface.GetVisitorTeam().GetAI()._Goalie_AI.UpdateCheckForBlockAnimation();
        }
        else
        {
            GameController.instance.active_Interface.GetLocalTeam().GetAI()._Goalie_AI.UpdateCheckForBlockAnimation();
        }

        // The shot ends at the floor-collision time or once the ball is at or below a height of
        // 0.2.
        if (time >= mBallStateManager.instance._Last_Shooting_Data._Floor_Collision_Time || mBall.instance.transform.position.y <= 0.2f)
        {
            if (mBall.instance.network_View.isMine)
                mBallStateManager.instance.ShotGoFreeGround();
            else
                NetworkShotGoFree();
        }
    }

    public void NetworkPassGoFree()
    {
        // Only x and z snap to the pass target, and the current height is kept.
        mBall.instance.transform.position = new Vector3(mBallStateManager.instance.GetPassData()._Pass_Target.x, mBall.instance.transform.position.y, mBallStateManager.instance.GetPassData()._Pass_Target.z);

        mBallStateManager.instance.MakeRecentlyFree();

        Vector3 dir = (mBall.instance.transform.position - lastRealPosition).normalized;
        // Example: a flat direction (1,0,0) becomes (1,-0.3,0)×5 = (5,-1.5,0), so the loose ball
        // drifts on and down.
        dir = new Vector3(dir.x, dir.y - 0.3f, dir.z) * 5f;
        estimatedGoal = mBall.instance.transform.position + dir;
    }

    public void NetworkShotGoFree()
    {
        //assign previous shot direction
        mBallStateManager.instance.MakeRecentlyFree();

        Vector3 movement = (mBall.instance.transform.position - lastRealPosition).normalized;
        // The vertical part is replaced by 0.15 before scaling, so the goal is 5 units along the
        // ground and 0.75 up.
        movement = (new Vector3(movement.x, 0.15f, movement.z)) * 5f;
        estimatedGoal = mBall.instance.transform.position + movement;
    }

    public void BounceGoFree(Vector3 miss_Movement)
    {
        // The given movement is used as the whole offset, with no scaling.
        estimatedGoal = mBall.instance.transform.position + miss_Movement;
        Debug.Log(miss_Movement);
    }
}
