/// <summary>
/// Active or inactive state flag for the goalie behaviour.
/// </summary>
public enum Goalie
{
    Active,
    Inactive
}
