/*
 * Opens the Google Play store page for googlePlayString when PressButton runs.
 */
using UnityEngine;

public class OpenOtherApp : MonoBehaviour {
	public string googlePlayString;
	public string appleString;
	
	public void PressButton () {
		Application.OpenURL("https://play.google.com/store/apps/details?id="+googlePlayString);
	}
}
