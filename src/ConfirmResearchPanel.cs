/*
 * Shows a research entity's current description next to its next-level description.
 */
using UnityEngine;
using UnityEngine.UI;

public class ConfirmResearchPanel : GameClass 
{
    public Text currentDesc;
	public Text nextDesc;

	public void UpdatePanel(GameEntity researchEntity)
	{
		currentDesc.text = researchEntity.GetEntityDesc();
		nextDesc.text = researchEntity.GetNextEntityDesc();
	}
}
