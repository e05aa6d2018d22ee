/*
 * Redraws the tutorial speech panel from the conversation manager's current line. When the king
 * speaks, his portrait shows with the left-pointing bubble. Any other speaker's sprite shows in
 * the second image with the right-pointing bubble. Every refresh ends with a pulse of the panel to
 * draw the eye.
 */
using UnityEngine;
using UnityEngine.UI;

public class TutorialUI : UIClass
{
    public Text mainText;
    public Image kingImage;
    public Image otherImage;
    public Image speechBubble;
    public UIAnimationPanel tutorialPanel;
    public Sprite speechBubbleLeft;
    public Sprite speechBubbleRight;

    public override void UpdatePanel()
    {
        base.UpdatePanel();

        mainText.text = GetConversationManager().GetTutorialString();

        if (GetConversationManager().TutorialIsKingSpeaking())
        {
            kingImage.gameObject.SetActive(true);
            otherImage.gameObject.SetActive(false);
            speechBubble.sprite = speechBubbleLeft;
        }
        else
        {
            kingImage.gameObject.SetActive(false);
            otherImage.gameObject.SetActive(true);
            otherImage.sprite = GetConversationManager().GetSpeakerSprite();
            speechBubble.sprite = speechBubbleRight;
        }

        tutorialPanel.Pulse();
    }
}
