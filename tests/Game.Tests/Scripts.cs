using System.Linq;

/// <summary>Player command scripts that several job tests start from.</summary>
public static class Scripts
{
    /// <summary>On a new data folder: names the team, drafts the ten players and confirms the creation.</summary>
    public static readonly string[] CreateTeam = new[]
    {
        "frames 10",
        "type FreshLaunchController._Team_Name Harbor Hawks",
        "type FreshLaunchController._Team_Abbrevation HAW",
        "click Button_Next",
        "frames 60",
    }.Concat(Enumerable.Repeat("click _Card_1", 10))
     .Concat(new[] { "click Button_Done", "frames 60" }).ToArray();
}
