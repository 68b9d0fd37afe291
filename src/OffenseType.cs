/// <summary>
/// Three offense types named One, Two and Three.
/// </summary>
public enum OffenseType
{
    One,
    Two,
    Three
}
