/*
 * Shows a combat entity's icon in one soldier slot, or hides the slot's image when given null;
 * SoldierUpdater pulses its animation panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class SoldierPanel : GameClass {

	public Image soldierSprite;
	public UIAnimationPanel animationPanel;

	public void UpdateSoldierPanel(CombatEntity combatEntity){
		if (combatEntity != null){
			soldierSprite.sprite = combatEntity.GetEntityIcon();
			ShowSoldier();
		} else {
			HideSoldier();
		}
	}
	
	void ShowSoldier(){
		soldierSprite.gameObject.SetActive (true);
	}
	
	void HideSoldier(){
		soldierSprite.gameObject.SetActive (false);
	}

}
