using UnityEngine;

/// <summary>
/// Stick game object that acts as a field object.
/// </summary>
public class mStick : MonoBehaviour
{

    //Ball_Point is the reference to the point that the stick will attach to the ball/
    public Transform Ball_Point;
    //r_Hand and l_Hand are references to the stick point sockets for each hand.
    public Transform r_Hand;
    public Transform _l_Hand;
    //Component data class for mStick.
    private mStickControl _Control;
    //Reference to the player object
    private mPlayerControl mPlayer;

    public StickControl _Stick_Control;
    private PlayerBehaviour _Behaviour_Ref;

    public GameObject Model_Obj;

    void Awake()
    {
        _Control = new mStickControl(this);
    }

    void Update()
    {
        _Control.UpdateStick();
    }

    /// <summary>
    /// Parents the stick to the hand matching the player's handedness and copies the shared offset
    /// for that hand.
    /// </summary>
    public void LinkToPlayer(mPlayerControl player)
    {
        this.mPlayer = player;
        _Stick_Control = mPlayer.gameObject.GetComponent<StickControl>();
        _Behaviour_Ref = mPlayer.gameObject.GetComponent<PlayerBehaviour>();

        // Values other than Left or Right leave the stick unparented.
        if (_Behaviour_Ref.handed == Handed.Left)
        { 
            this.transform.parent = _Stick_Control.LeftHand.transform;
            this.transform.localPosition = TransformControl.instance.StickTransformLeftHand.transform.localPosition;
            this.transform.localRotation = TransformControl.instance.StickTransformLeftHand.transform.localRotation;
        }
        if (_Behaviour_Ref.handed == Handed.Right)
        {
            this.transform.parent = _Stick_Control.RightHand.transform;
            this.transform.localPosition = TransformControl.instance.StickTransformRightHand.transform.localPosition;
            this.transform.localRotation = TransformControl.instance.StickTransformRightHand.transform.localRotation;
        }
    }

    public mPlayerControl GetPlayer()
    {
        return this.mPlayer;
    }

    public void UpdateStick(Vector3 _Input)
    {
        _Control.UpdateStickMovement(_Input);
    }

    public void ForceMove(mStickControl.Stick_Position _State)
    {
        _Control.ForceMove(_State);
    }

    public mStickControl.Stick_Position GetStickState()
    {
        return _Control.GetStickState();
    }

    public mStickControl.Stick_Position GetTargetState()
    {
        return _Control.GetTargetState();
    }

    public void ShiftStick(Vector3 _Offset)
    {
        _Control.ShiftStick(_Offset);
    }
}
