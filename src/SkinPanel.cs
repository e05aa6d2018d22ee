/*
 * Store panel for one entourage skin. The button is passed to the skin, an empower icon appears
 * once the entourage's empower research is above level 0, and the label reads Selected, Select,
 * Get or nothing, depending on unlock state, the active skin and whether the skin comes from a
 * pack.
 */
using UnityEngine;
using UnityEngine.UI;

public class SkinPanel : UIPanel {

	public Text selectedText;
	public Transform empowerIcon;

	public override void PressButton(){
		GetEntourageSkin().PressSkinButton();
	}
	
	public EntourageSkin GetEntourageSkin(){
		// The active entity must be an EntourageSkin, or the cast throws.
		return (EntourageSkin)GetActiveEntity();
	}

	public override void UpdatePanel(){
		base.UpdatePanel();
		empowerIcon.gameObject.SetActive(false);

		ResearchEntity empowerResearch = GetEntourageSkin().entourage.empowerEntity;
		if (empowerResearch != null){
			if (empowerResearch.GetLevel() > 0){
				empowerIcon.gameObject.SetActive(true);
			}
		}

		if (GetActiveEntity().IsUnlocked()){
			if (GetEntourageSkin().entourage.GetActiveSkinID() == (int)GetEntourageSkin().entityID){
				selectedText.text = "Selected";
			} else {
				selectedText.text = "Select";
			}
		} else {
			if (GetEntourageSkin().fromPack){
				selectedText.text = "Get";
			} else {
				selectedText.text = string.Empty;
			}
		}
	}
}
