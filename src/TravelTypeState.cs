/// <summary>
/// Travel direction states: idle, forwards, backwards, left, right or strafe.
/// </summary>
public enum TravelTypeState
{
    Idle,
    Forwards,
    Backwards,
    Left,
    Right,
    Strafe
}
