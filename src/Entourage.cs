/*
 * Positions, animates and persists the state of one companion character that walks along the x
 * axis to a spot beside a building. A manager calls MoveEntourage with a building position and an
 * offset, and the character then walks in LateUpdate until it reaches or passes the target x,
 * where StopMoving commits the pending building and calls the OnStop hook. Unlock state and the
 * chosen skin are saved as integers under keys built from the entity ID. After a skin is chosen,
 * UpdateEntourage swaps the animator controller and shows or hides the holder object.
 */
using UnityEngine;
using System.Collections;

public class Entourage : GameEntity {
	public bool unlockAtStart;
	/// <summary>
	/// Building the current walk is heading to; StopMoving copies it into attachedBuilding on
	/// arrival.
	/// </summary>
	public EntityID tempAttachedBuilding;
	public EntityID attachedBuilding;
	public Transform holder;
	public Animator animator;
	public string longDesc;

	/// <summary>
	/// Resting direction set from the sign of the offset x: true for zero or positive, false for
	/// negative.
	/// </summary>
	private bool faceLeft;
	public bool moving;

	public ConversationEntity conversationEntity;

	public EntourageSkin[] entoruageSkins;

	public AdReward adReward;

	public ResearchHolder researchHolder;
	public BonusID bonusID;

	public string unlockedText;

	public EmpowerEntity empowerEntity;

	public Vector2 entourageOffset;

	public Vector2 targetDestination = new Vector2(0,0);

	public override EmpowerEntity GetEmpowerEntity () {
		return empowerEntity;
	}

	public override string GetLongDesc() {
		return longDesc;
	}

	/// <summary>
	/// Research values are fractions except max unrest, which is shown raw: a gold value of 0.25
	/// gives "+25% Gold". Any bonusID that is not unrest, gold or health is reported as damage.
	/// </summary>
	public string GetEntourageTotalString() {

		if (bonusID == BonusID.BonusMaxUnrest) {
			return "+" + researchHolder.GetResearchValue(BonusID.BonusMaxUnrest) + " Max Unrest";
		} else if (bonusID == BonusID.BonusGold) {
			return "+" + (researchHolder.GetResearchValue(BonusID.BonusGold) * 100) + "% Gold";
		} else if (bonusID == BonusID.BonusHealth) {
			return "+" + (researchHolder.GetResearchValue(BonusID.BonusHealth) * 100) + "% Health";
		} else {
			return "+" + (researchHolder.GetResearchValue(BonusID.BonusDamage) * 100) + "% Damage";
		}
	}

	public AdReward GetAdReward() {
		return adReward;
	}
	public override bool IsUnlocked() {
		return base.IsUnlocked ();
	}

	void Awake() {
		
		if (GetComponent<ConversationEntity>() != null) {
			conversationEntity = GetComponent<ConversationEntity>();
		}

		// Starting the target at the current position means a first move to the same spot hits the
		// early return in MoveEntourage.
		targetDestination = transform.position;
	}

	public void Initialize() {

		// Buys the first skin if it is not yet owned; EntourageSkin.PurchasedEntity then makes it
		// active and refreshes every entourage.
		if (entoruageSkins.Length > 0) {
			if (!entoruageSkins[0].IsUnlocked()) {
				entoruageSkins[0].PurchasedEntity(0);
			}
		}

		UpdateEntourage();
	}

	public bool IsPermUnlocked() {
		if (GetSaveManager ().GetSaveData ("PermUnlock" + entityID) == 1) {
			return true;
		}

		return false;
	}

	public override void UnlockEntity() {
		base.UnlockEntity ();

		// Writes the permanent flag that IsPermUnlocked reads, on top of the base unlock.
		GetSaveManager ().SaveData ("PermUnlock" + entityID, 1);

		UpdateEntourage ();
	}

	public override void LockEntity() {
		base.LockEntity ();

		UpdateEntourage ();
	}

	public virtual void UpdateEntourage() {

		SetSkin ();

		if (IsUnlocked ()) {
			holder.gameObject.SetActive(true);
		} else {
			holder.gameObject.SetActive(false);
		}
	}

	public override Sprite GetEntityIcon() {
		if (GetActiveEntourageSkin () != null) {
			return GetActiveEntourageSkin ().GetEntityIcon ();
		} else {
			return null;
		}
	}

	public override void PurchasedEntity(double amount) {
		SetLevel (1);

		GetSaveManager ().SaveData ("PermUnlock" + entityID, 1);

		// Refreshes every entourage, not just this one, so skins and visibility stay consistent.
		GetEntourageManager ().UpdateAllEntourage ();
	}

	public ConversationEntity GetConversationEntity() {
		return conversationEntity;
	}

	public EntourageSkin GetActiveEntourageSkin() {
		for (int i = 0; i < entoruageSkins.Length; i++) {
			// The saved value is the skin's EntityID cast to int, as written by SaveActiveSkinID.
			if ((int)entoruageSkins [i].entityID == GetActiveSkinID ()) {
				return entoruageSkins [i];
			}
		}

		return null;
	}

	public void SetSkin() {
		if (GetActiveEntourageSkin () != null) {
			SetAnimationController (GetActiveEntourageSkin ().GetSkin ());
		}
	}

	public void SetNewActiveSkin(EntityID skinEntityID) {
		SaveActiveSkinID (skinEntityID);
		GetEntourageManager ().UpdateAllEntourage ();

		GetUIManager ().UpdatePanels ();
	}

	public int GetActiveSkinID() {
		return GetSaveManager ().GetSaveData ("Entity" + entityID + "ActiveSkin");
	}

	public void SaveActiveSkinID(EntityID skinEntityID) {
		GetSaveManager ().SaveData ("Entity" + entityID + "ActiveSkin", (int)skinEntityID);
	}

	public void SetAnimationController(AnimatorOverrideController newController) {
		// Only a real change reassigns the controller and starts AdjustSkin.
		if (animator.runtimeAnimatorController != newController) {
			animator.runtimeAnimatorController = newController;

			StartCoroutine(AdjustSkin());

		}
	}

	IEnumerator AdjustSkin() {
		// Flips Moving for one frame and then restores it, forcing the animator through a state
		// change under the new controller.
		bool wasMoving = animator.GetBool ("Moving");

		if (wasMoving) {
			animator.SetBool ("Moving", false);
		} else {
			animator.SetBool ("Moving", true);
		}
		yield return new WaitForEndOfFrame ();
		animator.SetBool ("Moving", wasMoving);
	}

	public void MoveEntourage(Vector2 newPosition, Vector2 newPlace, bool instant, EntityID newAttachedBuilding) {

		// Target is building position plus offset; a repeated call with the same pair changes
		// nothing.
		if(targetDestination == newPosition + newPlace) {
			return; // Already in place
		}

		tempAttachedBuilding = newAttachedBuilding;

		targetDestination = newPosition + newPlace;

		if (newPlace.x < 0) {
			faceLeft = false;
		} else {
			faceLeft = true;
		}

		// Facing is chosen by travel direction: FaceRight sets a 180 degree yaw, under which
		// Move's local left becomes world right.
		if (transform.position.x < targetDestination.x) {
			FaceRight ();
		} else {
			FaceLeft ();
		}

		// Instant moves land 0.1 units short of the target on the side the character already
		// occupies, so LateUpdate walks that last bit and triggers StopMoving. Non-instant moves
		// only snap y.
		if (instant) {
			if(transform.position.x >= targetDestination.x) {
				transform.position = targetDestination + new Vector2(0.1f, 0);
			} else {
				transform.position = targetDestination + new Vector2(-0.1f, 0);
			}
		} else {
			transform.position = new Vector2(transform.position.x, targetDestination.y);
		}

		moving = true;
		if (animator.isActiveAndEnabled) {
			animator.SetBool ("Moving", moving);
		}

		// Cancels a pending teleport and any AdjustSkin coroutine before queueing a new teleport.
		StopAllCoroutines ();

		StartCoroutine (TeleportEntourageIEnumerator (newPosition));

	}

	private IEnumerator TeleportEntourageIEnumerator(Vector2 newPosition) {
		yield return new WaitForSeconds (2f);
		TeleportEntourage (newPosition);
	}
	/// <summary>
	/// Two seconds after a move starts, pulls the character to within 10 units of the target x. For
	/// example, at x=-50 with target 0 it jumps to -10 and walks from there.
	/// </summary>
	public void TeleportEntourage(Vector2 newPosition) {

		if (transform.position.x < targetDestination.x) {
			if (transform.position.x < targetDestination.x - 10) {
				transform.position = new Vector2(targetDestination.x - 10, transform.position.y);

			}
		} else {
			if (transform.position.x > targetDestination.x + 10) {
				transform.position = new Vector2(targetDestination.x + 10, transform.position.y);

			}
		}
	}

	public virtual void StopMoving() {

		if (attachedBuilding != tempAttachedBuilding) {
			attachedBuilding = tempAttachedBuilding;
		}

		if (animator.isActiveAndEnabled) {
			animator.SetBool ("Moving", false);
		}
	
		moving = false;
		FaceNormalPositions ();

		OnStop ();
	}

	/// <summary>
	/// Empty hook that subclasses override to react to arrival.
	/// </summary>
	public virtual void OnStop() {
		
	}

	void FaceLeft() {
		transform.eulerAngles = new Vector3(0, 0, 0);
	}

	void FaceRight() {
		transform.eulerAngles = new Vector3(0, 180, 0);
	}

	void FaceNormalPositions() {
		if (faceLeft) {
			FaceLeft ();
		} else {
			FaceRight ();
		}
	}

	void Move() {
		// Walks 3 units per second along local left; rotation decides the world direction.
		transform.Translate(Vector2.left * Time.deltaTime * 3);
	}

	void LateUpdate() {
		if (moving) {
			// Both checks run in one frame so the character stops whichever side it approaches
			// from. Example: x=4.9, target 5, dt 0.05 moves it to 5.05, which passes the first
			// check and stops.
			if (transform.position.x < targetDestination.x) {
				Move ();
				if (transform.position.x >= targetDestination.x) {
					StopMoving ();
				}
			}

			if (transform.position.x > targetDestination.x) {
				Move ();
				if (transform.position.x <= targetDestination.x) {
					StopMoving ();
				}
			}
		}
	}
}
