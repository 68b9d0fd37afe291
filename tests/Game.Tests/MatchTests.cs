using System.Linq;
using Xunit;

/// <summary>A standard match against the AI, from the main menu to the arena and back.</summary>
public class MatchTests
{
    // From the main menu: the match (a season's game, begun just behind the purchase check), the face-off (Space), the
    // ball to the local midfielder (the debug panel), a run at the visitor's net (stick up = -x, a little right to pass the
    // second midfielder) and a shot with the B button.
    static readonly string[] KickOff = { "frames 10", "call GameController.StartStandardGame", "frames 200", "key Space", "frames 40", "click Steal_Ball_Button" };
    static readonly string[] Shoot = { "pointer down Button_B", "frames 20", "pointer up Button_B", "frames 60" };
    // Backspace: a local goal and the end of the fourth quarter; the stats screen, then the coins screen.
    static readonly string[] End = { "key Backspace", "frames 200", "show", "click Stats_Continue", "frames 10", "show" };

    static string Match(params string[][] parts)
    {
        using (var p = new Player())
        {
            p.Run("menus", Scripts.CreateTeam);
            return p.Run("menus", parts.SelectMany(x => x).ToArray());
        }
    }

    [Fact]
    public void MatchFromTheMenusShowsScoreStatsAndBanksTheCoins()
    {
        string run = Match(KickOff, new[] { "stick L_Joystick 0.3 1", "frames 90" }, Shoot, End,
            new[] { "click Main_Menu_Button", "frames 100", "call mDataManager.GetCoins", "show" });
        Player.NoErrors(run);
        Assert.Contains("Event: GOALIE_CAUGHT", run);
        Assert.Equal("1", Player.Shown(run, "Q_Local_Goals_0"));
        Assert.Equal("0", Player.Shown(run, "Q_Visitor_Goals_0"));
        Assert.Equal("1", Player.Shown(run, "Q_Local_Shots_0"));   // the shot is released by the clip's event
        Assert.Equal(1, int.Parse(Player.Shown(run, "Q_Local_FaceOffs_0")) + int.Parse(Player.Shown(run, "Q_Visitor_FaceOffs_0")));
        Assert.Equal("Win", Player.Shown(run, "Inner_Coins/Outcome"));
        Assert.Equal("250", Player.Shown(run, "Coins_Outcome"));
        // The cheat's goal skips ScoredGoal, so its 5 coins are shown but not banked.
        Assert.Equal("250", Player.Results(run).Last());
        Assert.Equal("250", Player.Shown(run, "Main_Menu/Coins"));
    }

    [Fact]
    public void ShotIntoACloseDefenderIsBlockedAndNotCounted()
    {
        // A run at the net, a stop: the defender closes in to screen the shot.
        string run = Match(KickOff, new[] { "stick L_Joystick 0.3 1", "frames 100", "stick L_Joystick 0 0", "frames 5" }, Shoot, End);
        Assert.Contains("Event: DEFENSE_BLOCK", run);
        Assert.Equal("0", Player.Shown(run, "Q_Local_Shots_0"));
    }

    [Fact]
    public void AiTeamAttacksTheLocalNetAndShoots()
    {
        string run = Match(new[] { "frames 10", "call GameController.StartStandardGame", "frames 1400" }, End);
        Assert.Contains("shot! (40.0", run);
        Assert.True(int.Parse(Player.Shown(run, "Q_Visitor_Shots_0")) >= 1, run);
        Assert.True(int.Parse(Player.Shown(run, "Q_Visitor_Passes_0")) >= 1, run);
    }

    [Fact]
    public void QuarterClockEndsTheQuarterAndStatsContinueStartsTheNext()
    {
        string run = Match(new[] { "frames 10", "call GameController.StartStandardGame", "frames 250", "call mMatchUI.MakeMatchTime 2",
            "frames 150", "show", "click Stats_Continue", "frames 60", "show" });
        Player.NoErrors(run);
        Assert.Equal("1ST", Player.Shown(run, "Q_Quarter"));
        Assert.Equal("2ND", Player.Shown(run, "Playing_Container/Quarter"));
        Assert.Equal("15:00", Player.Shown(run, "Playing_Container/Timer"));
        Assert.Equal("Face_Off", Player.Shown(run, "Match_State"));
    }

    [Fact]
    public void ArenaOpenedDirectlyOnNewDataReturnsToTheMenusWithATeam()
    {
        using (var p = new Player())
        {
            string run = p.Run("arena", "frames 200", "key Backspace", "frames 200", "click Stats_Continue", "frames 10",
                "click Main_Menu_Button", "frames 100", "show");
            Player.NoErrors(run);
            Assert.Equal("Editor Team", Player.Shown(run, "Main_Menu/Team_Name"));
            Assert.Equal("250", Player.Shown(run, "Main_Menu/Coins"));
        }
    }
}
