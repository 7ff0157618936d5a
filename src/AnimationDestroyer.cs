/*
 * Destroys the animated GameObject as soon as its animator state exits.
 */
using UnityEngine;

public class AnimationDestroyer : StateMachineBehaviour
{
    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        Destroy(animator.gameObject);
    }
}
