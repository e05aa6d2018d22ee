/*
 * Shows a reward offer by casting the active entity to RewardEntity. Its reward type's icon,
 * amount title and amount description fill the cost icon, name and description. UpdatePanel then
 * hides the yes and no anchors and leaves only the continue button.
 */
using UnityEngine;

/// <summary>
/// Currency panel.
/// - Used for the adverts
/// </summary>

public class CurrencyPanel : UIPanel {

	public RectTransform yesButtonAnchor, noButtonAnchor, continueButton;

    RewardEntity GetRewardEntity()
    {
        // The cast throws InvalidCastException if the active entity isn't a RewardEntity.
        return (RewardEntity)GetActiveEntity();
    }

    public override void SetCostIcon()
    {
        if (costIcon != null)
        {
            costIcon.sprite = GetCurrencyManager().FindResourceIcon(GetRewardEntity().GetRewardType());
        }

    }

    public override void SetName()
    {
        if (entityName != null)
        {
            entityName.text = GetRewardEntity().GetRewardAmountTitle();
        }
    }

    public override void SetDesc()
    {
        if (entityDesc != null)
        {
            entityDesc.text = GetRewardEntity().GetRewardAmountDesc();
        }

    }

	public override void UpdatePanel(){
		base.UpdatePanel ();
		yesButtonAnchor.gameObject.SetActive (false);
		noButtonAnchor.gameObject.SetActive (false);
		continueButton.gameObject.SetActive (true);
	}
}
