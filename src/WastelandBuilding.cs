/*
 * A no-man's-land building whose wave number comes from a public field and which cannot be
 * travelled to.
 */
using UnityEngine;

public class WastelandBuilding : NomansBuilding
{
    public int waveNumber;
    public override int GetWaveNumber()
    {
        return waveNumber;
    }

    public override bool IsBuildingTravellable()
    {
        return false;
    }
}
