/// <summary>
/// Top-level player state: travelling or acting as goalie.
/// </summary>
public enum PrimaryState
{
    Travel,
    Goalie
}
