/*
 * Prestige screen that shows the points a reset would convert from domination and the domination
 * percentage. The layout depends on whether a double-prestige bonus is held. Without it, the
 * double button shows and the flee and back buttons sit far apart; with it, the double button
 * hides, two pulsing markers appear and the buttons move closer together.
 */
using UnityEngine;
using UnityEngine.UI;

public class PrestigeUI : UIClass
{

    public Text prestigePointAmount;
    public Text dominationAmount;
    public RewardEntity doublePresitge;
    public RectTransform fleeButton;
    public RectTransform doubleButton;
    public RectTransform backButton;
    public UIAnimationPanel doubleApplied1;
    public UIAnimationPanel doubleApplied2;

    public void PressDoubleButton()
    {
        doublePresitge.PressPanelButton();
    }

    public override void UpdatePanel ()
	{
		prestigePointAmount.text = ConvertNumberToNiceNumber (GetCurrencyManager ().GetDominationConversion ());
		dominationAmount.text = GetBuildingManager().GetDominationAmount().ToString( "N1") + "%";

        // The double prestige currency works as a flag: any nonzero amount counts as applied.
        if ( GetCurrencyManager().GetDoublePrestige().GetCurrencyAmount() == 0)
        {
            fleeButton.anchoredPosition = new Vector2(-320, -250);
            backButton.anchoredPosition = new Vector2(320, -250);
            doubleButton.gameObject.SetActive(true);
            doubleApplied1.gameObject.SetActive(false);
            doubleApplied2.gameObject.SetActive(false);
        }
        else
        {
            fleeButton.anchoredPosition = new Vector2(-160, -250);
            backButton.anchoredPosition = new Vector2(160, -250);
            doubleButton.gameObject.SetActive(false);
            doubleApplied1.gameObject.SetActive(true);
            doubleApplied2.gameObject.SetActive(true);
            doubleApplied1.ConstantPulse(true);
            doubleApplied2.ConstantPulse(true);
        }
    }
	



}
