/*
 * Shows or hides a building's overlay through the animator's "Visible" flag, and toggles its smoke
 * object separately.
 */
using UnityEngine;

public class BuildingOverlay : GameClass 
{
	public Animator animator;
	public Transform smoke;

	public void TurnVisible(bool state)
	{
		animator.SetBool ("Visible", state);
	}

	public void TurnSmokeVisible(bool state)
	{
		smoke.gameObject.SetActive (state);
	}
}
