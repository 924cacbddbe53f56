/*
 * Animator state-machine hook that keeps the "onCinematic" bool true while this sub-state machine
 * is active and clears it on exit.
 */
using UnityEngine;

public class CinematicController : StateMachineBehaviour
{
	public override void OnStateMachineEnter(Animator animator, int stateMachinePathHash)
	{
		animator.SetBool("onCinematic", true);
	}

	public override void OnStateMachineExit(Animator animator, int stateMachinePathHash)
	{
		animator.SetBool("onCinematic", false);
	}
}
