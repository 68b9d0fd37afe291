/*
 * Places one mStick's stick model and tracks its state. UpdateStickMovement passes input to
 * HandleStickDirection only while the input player is CONTROLLING and this stick's player owns the
 * ball. HandleStickDirection then sets a target state and triggers a stick protection change.
 * ForceMove sets the target, stamps the time and moves the model to the matching point from the
 * player's stick_Point_References plus a temporary offset. UpdateStick makes the target current
 * once Transition_Time has passed since the last ForceMove. A Forward target locks out further
 * direction changes until ForceMove(Center).
 */
using UnityEngine;

public class mStickControl
{
    private mStick stick_ref;
    /// <summary>
    /// These are the seconds that must pass after the last ForceMove before UpdateStick adopts the
    /// target.
    /// </summary>
    private static float Transition_Time = 0.1f;

    public enum Stick_Position
    {
        Center,
        Back,
        Left,
        Right,
        Forward,
        Forward_Left,
        Forward_Right,
        Back_Right,
        Back_Left
    }
    /// <summary>
    /// This is static, so a ForceMove on any stick restarts the delay for every stick.
    /// </summary>
    private static float _Stick_Move_TimeStamp;

    private Stick_Position current_State;
    private Stick_Position target_State;
    private Stick_Position goal_State;

    /// <summary>
    /// This extra local offset is added to every stick point position in ForceMove, and is set by
    /// ShiftStick.
    /// </summary>
    Vector3 _TEMP_STICK_OFFSET = Vector3.zero;

    public mStickControl(mStick stick)
    {
        this.stick_ref = stick;
    }

    public Stick_Position GetStickState()
    {
        return this.current_State;
    }

    public Stick_Position GetTargetState()
    {
        return this.target_State;
    }

    public void SetDefaultPosition()
    {
        this.stick_ref.transform.localPosition = Vector3.zero;
        this.stick_ref.transform.localEulerAngles = Vector3.zero;
    }

    public void UpdateStick()
    {
        // A Forward target never becomes current here. For a Left target, ForceMove at 3.00 s
        // followed by UpdateStick at 3.05 s keeps the old state, while UpdateStick at 3.11 s
        // switches to Left.
        if (target_State != Stick_Position.Forward && current_State != target_State && Time.time - _Stick_Move_TimeStamp > Transition_Time)
        {
            this.current_State = this.target_State;
        }
    }

    public void UpdateStickMovement(Vector3 _Input)
    {
        if (target_State != Stick_Position.Forward)
        {
            if (MatchController.instance.GetInputPlayer().stateManager.getState() == mPlayerStateManager.mPlayerState.CONTROLLING)
            {
                if (mBall.instance.owner != null)
                {
                    if (mBall.instance.owner == this.stick_ref.GetPlayer())
                    {
                        this.HandleStickDirection(_Input);

                    }
                }
            }
        }
    }

    void HandleStickDirection(Vector3 _Input)
    {

        // An input of length 0.4 or less counts as centred. The protection change fires only when
        // the target actually changes.
        if (_Input.magnitude <= .4f)
        {
            if (target_State != Stick_Position.Center)
            {
                target_State = Stick_Position.Center;
                this.stick_ref.GetPlayer()._Control.TriggerStickProtectionChange(0);
            }
            return;
        }

        // Input (x,z) becomes (-z,x) and is measured against -x, giving a signed angle in degrees.
        // For example, input (0,0,1) gives 0, which is Forward; (0,0,-1) gives 180, which is Back;
        // (1,0,0) gives 90 with a negative cross y, so -90.
        Vector3 first = new Vector3(-1, 0, 0);
        Vector3 second = new Vector3(-_Input.z, 0, _Input.x);

        float _Angle = Vector3.Angle(second.normalized, first.normalized);

        if (Vector3.Cross(second, first).y < 0)
        {
            _Angle = -_Angle;
        }

        //Back
        if ((_Angle <= -165) || (_Angle > 165))
        {
            if (target_State != Stick_Position.Back)
            {
                target_State = Stick_Position.Back;
                this.stick_ref.GetPlayer()._Control.TriggerStickProtectionChange(5);
            }
        }
        //Forward
        else if (_Angle > -15 && _Angle <= 15)
        {
            // Forward is set without a protection change. It then blocks further input handling
            // and UpdateStick promotion until ForceMove(Center).
            target_State = Stick_Position.Forward;
        }
        //Left
        else if (_Angle > -165 && _Angle <= -15)
        {
            // A right-handed player maps the -165 to -15 band to Right and the 15 to 165 band to
            // Left, and a left-handed player gets the opposite. So input (1,0,0), at -90, makes a
            // right-handed player target Right.
            if (this.stick_ref.GetPlayer()._Control.playerBehaviour.handed == Handed.Right)
            {
                if (target_State != Stick_Position.Right)
                {
                    target_State = Stick_Position.Right;
                    this.stick_ref.GetPlayer()._Control.TriggerStickProtectionChange(6);
                }
            }
            else
            {
                if (target_State != Stick_Position.Left)
                {
                    target_State = Stick_Position.Left;
                    this.stick_ref.GetPlayer()._Control.TriggerStickProtectionChange(8);
                }
            }
        }
        //Right
        else if (_Angle > 15 && _Angle <= 165)
        {
            if (this.stick_ref.GetPlayer()._Control.playerBehaviour.handed == Handed.Right)
            {
                if (target_State != Stick_Position.Left)
                {
                    target_State = Stick_Position.Left;
                    this.stick_ref.GetPlayer()._Control.TriggerStickProtectionChange(8);
                }
            }
            else
            {
                if (target_State != Stick_Position.Right)
                {
                    target_State = Stick_Position.Right;
                    this.stick_ref.GetPlayer()._Control.TriggerStickProtectionChange(6);
                }
            }
        }
        else
        {
            target_State = Stick_Position.Center;
        }
    }

    public void ForceMove(Stick_Position state)
    {
        // While Forward is the target, only a move to Center is accepted. Any other request
        // returns before the timestamp changes.
        if (target_State == Stick_Position.Forward && state != Stick_Position.Center) { return; }
        this.target_State = state;
        _Stick_Move_TimeStamp = Time.time;

        switch (target_State)
        {

            case Stick_Position.Center:
                // An Offense animator flag of false uses the Idle point, and true uses
                // Defense_Idle.
                if (stick_ref.GetPlayer()._Animator.GetBool("Offense") == false)
                {
                    this.stick_ref.Model_Obj.transform.localEulerAngles = stick_ref.GetPlayer().stick_Point_References.Idle.localEulerAngles;
                    this.stick_ref.Model_Obj.transform.localPosition = stick_ref.GetPlayer().stick_Point_References.Idle.localPosition + _TEMP_STICK_OFFSET;

                }
                else
                {
                    this.stick_ref.Model_Obj.transform.localEulerAngles = stick_ref.GetPlayer().stick_Point_References.Defense_Idle.localEulerAngles;
                    this.stick_ref.Model_Obj.transform.localPosition = stick_ref.GetPlayer().stick_Point_References.Defense_Idle.localPosition + _TEMP_STICK_OFFSET;
                }
                break;

            case Stick_Position.Left:
                this.stick_ref.Model_Obj.transform.localEulerAngles = stick_ref.GetPlayer().stick_Point_References.Left.localEulerAngles;
                this.stick_ref.Model_Obj.transform.localPosition = stick_ref.GetPlayer().stick_Point_References.Left.localPosition + _TEMP_STICK_OFFSET;
                break;

            case Stick_Position.Right:
                this.stick_ref.Model_Obj.transform.localEulerAngles = stick_ref.GetPlayer().stick_Point_References.Right.localEulerAngles;
                this.stick_ref.Model_Obj.transform.localPosition = stick_ref.GetPlayer().stick_Point_References.Right.localPosition + _TEMP_STICK_OFFSET;
                break;

            case Stick_Position.Forward_Left:
                this.stick_ref.Model_Obj.transform.localEulerAngles = stick_ref.GetPlayer().stick_Point_References.Left_Forward.localEulerAngles;
                this.stick_ref.Model_Obj.transform.localPosition = stick_ref.GetPlayer().stick_Point_References.Left_Forward.localPosition + _TEMP_STICK_OFFSET;
                break;

            case Stick_Position.Forward_Right:
                this.stick_ref.Model_Obj.transform.localEulerAngles = stick_ref.GetPlayer().stick_Point_References.Right_Forward.localEulerAngles;
                this.stick_ref.Model_Obj.transform.localPosition = stick_ref.GetPlayer().stick_Point_References.Right_Forward.localPosition + _TEMP_STICK_OFFSET;
                break;

            // Back and Forward both use the Shooting_1 point.
            case Stick_Position.Back:
                this.stick_ref.Model_Obj.transform.localEulerAngles = stick_ref.GetPlayer().stick_Point_References.Shooting_1.localEulerAngles;
                this.stick_ref.Model_Obj.transform.localPosition = stick_ref.GetPlayer().stick_Point_References.Shooting_1.localPosition + _TEMP_STICK_OFFSET;
                break;

            case Stick_Position.Forward:
                this.stick_ref.Model_Obj.transform.localEulerAngles = stick_ref.GetPlayer().stick_Point_References.Shooting_1.localEulerAngles;
                this.stick_ref.Model_Obj.transform.localPosition = stick_ref.GetPlayer().stick_Point_References.Shooting_1.localPosition + _TEMP_STICK_OFFSET;
                break;
        }
    }

    /// <summary>
    /// This stores the offset and reapplies the current target so the model moves at once, which
    /// also restamps the time. With a Forward target, ForceMove returns early, so the offset takes
    /// effect only on the next accepted move.
    /// </summary>
    public void ShiftStick(Vector3 _Offset)
    {
        _TEMP_STICK_OFFSET = _Offset;
        ForceMove(target_State);
    }
}
