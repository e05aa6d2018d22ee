/*
 * Fills the tournament entry panel from the active entity, cast to TournamentEntity. It shows the
 * first reward pack plus the entity's name and description.
 */
using UnityEngine;

public class EnterTournamentPanel : UIPanel {

    public RewardPackPanel rewardPackPanel;

    public TournamentEntity GetTournamentEntity()
    {
        return (TournamentEntity)GetActiveEntity();
    }

    public override void UpdatePanel()
    {
        rewardPackPanel.SetRewards(GetTournamentEntity().GetRewardPackByNumber(0));
        entityName.text = GetTournamentEntity().GetEntityName();
        entityDesc.text = GetTournamentEntity().GetEntityDesc();
    }
}
