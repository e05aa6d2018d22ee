/// <summary>
/// An enum with one member, MaxRewardEntities, set to 3.
/// </summary>
public enum MaxEntitySystem
{
    MaxRewardEntities = 3,
}
