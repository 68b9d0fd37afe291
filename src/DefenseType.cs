/// <summary>
/// Defensive stances: poke or crosse check, leaning, ready, or passive.
/// </summary>
public enum DefenseType
{
    PokeCheck,
    CrosseCheck,
    Leaning,
    Ready,
    Passive,
}
