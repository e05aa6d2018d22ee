/*
 * Hide starts a four-second exit. IsLeaving reports true for that time, then the holder is
 * deactivated. UpdateEntourage is overridden to do nothing.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Enemy.
/// - Hides the enemy after it has left
/// </summary>
public class Enemy : Entourage {

	public EnemyToShow enemyToShow;
	public bool hideInstantly;
	bool leaving = false;

	public void Hide () {
		StartCoroutine (HideIEnumerator ());
	}

	IEnumerator HideIEnumerator(){
		leaving = true;
		yield return new WaitForSeconds (4);
		leaving = false;
		holder.gameObject.SetActive (false);
	}

	public bool IsLeaving(){
		return leaving;
	}

	public override void UpdateEntourage()
	{
	}
}
