/// <summary>
/// Reinforcement rates numbered 0 to 3, so None is the default value.
/// </summary>
public enum                     ReenforcementRate
{
    None,
    Slow,
    Medium,
    Fast,
}
