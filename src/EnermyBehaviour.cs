/*
 * When its animator state exits, calls FinishHitAni on the enemy that ArrowControl linked on hit.
 */
using UnityEngine;

public class EnermyBehaviour : StateMachineBehaviour
{
	public EnermyControl _ctl_enermy = null;

	 override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	 {
		 _ctl_enermy.FinishHitAni();
	 }

}
