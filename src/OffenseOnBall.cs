/// <summary>
/// Active or inactive state flag for on-ball offense.
/// </summary>
public enum OffenseOnBall
{
    Active,
    Inactive
}
