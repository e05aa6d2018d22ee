/*
 * Binds each raid prize panel to the wasteland reward with the same index, so wastelandRewards
 * needs at least as many entries as raidPrizes.
 */
using UnityEngine;
using UnityEngine.UI;

public class OrcLootUI : UIClass
{

    public UIPanel[] raidPrizes;
    public WastelandRewards wasteLandReward;

    public override void UpdatePanel()
	{ 
		for (int i = 0; i < raidPrizes.Length; i++) {
			raidPrizes [i].BuildPanel (wasteLandReward.wastelandRewards [i]);
		}
	}
}
