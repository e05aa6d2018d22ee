/*
 * An enemy that the player removes by tapping. Update polls the first touch, converts it to a
 * world point through the main camera, and checks whether the collider at that point is this one.
 * A tap lowers unrest by 25 plus the bonus, stops movement, plays Captured and shows a floating
 * "-amount" text. Two seconds later the enemy is hidden and the text shrinks. OnStart shows it
 * again and makes it tappable.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

/// <summary>
/// Enemy of the state.
/// - Tap to remove them
/// - Reduce the unrest
/// </summary>
public class EnemyOfTheState : Entourage {

	public Collider2D colliderToCheck;
	public Animator enemyOfStateAnimator;
	public Transform enemyOfStateHolder;
	public Text enemyOfStateText;
	public Camera cameraToCheck;

	bool tappable = true;

	public void ShowText(bool state)
	{
		if (state) {
			enemyOfStateText.text = "-" + ConvertNumberToNiceNumber(25 + GetBonus(BonusID.BonusCapturedEnemyOfTheStateUnrest));
			// The text is placed at the enemy's x on the y = 0 line.
			enemyOfStateHolder.transform.position = new Vector3 (this.transform.position.x, 0, 0);
			enemyOfStateAnimator.SetBool ("Grow", true);
			enemyOfStateAnimator.SetBool ("ConstantPulse", true);
		} else {
			enemyOfStateAnimator.SetBool ("ConstantPulse", false);
			enemyOfStateAnimator.SetBool ("Grow", false);
		}
	}
		
	public override void OnStop(){
		holder.gameObject.SetActive (false);
		tappable = false;
	}

	public void OnStart(){
		holder.gameObject.SetActive (true);
		animator.SetBool ("Captured", false);
		animator.SetBool ("Moving", true);
		tappable = true;
	}

	public void Tapped(){
		if(tappable){
			// Cleared first, so a touch held over several frames subtracts unrest only once.
			tappable = false;
			GetCurrencyManager ().GetUnrest ().AddCurrencyAmount (-1 * (25 + GetBonus(BonusID.BonusCapturedEnemyOfTheStateUnrest)));
			moving = false;
			animator.SetBool ("Captured", true);
			StartCoroutine (RemoveEnemy());
			ShowText (true);
		}
	}

	IEnumerator RemoveEnemy(){
		yield return new WaitForSeconds (2);
		OnStop ();
		ShowText (false);
	}

	void Update () {
		if (tappable) {
			if (Input.touchCount > 0) {
				Vector3 wp = Camera.main.ScreenToWorldPoint (Input.GetTouch (0).position);
				Vector2 touchPos = new Vector2 (wp.x, wp.y);
				// OverlapPoint returns a single collider, so the tap counts only when that
				// collider is this enemy's.
				if (colliderToCheck == Physics2D.OverlapPoint (touchPos)) {
					Tapped ();
				}
			}
		}
	}
}
