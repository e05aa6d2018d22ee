/*
 * Polls touches every frame and treats any touch on the right half of the screen as one button,
 * exposing whether it is held and whether it began this frame.
 */
using UnityEngine;

namespace Rotorz.Demos.HatGuyDemo {

	public class HatGuyTouchButton : MonoBehaviour {
		
		[HideInInspector]
		public bool isButtonDown = false;
		
		[HideInInspector]
		public bool isPressed = false;
		
		/// <summary>
		/// Both flags are cleared first so that no touch reads as up, and only the first right-half
		/// touch is counted.
		/// </summary>
		void Update() {
			isButtonDown = false;
			isPressed = false;
			
			for (int i = 0; i < Input.touchCount; ++i) {
				
				// Get touch.
				Touch touch = Input.GetTouch(i);

				//Find out which button it is.
				if(touch.position.x > Screen.width / 2f){
					isButtonDown = (touch.phase == TouchPhase.Began);
					isPressed = true;
					break;
				}
			}
		}
	}
}
