/*
 * A research entity that plays the UI's empower effect after the base purchase handling.
 */
using UnityEngine;

public class EmpowerEntity : ResearchEntity
{
    public GameEntity empoweredEntity;

    public override void OnPurchased()
    {
        base.OnPurchased();
        GetUIManager().PlayEmpowerObject();
    }
}
