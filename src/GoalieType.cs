/// <summary>
/// Nine goalie positions: three heights on each side, plus center, low and high.
/// </summary>
public enum GoalieType
{
    StickSideHigh,
    StickSideHip,
    StickSideLow,
    OffsideHigh,
    OffsideHip,
    OffsideLow,
    Center,
    Low,
    High
}
