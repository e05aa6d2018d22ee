/*
 * Taps an attached building automatically while the currency manager reports the gold tapper
 * active; StartTap launches a coroutine that loops without end by starting itself again after each
 * one-second cycle.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GoldTapper : GameClass 
{
    public BuildingEntity attachedBuildingToTap;
    private float tapsPerSec = 10f;
    
    public void StartTap()
    {
        StartCoroutine(CoreIEnumerator());

    }

    private IEnumerator CoreIEnumerator()
    {
        if (GetCurrencyManager().IsGoldTapperActive())
        {          
            float newTapsPerSec = tapsPerSec;
            // With tapsPerSec at 10, each wait is 0.1 s, so ten taps fill about one second before
            // the loop restarts.
            float timeBetweenTaps = 1f / newTapsPerSec;
            for (int i = 0; i < newTapsPerSec; i++)
            {
                yield return new WaitForSeconds(timeBetweenTaps);
                TapBuilding();
            }
        }
        else
        {
            yield return new WaitForSeconds(1f);
        }

        StartCoroutine(CoreIEnumerator());
    }

    public void TapBuilding ()
	{
		if (attachedBuildingToTap != null) {
			attachedBuildingToTap.TapBuilding ();
		}
	}


}
