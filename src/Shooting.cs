/// <summary>
/// Two-state flag for whether a player is shooting or not.
/// </summary>
public enum Shooting
{
        Shooting,
        NotShooting
}
