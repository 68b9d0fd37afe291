/// <summary>
/// Active or inactive state flag for the checking behaviour.
/// </summary>
public enum Checking
{
    Active,
    Inactive
}
