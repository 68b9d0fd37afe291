/// <summary>
/// Two-state flag for whether a player is passing or not.
/// </summary>
public enum Passing
{
    Passing,
    NotPassing
}
