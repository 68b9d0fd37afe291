/// <summary>
/// Turning state: either not turning or turning.
/// </summary>
public enum TurnTypeState
{
    NotTurning,
    Turning,
}
