using UnityEngine;

/// <summary>
/// Turns a player's actions into Animator triggers and parameters, and keeps PlayerBehaviour's
/// action states in step. Callers pass the trigger names ("Shoot45", "CatchA", "FaceOffA", ...).
/// One-shot actions (shoot, pass, catch, ground ball, check, fall, dodge, hand switch) go back to
/// their idle value after PlayerBehaviour.nextTransitionDuration seconds.
/// </summary>
public class PlayerControl : MonoBehaviour
{
    // Set by mPlayerControl in its Awake; empty in the locomotion test bed.
    public mPlayerControl _Player;
    public PlayerBehaviour playerBehaviour;

    private Animator _Anim;
    private float _Action_End_Time;
    private bool isActionRunning;

    void Awake()
    {
        _Anim = this.gameObject.GetComponent<Animator>();
        playerBehaviour = this.gameObject.GetComponent<PlayerBehaviour>();
    }

    void Update()
    {
        if (isActionRunning && Time.time >= _Action_End_Time)
        {
            isActionRunning = false;
            playerBehaviour.shooting = Shooting.NotShooting;
            playerBehaviour.passing = Passing.NotPassing;
            playerBehaviour.catching = Catching.NotCatching;
            playerBehaviour.groundBalling = GroundBalling.NotGroundBalling;
            playerBehaviour.checking = Checking.Inactive;
            playerBehaviour.falling = Falling.Inactive;
            playerBehaviour.dodgeState = DodgeState.NoDodge;
            playerBehaviour.switchingHands = SwitchingHands.NotSwitching;
        }
    }

    void StartAction(string _Trigger)
    {
        _Anim.SetTrigger(_Trigger);
        isActionRunning = true;
        _Action_End_Time = Time.time + playerBehaviour.nextTransitionDuration;
    }

    public void TriggerShoot(string _Trigger)
    {
        playerBehaviour.shotCradling = ShotCradling.NotShotCradling;
        playerBehaviour.shooting = Shooting.Shooting;
        StartAction(_Trigger);
    }

    public void TriggerPass(string _Trigger)
    {
        playerBehaviour.passCradling = PassCradling.NotPassCradling;
        playerBehaviour.passing = Passing.Passing;
        StartAction(_Trigger);
    }

    public void TriggerCatch(string _Trigger)
    {
        playerBehaviour.catching = Catching.Catching;
        StartAction(_Trigger);
    }

    public void TriggerGroundBall(string _Trigger)
    {
        playerBehaviour.groundBalling = GroundBalling.GroundBalling;
        StartAction(_Trigger);
    }

    public void TriggerCheck(string _Trigger)
    {
        playerBehaviour.checking = Checking.Active;
        StartAction(_Trigger);
    }

    public void TriggerFalling(string _Trigger)
    {
        playerBehaviour.falling = Falling.Active;
        StartAction(_Trigger);
    }

    public void TriggerDodge()
    {
        playerBehaviour.dodgeState = DodgeState.Dodge1;
        StartAction("Dodge");
    }

    // Left-handed is 1 and right-handed 0 on LeftRightHandedNormalised, as MainMenuController sets it.
    public void TriggerSwitchHandsToLeft()
    {
        playerBehaviour.switchingHands = SwitchingHands.Switching;
        playerBehaviour.handed = Handed.Left;
        _Anim.SetFloat("LeftRightHandedNormalised", 1.0f);
        StartAction("SwitchHandsToLeft");
    }

    public void TriggerSwitchHandsToRight()
    {
        playerBehaviour.switchingHands = SwitchingHands.Switching;
        playerBehaviour.handed = Handed.Right;
        _Anim.SetFloat("LeftRightHandedNormalised", 0.0f);
        StartAction("SwitchHandsToRight");
    }

    public void TriggerFaceOff(string _Trigger)
    {
        playerBehaviour.faceOff = FaceOff.Active;
        _Anim.SetTrigger(_Trigger);
    }

    public void TriggerExitFaceOff()
    {
        playerBehaviour.faceOff = FaceOff.Inactive;
        _Anim.SetTrigger("ExitFaceOff");
    }

    public void TriggerGoalie()
    {
        playerBehaviour.primaryState = PrimaryState.Goalie;
        playerBehaviour.goalie = Goalie.Active;
        _Anim.SetTrigger("Goalie");
    }

    /// <summary>
    /// The id picks the stick protection pose: mStickControl sends 0 (centre), 5 (back), 6 and 8
    /// (the sides); KeyboardControl sends 5 to 9 and 0.
    /// </summary>
    public void TriggerStickProtectionChange(int _ID)
    {
        _Anim.SetInteger("StickProtection", _ID);
        _Anim.SetTrigger("StickProtectionChange");
    }

    // 0 and 1 pick the cheers "Cheering1" and "Cheering2"; the cheer loops until EndCelebrate.
    public void TriggerCelebrate(int _Celebration)
    {
        _Anim.SetBool("Celebrating", true);
        _Anim.SetTrigger("Cheering" + (_Celebration + 1));
    }

    public void EndCelebrate()
    {
        _Anim.SetBool("Celebrating", false);
    }

    public void TriggerShotCradle()
    {
        playerBehaviour.shotCradling = ShotCradling.ShotCradling;
        _Anim.SetTrigger("ShotCradle");
    }

    public void TriggerPassCradle()
    {
        playerBehaviour.passCradling = PassCradling.PassCradling;
        _Anim.SetTrigger("PassCradle");
    }

    public void TriggerPushBackEnd()
    {
        playerBehaviour.pushback = Pushback.Inactive;
        _Anim.SetTrigger("PushBackEnd");
    }

    // AnimatorStateBehaveHardCut sets TurningStateActive while the hard cut state runs.
    public void HardCut()
    {
        _Anim.SetTrigger("HardCut");
    }

    public void TriggerStrafing()
    {
        _Anim.SetTrigger("Strafing");
    }

    public void TriggerShuffling()
    {
        _Anim.SetTrigger("Shuffling");
    }

    public void TriggerBackpedal()
    {
        _Anim.SetTrigger("Backpedal");
    }

    public void TriggerLocomotionForwards()
    {
        _Anim.SetTrigger("LocomotionForwards");
    }
}
