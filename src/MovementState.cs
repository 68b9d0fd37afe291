/// <summary>
/// Four movement states named One through Four.
/// </summary>
public enum MovementState 
{
    One,
    Two,
    Three,
    Four
}
