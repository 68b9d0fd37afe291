/// <summary>
/// Active or inactive state flag for off-ball offense.
/// </summary>
public enum OffenseOffBall
{
    Active,
    Inactive
}
