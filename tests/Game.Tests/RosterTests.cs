using System.Collections.Generic;
using System.IO;
using System.Linq;
using Xunit;

/// <summary>Roster, team logo, renaming teams and statistics.</summary>
public class RosterTests
{
    static readonly string[] ToTeam = { "frames 10", "click Button_Team", "frames 30" };
    static readonly string[] ToRoster = ToTeam.Concat(new[] { "click Button_Roster", "frames 30" }).ToArray();

    /// <summary>Two subs recruited just behind the purchase check (the pack it guards is opened directly).</summary>
    static readonly string[] RecruitTwo = ToTeam.Concat(new[] { "click Button_Recruit", "frames 30",
        "call mUIRecruitmentManager.OpenPack", "frames 200", "click _Card_Object_1", "frames 30",
        "call mUIRecruitmentManager.OpenPack", "frames 200", "click _Card_Object_1", "frames 30" }).ToArray();

    /// <summary>Drag and drop as a finger does it: press and hold on FROM, move onto TO, let go.</summary>
    static string[] Drag(string from, string to)
    {
        return new[] { "pointer down " + from, "frames 10", "pointer enter " + to, "pointer up", "frames 2", "pointer exit " + to };
    }

    static string Before(string output) { return output.Substring(0, output.IndexOf("\n=> ")); }

    [Fact]
    public void Roster_SwapsSellsAndRenames_AndKeepsThem()
    {
        using (var p = new Player())
        {
            p.Run("menus", Scripts.CreateTeam);
            p.Run("menus", RecruitTwo);
            string run = p.Run("menus", ToRoster.Concat(new[] { "click Swap_Prefab(Clone)#0", "show", "call mDataManager.GetCoins" })
                .Concat(Drag("Swap_Prefab(Clone)#0", "_Attacker_1")).Concat(Drag("Swap_Prefab(Clone)#1", "Sell_Slot"))
                .Concat(new[] { "show", "click Button_Sell", "call mDataManager.GetCoins", "show",
                    "click _Goalie", "click Button_Rename", "type mPlayerNameChangePopUp._Input Big Wall",
                    "click Button_Rename_Done", "click Control_Button", "frames 30" }).ToArray());
            Player.NoErrors(run);
            string sub = Player.Shown(Before(run), "_Side_Panel_Selected/_Name_Label"), starter = Player.Shown(Before(run), "_Attacker_1/_Name_Label");
            var coins = Player.Results(run).Select(int.Parse).ToList();
            Assert.Equal(int.Parse(Player.Shown(run, "_Sell_Player_Value")), coins[1] - coins[0]);
            Assert.DoesNotContain("_Sell_Player_Description", run.Substring(run.LastIndexOf("\n=> ")));   // the pop-up closed with its texts

            string after = p.Run("menus", ToRoster.Concat(new[] { "show", "call mDataManager.GetCoins" }).ToArray());
            Assert.Equal(sub[0] + ". " + sub.Substring(sub.IndexOf(' ') + 1), Player.Shown(after, "_Attacker_1/_Name_Label"));
            Assert.Equal(new[] { starter }, after.Split('\n').Where(l => l.Contains("_Roster_Container/Swap_Prefab(Clone)/_Name_Label: ")).Select(l => l.Substring(l.LastIndexOf(": ") + 2)));
            Assert.Equal("B. Wall", Player.Shown(after, "_Goalie/_Name_Label"));
            Assert.Equal(coins[1].ToString(), Player.Results(after)[0]);
        }
    }

    /// <summary>
    /// A starter dropped on the sell slot is not offered; a starter dropped on a starter trades places; an empty name
    /// falls back to the player's own name and an empty number keeps the number.
    /// </summary>
    [Fact]
    public void Roster_StarterIsNotSold_StartersTrade_EmptyRenameFallsBack()
    {
        using (var p = new Player())
        {
            p.Run("menus", Scripts.CreateTeam);
            string run = p.Run("menus", ToRoster.Concat(new[] { "show", "call mDataManager.GetCoins" }).Concat(Drag("_Attacker_2", "Sell_Slot"))
                .Concat(Drag("_Middie_2", "_Defender_3")).Concat(new[] { "click _Goalie", "click Button_Rename",
                    "type mPlayerNameChangePopUp._Input Big Wall", "type mPlayerNameChangePopUp._Input_Number 7", "click Button_Rename_Done",
                    "click Button_Rename", "type mPlayerNameChangePopUp._Input ", "type mPlayerNameChangePopUp._Input_Number ",
                    "click Button_Rename_Done", "show", "click Control_Button", "frames 30" }).ToArray());
            Player.NoErrors(run);
            string before = Before(run);
            Assert.Null(Player.Shown(run, "_Sell_Player_Description"));
            Assert.Equal(Player.Shown(before, "_Goalie/_Name_Label"), Player.Shown(run, "_Goalie/_Name_Label"));
            Assert.Equal("7", Player.Shown(run, "_Side_Panel_Selected/_Player_Number"));

            string after = p.Run("menus", ToRoster.Concat(new[] { "show" }).ToArray());
            Assert.Equal(Player.Shown(before, "_Middie_2/_Name_Label"), Player.Shown(after, "_Defender_3/_Name_Label"));
            Assert.Equal(Player.Shown(before, "_Defender_3/_Name_Label"), Player.Shown(after, "_Middie_2/_Name_Label"));
            Assert.Equal("7", Player.Shown(after, "_Goalie/_Player_Number"));
        }
    }

    /// <summary>A locked icon sends the unpaid player to the shop; an unlocked one becomes the saved flag.</summary>
    [Fact]
    public void Logo_LockedOpensShop_UnlockedBecomesFlag()
    {
        using (var p = new Player())
        {
            p.Run("menus", Scripts.CreateTeam);
            string[] logo = ToTeam.Concat(new[] { "click Button_Logo", "frames 30", "click _Prefab(Clone)#1" }).ToArray();
            string run = p.Run("menus", logo.Concat(new[] { "show" }).ToArray());
            Player.NoErrors(run);
            Assert.Equal("Purchase Game", Player.Shown(run, "Shop/_Obj/_Header"));
            // What a paid mUIBuyItemPopUp.ClickBuy saves for this icon:
            File.AppendAllText(Path.Combine(p.DataDir, "PlayerPrefs.txt"), "int\tLEOPARD_1\t1\n");
            Player.NoErrors(p.Run("menus", logo.Concat(new[] { "click Control_Button", "frames 30" }).ToArray()));
            string saved = Player.Results(p.Run("menus", "frames 10", "call mDataManager.SerializeSaveData"))[0];
            Assert.Equal("LEOPARD_1", saved.Split('?')[1].Split('*')[2]);
        }
    }

    /// <summary>The player's team and an AI team are renamed (upper case; an empty name stays empty) and kept across starts.</summary>
    [Fact]
    public void RenameTeams_KeptAcrossStarts()
    {
        using (var p = new Player())
        {
            p.Run("menus", Scripts.CreateTeam);
            string run = p.Run("menus", ToTeam.Concat(new[] { "click Button_Teams", "frames 30",
                "click _Team_Prefab(Clone)#0", "type mUIChangeTeamNamePopup._Input Bay Ravens", "click Button_Team_Name_Done",
                "click _Team_Prefab(Clone)#1", "type mUIChangeTeamNamePopup._Input ", "click Button_Team_Name_Done" }).ToArray());
            Player.NoErrors(run);
            string after = p.Run("menus", new[] { "frames 10", "show" }.Concat(ToTeam).Concat(new[] { "click Button_Teams", "frames 30", "show" }).ToArray());
            Assert.Equal("BAY RAVENS", Player.Shown(after, "Main_Menu/Team_Name"));
            var names = after.Split('\n').Where(l => l.Contains("_Team_Prefab(Clone)/_Team_Name: ")).Select(l => l.Substring(l.LastIndexOf(": ") + 2).TrimEnd('\r')).ToList();
            Assert.Equal(new[] { "BAY RAVENS", "" }, names.Take(2));
            Assert.DoesNotContain("Harbor City Herons", names);
        }
    }

    static List<string> Column(string output, string name) => Player.AllShown(output, "_Blub_Prefab(Clone)/" + name);

    /// <summary>
    /// No game yet: "no games" shows. After a won standard game (a season's game, begun just behind the purchase check), in
    /// which the local team lost the ball once, its rows are listed with the goal and the turnover; picking it again, or reopening
    /// after a look at the next season, lists them once.
    /// </summary>
    [Fact]
    public void Stats_ShowAPlayedGame()
    {
        using (var p = new Player())
        {
            p.Run("menus", Scripts.CreateTeam);
            string[] toStats = ToTeam.Concat(new[] { "click Button_Stats", "frames 30" }).ToArray();
            Assert.Equal("", Player.Shown(p.Run("menus", toStats.Concat(new[] { "show" }).ToArray()), "_NO_GAMES_FOUND"));

            string run = p.Run("menus", new[] { "frames 10", "call GameController.StartStandardGame", "frames 2000", "key Backspace", "frames 150",
                "click Stats_Continue", "frames 10", "click Main_Menu_Button", "frames 150" }.Concat(toStats).Concat(new[] { "type mUIStats._Dropdown_Seasons 0", "frames 1",
                "type mUIStats._Dropdown_Games 0", "frames 1", "show" }).ToArray());
            Player.NoErrors(run);
            Assert.Null(Player.Shown(run, "_NO_GAMES_FOUND"));
            Assert.StartsWith("vs", Player.Shown(run, "_Game_Title"));
            Assert.Equal(10, Column(run, "_Goal").Count);
            Assert.Equal(1, Column(run, "_Goal").Count(g => g == "1"));
            Assert.Equal(1, Column(run, "_TO").Count(g => g == "1"));

            // The match was the season's game 1; eleven games on (the cheat) a second season starts. Its empty list is looked at,
            // then the statistics reopen.
            string reopened = p.Run("menus", new[] { "frames 10" }.Concat(Enumerable.Repeat("call MainMenuController.CheatIncreaseTournementIndex", 11))
                .Concat(toStats).Concat(new[] { "type mUIStats._Dropdown_Seasons 1", "click Control_Button", "frames 30",
                    "click Button_Stats", "frames 30", "show" }).ToArray());
            Player.NoErrors(reopened);
            Assert.Equal(10, Column(reopened, "_Goal").Count);
        }
    }
}
