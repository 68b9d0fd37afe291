using System.Collections.Generic;
using System.Linq;
using Xunit;

/// <summary>The scrimmage and the mini games.</summary>
public class ScrimMiniTests
{
    /// <summary>`n` polls of the ball's state, `every` frames apart.</summary>
    static IEnumerable<string> Poll(int n, int every)
    {
        return Enumerable.Range(0, n).SelectMany(i => new[] { "frames " + every, "call mBallStateManager.GetState" });
    }

    /// <summary>The `=>` values with repeats in a row dropped.</summary>
    static List<string> Steps(string output)
    {
        List<string> r = new List<string>();
        foreach (string v in Player.Results(output)) if (r.Count == 0 || r[r.Count - 1] != v) r.Add(v);
        return r;
    }

    /// <summary>Creates the team in a first run; the mode then starts from the main menu of a second run.</summary>
    static string Menu(Player p, params string[] commands)
    {
        p.Run("menus", Scripts.CreateTeam);
        return p.Run("menus", new[] { "frames 10" }.Concat(commands).ToArray());
    }

    static string[] Shot(string stick)
    {
        return new[] { "stick L_Joystick " + stick, "pointer down Button_B", "frames 12", "pointer up Button_B", "stick L_Joystick 0 0" };
    }

    /// <summary>
    /// Warm-up, then the two-quarter match (the face-off pressed), ended by Backspace; unpaid, the end shows the locked
    /// buttons, and the coins shown are banked on return. Continue (shown once bought; begun just behind that check) plays it
    /// again from the warm-up.
    /// </summary>
    [Fact]
    public void Scrimmage_PlaysTwoQuarters_ShowsLockedEnd_BanksCoins()
    {
        using (var p = new Player())
        {
            string match = Menu(p, new[] { "call mDataManager.GetCoins", "click Button_Scrimmage", "frames 40",
                "call MatchStateManager.GetState", "click Play_Scrim_Button", "frames 171", "key Space", "frames 150",
                "call MatchStateManager.GetState", "key Backspace", "frames 5", "call MatchStateManager.GetState", "call MatchController.GetLocalScore",
                "call MatchController.GetVisitorScore", "show", "click Stats_Continue", "show", "click Main_Menu_Button", "frames 40",
                "call mDataManager.GetCoins" });
            Player.NoErrors(match);
            List<string> r = Player.Results(match);
            Assert.Equal(new[] { "Start", "Playing", "Done" }, r.Skip(1).Take(3));
            Assert.Equal("2ND", Player.Shown(match, "Q_Quarter"));
            Assert.Equal(r[4] + " " + r[5], Player.Shown(match, "Q_Local_Score") + " " + Player.Shown(match, "Q_Visitor_Score"));
            Assert.Equal("BUY FULL GAME", Player.Shown(match, "Scrub_Locked_Buttons/Buy_Game_Button/Label"));
            Assert.Null(Player.Shown(match, "Continue_Button/Label"));
            Assert.Equal(int.Parse(r[0]) + int.Parse(Player.Shown(match, "Coins_Total")), int.Parse(r[6]));

            string again = p.Run("menus", "frames 10", "click Button_Scrimmage", "frames 40", "click Play_Scrim_Button", "frames 250",
                "key Backspace", "frames 5", "click Stats_Continue", "call mMatchUI.ClickContinue", "frames 5", "call MatchStateManager.GetState",
                "click Play_Scrim_Button", "frames 320", "call MatchStateManager.GetState");
            Player.NoErrors(again);
            Assert.Equal(new[] { "Start", "Playing" }, Player.Results(again));
        }
    }

    /// <summary>Two shots at the net: after a goal or a save the ball comes back to the shooter; then back to the menus.</summary>
    [Fact]
    public void ShootingPractice_BallComesBackAfterEachShot()
    {
        using (var p = new Player())
        {
            string output = Menu(p, new[] { "click Button_Practice", "frames 40", "click Shooter_Button" }
                .Concat(Shot("0 1")).Concat(Poll(60, 3)).Concat(Shot("0 0")).Concat(Poll(60, 3))
                .Concat(new[] { "click Back_Button", "frames 40", "show" }).ToArray());
            Player.NoErrors(output);
            // Each shot is scored (then handed back) or caught (then passed back) before the next one.
            List<string> steps = Steps(output).SkipWhile(v => v != "Shooting").ToList();
            Assert.Equal(2, steps.Count(v => v == "Shooting"));
            Assert.Contains(steps[1], new[] { "Scored", "Owned" });
            Assert.Equal("Owned", steps.Last());
            Assert.Equal("Harbor Hawks", Player.Shown(output, "Main_Menu/Team_Name"));
        }
    }

    /// <summary>The AI midfielder shoots at the net at once, and gets the ball back for the next shot.</summary>
    [Fact]
    public void DefencePractice_AiShootsAgainAndAgain()
    {
        using (var p = new Player())
        {
            string output = Menu(p, new[] { "click Button_Practice_Defense", "frames 40" }.Concat(Poll(60, 3)).ToArray());
            Player.NoErrors(output);
            Assert.Equal("Shooting", Steps(output)[0]);
            Assert.True(Steps(output).Count(v => v == "Shooting") >= 2);
        }
    }

    /// <summary>Each A press passes to a team-mate, who catches it.</summary>
    [Fact]
    public void PassingPractice_PassesAreCaught()
    {
        using (var p = new Player())
        {
            string[] pass = { "pointer down Button_A", "frames 2", "pointer up Button_A" };
            string output = Menu(p, new[] { "click Button_Passing", "frames 40", "call mBallStateManager.GetState" }
                .Concat(pass).Concat(Poll(40, 2)).Concat(pass).Concat(Poll(40, 2)).ToArray());
            Player.NoErrors(output);
            List<string> steps = Steps(output);
            Assert.Equal(2, steps.Count(v => v == "Passing"));
            Assert.Equal("Owned", steps.Last());
        }
    }

    /// <summary>The arena opened as the editor would with FAST_BREAK_MINI: play starts with the ball, the human's shot goes.</summary>
    [Fact]
    public void FastBreak_FromTheArena_StartsWithTheBall()
    {
        using (var p = new Player())
        {
            string output = p.Run("arena FAST_BREAK_MINI", new[] { "frames 5", "call MatchStateManager.GetState", "call mBallStateManager.GetState" }
                .Concat(Shot("0 1")).Concat(Poll(30, 3)).ToArray());
            Player.NoErrors(output);
            Assert.Equal(new[] { "Playing", "Owned", "Shooting" }, Steps(output).Take(3));
        }
    }
}
