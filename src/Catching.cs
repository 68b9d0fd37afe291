/// <summary>
/// Two-state flag for whether a player is catching or not.
/// </summary>
public enum Catching
{
    Catching,
    NotCatching
}
