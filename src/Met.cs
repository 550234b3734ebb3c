/*
 * Animator state behaviour for the player's attack: calls PlayerMove.Met on entering and leaving
 * the state, and fires pm.ph.HitFromAnimator once per pass through the state.
 */
using UnityEngine;
using UnityEngine.Serialization;

public class Met : StateMachineBehaviour
{
    PlayerMove pm;
    private bool isCanHit = true;
    
    private float t = 0;
    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        pm = animator.GetComponent<PlayerMove>();
        pm.Met();
        isCanHit = true;
        t = 0;
    }

    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        pm.Met();
    }

    override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        t += Time.deltaTime;
        // The hit fires at half the state's length; with a 1 s clip that is at 0.5 s.
        if (t >= stateInfo.length / 2f && isCanHit)
        {
            isCanHit = false;
            pm.ph.HitFromAnimator();
        }

        // Resetting after one full length lets a looping state hit again on each cycle.
        if (t >= stateInfo.length)
        {
            isCanHit = true;
            t = 0;
        }
    }
}
