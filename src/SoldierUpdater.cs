/*
 * Refreshes every soldier slot from the combat manager's player entities by slot index, and pulses
 * all slots once whenever the soldier count differs from the last call.
 */
using UnityEngine;
using UnityEngine.UI;

public class SoldierUpdater : GameClass {

	public SoldierPanel[] soldierPanels;
	/// <summary>
	/// Starts at 0, so the first update with any soldiers present pulses all slots.
	/// </summary>
	int storedSoldierCount;

	public void UpdateSoldierByNumber(int number){
		soldierPanels[number].UpdateSoldierPanel(GetCombatManager().GetPlayerCombatEntityByNumber(number));
	}

	public void UpdateSoldiers(){
		int soldierCount = GetCombatManager().playerCombatEntities.Count;

		if (storedSoldierCount != soldierCount){
			storedSoldierCount = soldierCount;
			for (int i = 0; i < soldierPanels.Length; i++){
				PulseSoldierByNumber(i);
			}
		}

		for (int i = 0; i < soldierPanels.Length; i++){
			UpdateSoldierByNumber(i);
		}
	}

	void PulseSoldierByNumber(int number){
		soldierPanels[number].animationPanel.Pulse();
	}

}
