/*
 * When its animator state exits, tells the balloon that ArrowControl linked to remove itself.
 */
using UnityEngine;

public class BallonBehaviour : StateMachineBehaviour
{
	public BalloonControl _ctl_balloon = null;

	 override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	 {
		 _ctl_balloon.Gone();
	 }

}
