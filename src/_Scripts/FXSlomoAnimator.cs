/*
 * Fades the inherited emitters in for slomo and out for every other state.
 */
using UnityEngine;

[System.Serializable]
public class FXSlomoAnimator : FXDashAnimator {
	
	public override void OnStateChange(GameStates gs) {
		if(gs == GameStates.slomo){
			willAppear(true);
		} else {
			willAppear(false);
		}
	}
}
