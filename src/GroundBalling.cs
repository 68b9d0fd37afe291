/// <summary>
/// Two-state flag for whether a player is ground balling or not.
/// </summary>
public enum GroundBalling
{
        GroundBalling,
        NotGroundBalling
}
