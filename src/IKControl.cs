using UnityEngine;

/// <summary>
/// Requires an Animator because Start fetches it and OnAnimatorIK drives it.
/// </summary>
[RequireComponent(typeof(Animator))]

public class IKControl : MonoBehaviour {

    protected Animator animator;

    public bool ikActive = false;
    public Transform lookObj = null;
    public mPlayerControl _Control = null;

    void Start ()
    {
        animator = GetComponent<Animator>();
        _Control = GetComponent<mPlayerControl>();
    }

    //a callback for calculating IK
    void OnAnimatorIK()
    {
        if (animator) {

            //if the IK is active, set the position and rotation directly to the goal.
            if (ikActive) {

                // Set the look target position, if one has been assigned
                if (lookObj != null) {
                    animator.SetLookAtWeight (1);
                    animator.SetLookAtPosition (lookObj.position);
                }

               // Set the right hand target position and rotation to stick, if one has been assigned
                if ( _Control.GetStick() != null )
                {
                    if ( _Control.GetStick().r_Hand )
                    {
                        animator.SetIKPositionWeight (AvatarIKGoal.RightHand, 1);
                        animator.SetIKRotationWeight (AvatarIKGoal.RightHand, 1);  
                        animator.SetIKPosition (AvatarIKGoal.RightHand, _Control.GetStick().r_Hand.position);
                        animator.SetIKRotation (AvatarIKGoal.RightHand, _Control.GetStick().r_Hand.rotation); 
                    }
                }

                if ( _Control.GetStick() != null )
                {
                    if ( _Control.GetStick()._l_Hand )
                    {
                        animator.SetIKPositionWeight (AvatarIKGoal.LeftHand, 1);
                        animator.SetIKRotationWeight (AvatarIKGoal.LeftHand, 1);  
                        animator.SetIKPosition (AvatarIKGoal.LeftHand, _Control.GetStick()._l_Hand.position);
                        animator.SetIKRotation (AvatarIKGoal.LeftHand, _Control.GetStick()._l_Hand.rotation); 
                    }
                }
            }

            //if the IK is not active, set the position and rotation of the right hand and head back to the original position
            else {

                // Only the right hand and look weights are reset here; left-hand IK weights set
                // while active stay as they were.
                animator.SetIKPositionWeight(AvatarIKGoal.RightHand,0);
                animator.SetIKRotationWeight(AvatarIKGoal.RightHand,0); 
                animator.SetLookAtWeight(0);
            }   
        }
    }
}
