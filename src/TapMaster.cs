/*
 * Shows or hides the tap master, playing the smoke cloud only when visibility actually changes,
 * and starts or stops the double-gold grow and pulse.
 */
using UnityEngine;

public class TapMaster : Entourage {

	public Animator tapMasterSmoke;
	public Animator doubleGoldAnimator;
	public Transform doubleGoldHolder;

	public void PlayTapMasterSmokeCloud() {
		tapMasterSmoke.SetTrigger("Smoke");
	}

	public void ShowTapMaster(bool state) {
		if (holder.gameObject.activeSelf != state)
			PlayTapMasterSmokeCloud();

		holder.gameObject.SetActive(state);

		if (state) { // show the x2 gold / jump effect
			// Lines the effect up horizontally with the tap master, at y and z zero.
			doubleGoldHolder.transform.position = new Vector3(transform.position.x, 0.0f, 0.0f);
			doubleGoldAnimator.SetBool("Grow", true);
			doubleGoldAnimator.SetBool("ConstantPulse", true);
		} else {
			doubleGoldAnimator.SetBool("ConstantPulse", false);
			doubleGoldAnimator.SetBool("Grow", false);
		}
	}
}
