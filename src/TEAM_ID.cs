/// <summary>
/// Team ids as mTeam takes them: the local team is 0 and the visitor 1.
/// </summary>
public static class TEAM_ID
{
    public const int _Local = 0;
    public const int _Visitor = 1;
}
