/*
 * Shows the gold earned while offline and offers a once-a-day doubling through an ad reward.
 */
using UnityEngine;
using UnityEngine.UI;

public class OfflineGoldUI : UIClass
{
    public Text desc;
    public Text offlineGold;
    public Button doubleGoldButton;
    public AdReward doubleGoldReward;
    public Text notAvailableText;

    public override void UpdatePanel()
    {


        offlineGold.text = ConvertNumberToNiceNumber(GetCurrencyManager().GetOfflineGoldAmount());
		// Zero offline gold during a revolution gets its own message that explains why nothing was
		// earned.
		if (InRevolution()==true&&GetCurrencyManager().GetOfflineGoldAmount()==0)
		{
			desc.text = "The people won't work during a revolution!"; 
		}
		else {
			desc.text = "The people kept working while you were offline!"; 
		}

        if (doubleGoldReward.CanBePurchasedToday())
        {
            doubleGoldButton.interactable = true;
            notAvailableText.text = "(Once per Day)";
        }
        else
        {
            doubleGoldButton.interactable = false;
            // Once the reward has been used today, the label shows the time left until the next
            // day.
            notAvailableText.text = "(" + ConvertIntToTime((int)GetGameManager().GetTimeTillNextDay(), false) + " until available)";
        }
    }

    public void PressDoubleGoldButton()
    {
        doubleGoldReward.PurchaseEntity();
    }


   
}
