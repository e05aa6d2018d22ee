/*
 * Shows gold per tap at the building's current level and the next, written as "current >> next";
 * both calls pass false.
 */
using UnityEngine;
using UnityEngine.UI;

public class ConfirmGoldGenPanel : GameClass 
{
	
    public Text currentPT;

	public void UpdatePanel(GoldGenBuildingEntity goldGenBuilding)
	{
        currentPT.text = ConvertNumberToNiceNumber(goldGenBuilding.GetGoldPerTap(goldGenBuilding.GetLevel(), false)) + " >> " + ConvertNumberToNiceNumber(goldGenBuilding.GetGoldPerTap(goldGenBuilding.GetLevel() + 1, false));
	}
}
