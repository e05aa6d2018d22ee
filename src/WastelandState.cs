/// <summary>
/// Two states: Idle at 0, then Won, which takes 1.
/// </summary>
public enum WastelandState
{
    Idle = 0,
    Won,
}
