/// <summary>
/// Two enums set whom a spell targets and what it does, each defaulting to None.
/// </summary>
public enum SpellTarget
{
    None,
    FirstEnemy,
    RandomEnemy,
    AllEnemy,
    AllFriendly,
    WeakestEnemy,
}

public enum SpellEffect
{
    None,
    Damage,
    Heal,
    Freeze,
    Inspire,
}
