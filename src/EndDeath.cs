using UnityEngine;

public class EndDeath : StateMachineBehaviour
{
    private PlayerMove pm;

    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        pm = animator.GetComponent<PlayerMove>();
    }

    // OnStateExit is called when a transition ends and the state machine finishes evaluating this state
    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (animator.tag == "Player")
        {
            Camera.main.GetComponent<Pause>().Paused(true);
        }
        else
        {
            Destroy(animator.gameObject);
        }
    }
}
