/// <summary>
/// Which hand a player favours, left or right.
/// </summary>
public enum Handed
{
    Left,
    Right,
}
