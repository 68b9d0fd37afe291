/// <summary>
/// Two-state flag for whether a player is switching hands or not.
/// </summary>
public enum SwitchingHands
{
        Switching,
        NotSwitching
}
