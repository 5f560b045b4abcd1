/*
 * Animator state behaviour that sets the bool parameter named attributeName to newState, either
 * when its state is entered or when it is exited, as chosen by setOn.
 */
using UnityEngine;

public class Mechanime_SetState : StateMachineBehaviour
{
    [SerializeField] string attributeName;

    [SerializeField] bool newState;

    /// <summary>
    /// Only the callback matching this value acts; the other one does nothing.
    /// </summary>
    [SerializeField] SetOnEnum setOn;

    [System.Serializable]
    public enum SetOnEnum
    {
        enter,
        exit
    }

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (setOn == SetOnEnum.enter)
        {
            animator.SetBool(attributeName, newState);
        }
    }

    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (setOn == SetOnEnum.exit)
        {
            animator.SetBool(attributeName, newState);
        }
    }
}
