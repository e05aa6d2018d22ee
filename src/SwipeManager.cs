/*
 * Turns the first touch into building swipes and hold-to-tap. Update does nothing until
 * InitializeManager has set the swipe threshold and started the auto-tap coroutine, and Update
 * keeps the touched flag that the coroutine reads.
 */
using UnityEngine;
using System.Collections;

public class SwipeManager : Manager {

	Vector3 fp;   //first finger position
	Vector3 lp;   //last finger position
	
	float dragDistance;  //minimum distance for a swipe to be registered

	bool touched;
	bool initialized;

	public override void InitializeManager() {
		// Integer math gives a whole-pixel threshold; a 1080-pixel-high screen gives 270.
		dragDistance = Screen.height * 25 / 100; //dragDistance is 25% height of the screen
		
		StartCoroutine(AutoTapIEnumerator());

		this.initialized = true;
	}
	
	/// <summary>
	/// Restarts itself after each wait, so it polls about every 0.08 seconds and taps only while a
	/// finger is down and HoldToTap allows.
	/// </summary>
	private IEnumerator AutoTapIEnumerator() {
		yield return new WaitForSeconds(.08f);
		if (touched && GetCurrencyManager().HoldToTap())
			GetBuildingManager().TapActiveBuilding(false);
		StartCoroutine(AutoTapIEnumerator());
	}
	
	void Update () {

		if (initialized) {

			if (Input.touchCount >= 1) { //For Touch
				Touch touch = Input.GetTouch(0);
				
				if (touch.phase == TouchPhase.Began) {
					
					fp = touch.position;
					lp = touch.position;
					
					touched = true;
					
				} else if (touch.phase == TouchPhase.Moved) { // update lp
					// A horizontal jump of the threshold or more in one move restarts the swipe
					// from here.
					if (Mathf.Abs(lp.x - touch.position.x) >= dragDistance) {
						fp = touch.position;
						lp = touch.position;
					}
					else
						lp = touch.position;
					
				} else if (touch.phase == TouchPhase.Ended) {	//check for drag distance and direction
					touched = false;

					if (!GetGameManager().AreSwipesSwitchedOn())
						return;

					if (!GetUIManager().AllowInterruption())
						return;
					
					// A last jump that large cancels the swipe.
					if (Mathf.Abs(lp.x - touch.position.x) >= dragDistance)
						return;

					lp = touch.position;
					
					if (Mathf.Abs(lp.x - fp.x) > dragDistance) {
						if (lp.x > fp.x) { //If the movement was to the right)
							GetBuildingManager().MoveToPreviousBuilding();							
						} else { //Left movement
							GetBuildingManager().MoveToNextBuilding();
						}
					} else { //No Movement at-all

					}
				}
			} else {
				touched = false;
			}
		}
	}
}
