/*
 * A summoned dragon that drifts right at 3 units per second each frame. Its coroutine waits 1.5 s,
 * plays Breath, and hits enemy slots 0 to 3 a quarter second apart. It then destroys itself 2 s
 * later.
 */
using UnityEngine;
using System.Collections;

public class Dragon : GameClass {
	public Animator animator;

	public AudioClip dragonSound;
	public AudioSource audioSource;

	void Start () {
		StartCoroutine (DragonIEnumerator ());
	}

	IEnumerator DragonIEnumerator(){
		yield return new WaitForSeconds (1.5f);
		animator.SetTrigger ("Breath");
		yield return new WaitForSeconds (0.25f);
		DamageEnemy (0);
		yield return new WaitForSeconds (0.25f);
		DamageEnemy (1);
		yield return new WaitForSeconds (0.25f);
		DamageEnemy (2);
		yield return new WaitForSeconds (0.25f);
		DamageEnemy (3);
		yield return new WaitForSeconds (2);
		Destroy (this.gameObject);
	}

	/// <summary>
	/// Damage is a share of the enemy's current health: 0.5 plus the dragon bonus. With no bonus an
	/// 800-health enemy takes 400. Empty slots are skipped without sound.
	/// </summary>
	public void DamageEnemy(int number){
		if (GetCombatManager ().GetEnemyCombatEntityByNumber (number) != null) {
			GetCombatManager ().GetEnemyCombatEntityByNumber (number).DamageEntity (GetCombatManager ().GetEnemyCombatEntityByNumber (number).GetCurrentHealth() * (0.5 + GetBonus(BonusID.BonusDragonDamage)));
			GetSoundManager ().PlaySoundSpecific (audioSource, dragonSound);
		}

	}

	void LateUpdate () {
		this.transform.Translate (Vector2.right * Time.deltaTime * 3);
	}
}
