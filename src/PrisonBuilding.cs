/*
 * Research building that shows each prisoner object only while its lock requirement is unlocked
 * and then runs the base update; it always reports itself as questable.
 */
using UnityEngine;

public class PrisonBuilding : ResearchBuilding
{
    public ExtraLockRequirements[] prisoners;


    public override void UpdateEntity()
    {
        for (int i =0; i < prisoners.Length; i ++)
        {
            if ( prisoners[i].IsUnlocked())
            {
                prisoners[i].gameObject.SetActive(true);
            }
            else
            {
                prisoners[i].gameObject.SetActive(false);
            }
        }

        base.UpdateEntity();
    }

    public override bool IsQuestable()
    {
        return true;
    }
}
