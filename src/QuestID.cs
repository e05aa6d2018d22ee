/// <summary>
/// Quest kinds numbered from zero in order, so None is the default.
/// </summary>
public enum       QuestID
{
    None,
    ReachBuilding,
    MaxBuilding,
    EarnGold,
    RaidNumber,
    LevelUpVillager,
}
