/*
 * A fixed set of rewards: lookup by index returns null past the end, and GiveRewards purchases
 * every entry in array order.
 */
using UnityEngine;
using UnityEngine.UI;

public class RewardPack : GameClass 
{
    public RewardEntity[] rewards;

    public RewardEntity GetRewardEntityByNumber(int number)
    {
        if(number < rewards.Length)
        {
            return rewards[number];
        }

        return null;
    }

    public void GiveRewards()
    {
        for(int i = 0; i < rewards.Length; i++)
        {
            rewards[i].PurchaseEntity();
        }
    }
}
