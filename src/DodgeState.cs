/// <summary>
/// Dodge state: either no dodge or the first dodge.
/// </summary>
public enum DodgeState
{
    NoDodge,
    Dodge1,
}
