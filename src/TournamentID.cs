/// <summary>
/// Tournament ids numbered in order; None is zero, so Tournament1 is one.
/// </summary>
public enum TournamentID
{
    None,
    Tournament1,
    Tournament2,
    Tournament3,
}
