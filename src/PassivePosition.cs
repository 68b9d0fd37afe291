/// <summary>
/// Active or inactive state flag for the passive positioning behaviour.
/// </summary>
public enum PassivePosition
{
    Active,
    Inactive
}
