/*
 * Detects the ball inside a goal trigger and decides whether it counts as a goal. Both trigger
 * callbacks require an unowned ball and a match state of Playing, Face_Off_Free or PreGame before
 * calling TryScoreGoal. Offline the score is applied at once; online the master client applies it
 * and alerts the others, while any other client sends its claim to the master by RPC.
 */
using UnityEngine;

public class mScoreTrigger : MonoBehaviour
{
    public int TEAM_ID;

    /// <summary>
    /// Unity calls this every physics step while the ball stays inside, so TryScoreGoal can run
    /// repeatedly, and unlike OnTriggerEnter there is no online ownership check.
    /// </summary>
    void OnTriggerStay(Collider other)
    {
        if (mBall.instance.owner == null)
        {
            if (MatchStateManager.instance.GetState() == MatchStateManager.Match_State.Playing
                || MatchStateManager.instance.GetState() == MatchStateManager.Match_State.Face_Off_Free
                || MatchStateManager.instance.GetState() == MatchStateManager.Match_State.PreGame)
            {
                if (other.tag == "Ball")
                {
                    TryScoreGoal();
                }
            }
        }


    }

    void OnTriggerEnter(Collider other)
    {
        // Online, when old_last_owner is set and the last owner's team ID differs from this
        // client's player ID, the entry is ignored here.
        if (GameController.instance.active_Interface.isOnlineGame() && mBall.instance.old_last_owner != null 
            && mBall.instance.last_Owner.GetPlayer()._Team.GetID() != GameController.instance.GetPlayerID())
        {
            return;
        }

        if (mBall.instance.owner == null)
        {
            if (MatchStateManager.instance.GetState() == MatchStateManager.Match_State.Playing
                || MatchStateManager.instance.GetState() == MatchStateManager.Match_State.Face_Off_Free
                || MatchStateManager.instance.GetState() == MatchStateManager.Match_State.PreGame)
            {
                if (other.tag == "Ball")
                {
                    TryScoreGoal();
                }
            }
        }


    }

    void TryScoreGoal()
    {
        mSoundManager.instance.PlayNetHit();

        if (!GameController.instance.active_Interface.isOnlineGame())
        {
            // Passes the other index: TEAM_ID 0 gives MakeScored(1), any other value gives
            // MakeScored(0).
            if (TEAM_ID == 0)
            { mBallStateManager.instance.MakeScored(1); }
            else
            { mBallStateManager.instance.MakeScored(0); }
        }
        else
        if (MatchStateManager.instance.GetState() == MatchStateManager.Match_State.Playing)
        {
            // && binds tighter than ||, so this passes when the ball is Shooting with a BAD_ANGLE
            // last shot, or Recently_Free not straight out of Shooting with a BAD_ANGLE last shot.
            if (mBallStateManager.instance.GetState() == mBallStateManager.Ball_State.Shooting && mBallStateManager.instance._Last_Shooting_Data.b_Event == mConstants.SCORE_EVENT.BAD_ANGLE
                || mBallStateManager.instance.GetState() == mBallStateManager.Ball_State.Recently_Free && mBallStateManager.instance.GetLastState() != mBallStateManager.Ball_State.Shooting && mBallStateManager.instance._Last_Shooting_Data.b_Event == mConstants.SCORE_EVENT.BAD_ANGLE)
            {
                if (PhotonNetwork.isMasterClient)
                {
                    if (TEAM_ID == 0)
                    { mBallStateManager.instance.MakeScored(1); }
                    else
                    { mBallStateManager.instance.MakeScored(0); }

                    // The master applies the score locally, then sends the same TEAM_ID and match
                    // time to every other client.
                    mBall.instance.network_View.RPC("AlertClientGoal", PhotonTargets.Others, TEAM_ID, MatchStateManager.instance.Match_Time);
                }
                else
                {
                    mBall.instance.network_View.RPC("TryRegisterGoal", PhotonTargets.MasterClient, TEAM_ID, MatchStateManager.instance.Match_Time);
                }

            }
        }
    }
}
