/*
 * Results screen shown after leaving a tournament. It fetches the latest finishing position from
 * the tournament manager and uses it to show the matching reward pack, a position title, a
 * rank-change headline and a message about promotion, demotion or keeping the same place.
 */
using UnityEngine;
using UnityEngine.UI;

public class ExitTournamentPanel : UIPanel
{
    public RewardPackPanel rewardPackPanel;
    public Text rankUpText;
    public Text rankUpDesc;

    public TournamentEntity GetTournamentEntity()
    {
        return (TournamentEntity)GetActiveEntity();
    }

    public override void UpdatePanel()
    {
        // Every field below is keyed by this one position value.
        int mostRecentFinish = GetTournamentManager().GetTournamentPositionByNumber(4);
        Debug.Log(mostRecentFinish);
        rewardPackPanel.SetRewards(GetTournamentEntity().GetRewardPackByNumber(mostRecentFinish));
        entityName.text = GetTournamentManager().GetTournamentPositionText(mostRecentFinish);
        entityDesc.text = "For achieving " + GetTournamentManager().GetTournamentPositionText(mostRecentFinish) + " you've earned the following prize.";
        rankUpText.text = GetTournamentManager().GetUpdateRankText(mostRecentFinish, true);
        rankUpDesc.text = GetUpdateDescText(mostRecentFinish);
    }

    public string GetUpdateDescText(int number)
    {
        // Promotion is checked first, so if both the rank-up and rank-down tests passed, the
        // promotion message wins. The tournament names come from the linked next or previous
        // tournament.
        if(GetTournamentManager().CanRankUpByNumber(number))
        {
            return "You've been promoted to the " + GetTournamentEntity().nextTournament.GetEntityName() + ".";
        }
        else if (GetTournamentManager().CanRankDownByNumber(number))
        {
            return "You've been demoted to the " + GetTournamentEntity().previousTournament.GetEntityName() + ".";
        }

        return "You've maintained your place in the " + GetTournamentEntity().GetEntityName() + ".";
    }
}
