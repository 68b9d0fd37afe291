/// <summary>
/// Active or inactive state flag for the pushback behaviour.
/// </summary>
public enum Pushback
{
    Active,
    Inactive
}
