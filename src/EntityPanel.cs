using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Entity Panel.
/// - Used for the daily rewards to display a custom message
/// </summary>
public class EntityPanel : UIPanel {

	public Text entityText;

    public void SetEntityText(string newText)
	{
		entityText.text = newText;
	}
}
