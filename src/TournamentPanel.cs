/*
 * Draws one row of the standings. The row's rank picks the place label, reward pack and
 * promote/demote text, while the competitor slot at that rank supplies the icon and score.
 */
using UnityEngine;
using UnityEngine.UI;

public class TournamentPanel : GameClass
{
    public Image icon;
    public Text positionText;
    public Text scoreText;
    public Text rankUpText;
    public RewardPackPanel rewardPackPanel;
    public GameObject arrows;
    public double oldScore = 0;
    public UIAnimationPanel animationPanel;

    public void UpdatePanel(int panelNumber, int newPosition)
    {
        icon.sprite = GetTournamentManager().GetTournamentSprite(newPosition);
        double newScore = GetTournamentManager().GetTournamentScore(newPosition);

        // The row pulses only when the whole-number part of its score changes; oldScore belongs to
        // the row, so a competitor with a different score moving into this row also makes it
        // pulse.
        if((int)oldScore != (int)newScore)
        {
            animationPanel.Pulse();
        }

        oldScore = newScore;
        positionText.text = GetTournamentManager().GetTournamentPositionText(panelNumber);
        rewardPackPanel.SetRewards(GetTournamentManager().GetRewardPack(panelNumber));
        rankUpText.text = GetTournamentManager().GetUpdateRankText(panelNumber, false);

        if(newPosition == 4)
        {  
            // The asterisk and arrows appear only on the player's row (slot 4); the asterisk marks
            // a tournament score above the amount in the score currency.
            if(oldScore > GetCurrencyManager().GetScore().GetCurrencyAmount())
            {
                scoreText.text = ConvertNumberToNiceNumber(oldScore) + "*";
            }
            else
            {
                scoreText.text = ConvertNumberToNiceNumber(oldScore);
            }
            arrows.gameObject.SetActive(true);
        }
        else
        {
            scoreText.text = ConvertNumberToNiceNumber(oldScore);
            arrows.gameObject.SetActive(false);
        }
    }
}
