/*
 * Plays the completion banner: it sets the icon, labels the banner a pledge when isQuest is true
 * or a milestone otherwise, then fires the animator's "Move" trigger.
 */
using UnityEngine;
using UnityEngine.UI;

public class QuestCompletePanel : GameClass
{

    public Animator animator;
    public Image questIcon;
    public Text questText;


    public void SetQuestAnimation(Sprite newIcon, bool isQuest)
    {
        questIcon.sprite = newIcon;
        if (isQuest)
        {
            questText.text = "Pledge Complete";
        }
        else
        {
            questText.text = "Milestone Complete";
        }
        animator.SetTrigger("Move");
    }

}
