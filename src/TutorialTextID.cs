/// <summary>
/// Tutorial text ids numbered in order, so reordering members changes their numbers.
/// </summary>
public enum TutorialTextID
{
    None,
    TapToEarnGold,
    PressUpgrade,
    PressUpgradeVillager,
    PressMoveToNextCity,
    PurchaseNextBuilding,
    DeployTroops,
    UpgradeTroops,
    Recruiters,
    Unrest,
    Unrest2,
    Unrest3,
}
