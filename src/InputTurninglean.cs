/// <summary>
/// Turning lean direction from input: neutral, right or left.
/// </summary>
public enum InputTurninglean
{
    Neutral,
    Right,
    Left,
}
