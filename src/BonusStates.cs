/// <summary>
/// An enum of bonus states whose one member, Locked, is 0.
/// </summary>
public enum BonusStates
{
    Locked = 0,
}
