/*
 * Animator state behaviour that sets the animator bool TurningStateActive true when its state is
 * entered and false when it exits.
 */
using UnityEngine;
using MoreMountains.Tools;

public class AnimatorStateBehaveHardCut : StateMachineBehaviour
{
    public AnimatorStateBehaveHardCut()
    {

    }

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        animator.SetBool("TurningStateActive", true);

    }

    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        animator.SetBool("TurningStateActive", false);
    }
}
