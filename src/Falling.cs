/// <summary>
/// Active or inactive state flag for the falling behaviour.
/// </summary>
public enum Falling
{
    Active,
    Inactive
}
