/*
 * Base panel for building screens, with null-tolerant helpers for text and icons and a progress
 * bar measured against gold. The main button asks the building manager to act and then refreshes
 * this panel. Subclasses override UpdateProgressBar to choose a different target or currency.
 */
using UnityEngine;
using UnityEngine.UI;

public class BuildingPanel : UIPanel 
{
	public Text entityLevel;
	public ProgressBar progressBar;
	public UIAnimationPanel animationPanel;

	#region Main Button
	public override void PressButton ()
	{
		GetBuildingManager ().PressMainButton ();

		UpdatePanel ();
	}	
	#endregion

	/// <summary>
	/// value is the target cost. The panel pulses only when not maxed and gold has reached the
	/// cost: 100 gold against a cost of 80 pulses, while against 120 it does not.
	/// </summary>
	public virtual void UpdateProgressBar(double value, bool maxed)
	{
		if (progressBar != null) 
		{
			progressBar.UpdateProgressBar(GetCurrencyManager().GetGold().GetCurrencyAmount(), value);
		}

		if (animationPanel != null) 
		{
			if(!maxed)
			{
				if(GetCurrencyManager().GetGold().GetCurrencyAmount() >= value)
				{
					animationPanel.ConstantPulse(true);
				}
				else
				{
					animationPanel.ConstantPulse(false);				
				}
			}
			else
			{
				animationPanel.ConstantPulse(false);
			}
		}
	}

	#region Update Text Field
	/// <summary>
	/// Skips the update when the field is not assigned, so subclasses can leave optional fields
	/// empty.
	/// </summary>
	public void UpdateTextField(Text textField, string newString)
	{
		if (textField != null) 
		{
			textField.text = newString;
		}
	}
	#endregion

	#region Update Icon
	public void UpdateIcon(Image newImage, Sprite newSprite)
	{
		if (newImage != null) 
		{
			newImage.sprite = newSprite;
		}
	}
	#endregion

	/// <summary>
	/// Resets the animator whenever the panel is enabled, so a grow or pulse left from before does
	/// not carry over.
	/// </summary>
	void OnEnable()
	{
		animator.Play ("PanelSmall");
		animator.SetBool ("Grow", false);
		animator.SetBool ("ConstantPulse", false);
	}
}
