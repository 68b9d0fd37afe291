using System.Collections.Generic;
using System.Linq;
using Xunit;

/// <summary>The season and the tournament, begun just behind the purchase check.</summary>
public class SeasonTests
{
    /// <summary>
    /// The season button is blocked while the game is unbought: the league is opened just behind that check. The first time,
    /// its intro pop-up is closed.
    /// </summary>
    static string[] ToLeague(bool first = false) => new[] { "frames 5", "call mMenuTransitions.MainMenuToLeagueContinue", "frames 30" }
        .Concat(first ? new[] { "click Button_Close_PopUp" } : new string[0]).ToArray();
    /// <summary>Taps the twelve lowest-rated teams of the picker (the ones a new team may pick) and starts the season.</summary>
    static readonly string[] NewSeason = ToLeague(true).Concat(Enumerable.Range(12, 12).Select(i => "pointer click List_Element_Prefab(Clone)#" + i))
        .Concat(new[] { "click Button_Start_Season", "frames 30" }).ToArray();
    /// <summary>From the confirm screen: Backspace scores for the player and ends the match; then back to the main menu.</summary>
    static readonly string[] Win = { "click Button_Begin", "frames 130", "key Backspace", "frames 150",
        "click Stats_Continue", "frames 30", "click Main_Menu_Button", "frames 150" };
    /// <summary>The visitors score twice (the ball going into the player's net) before Backspace adds the player's one goal.</summary>
    static readonly string[] Lose = new[] { "click Button_Begin", "frames 130", "call mBallStateManager.MakeScored 1", "frames 60",
        "call mBallStateManager.MakeScored 1", "frames 60" }.Concat(Win.Skip(2)).ToArray();
    /// <summary>
    /// Rates the team into the top 16 (375, tied with the 16th team), starts a tournament, opens it and moves the player's
    /// bracket on to game `game`.
    /// </summary>
    static string[] Tournament(int game, bool first) => Enumerable.Repeat("call MainMenuController.CheatIncreaseRating", 15)
        .Concat(new[] { "call MainMenuController.ClickCheatStartTournement" }).Concat(ToLeague(first))
        .Concat(Enumerable.Repeat("call MainMenuController.CheatIncreaseTournementIndex", game - 1)).ToArray();

    static string Run(Player p, params string[][] parts) => p.Run("menus", parts.SelectMany(x => x).ToArray());

    static List<string> Ratings(string output) => Player.AllShown(output, "_Team_Ranking_Prefab(Clone)/_Rating").OrderBy(r => r).ToList();

    [Fact]
    public void Season_AGameIsPlayedAndRecorded()
    {
        using (var p = new Player())
        {
            p.Run("menus", Scripts.CreateTeam);
            string start = Run(p, NewSeason, new[] { "show", "click Button_Next_Game", "frames 30", "show" });
            Player.NoErrors(start);
            Assert.Contains("vs\nGranite Falls Griffons\n", start);
            Assert.Equal("Game 1", Player.Shown(start, "confirm_Game_Info_TXT"));
            Assert.Equal("Granite Falls Griffons", Player.Shown(start, "confirm_Team_2_TXT"));

            string after = Run(p, ToLeague(), new[] { "click Button_Next_Game", "frames 30" }, Win, new[] { "call mDataManager.GetCoins" },
                ToLeague(), new[] { "show", "click Button_Rankings", "show" });
            Assert.Equal(new[] { "250" }, Player.Results(after));
            Assert.Equal("1 - 0", Player.Shown(after, "continue_Player_WINLOSE"));
            Assert.Equal("STREAK:\t1W", Player.Shown(after, "_Stats_Streak"));
            Assert.Equal("Game 2", Player.Shown(after, "continue_Current_Game"));
            Assert.Equal("1 - 0 (W)", Player.Shown(after, "continue_Team_1/_Game_Score"));
            // The continue screen names the next opponent (the second pick), not the first one again.
            Assert.Contains("vs\nMarsh Haven Herons\n", after);
            // The other games' new AI ratings are kept across a restart.
            Assert.Equal(Ratings(after), Ratings(Run(p, ToLeague(), new[] { "click Button_Rankings", "show" })));
        }
    }

    [Fact]
    public void Tournament_WinningTheFinalPaysFirstPlace()
    {
        using (var p = new Player())
        {
            p.Run("menus", Scripts.CreateTeam);
            string bracket = Run(p, Tournament(1, true), new[] { "show" });
            Assert.Equal("Harbor Hawks", Player.Shown(bracket, "Bracket_Round1_Game1/_Name_2"));
            Assert.Equal("Start Match", Player.Shown(bracket, "tournement_Control_Text"));

            string final = Run(p, Tournament(4, false), new[] { "click tournement_Control", "frames 5", "show" }, Win, new[] { "call mDataManager.GetCoins" },
                ToLeague(), new[] { "show", "click tournement_Control", "call mDataManager.GetCoins", "call mDataManager.isTournementActive" });
            Assert.Equal("TOURNAMENT 4", Player.Shown(final, "confirm_Game_Info_TXT"));
            Assert.Equal("1st", Player.Shown(final, "tournement_Place_Text"));
            Assert.Equal("2000 Coins!", Player.Shown(final, "tournement_Bellow_Text"));
            Assert.Equal("Harbor Hawks", Player.Shown(final, "_Winner_Text"));
            Assert.Equal(new[] { "250", "2250", "False" }, Player.Results(final));
        }
    }

    /// <summary>A loss ends the tournament with the round's placement: the final gives second place, the semi-final third.</summary>
    [Fact]
    public void Tournament_ALossPlacesByRound()
    {
        using (var p = new Player())
        {
            p.Run("menus", Scripts.CreateTeam);
            foreach (var (game, place, prize) in new[] { (4, "2nd", 1000), (3, "3rd", 500) })
            {
                string o = Run(p, Tournament(game, game == 4), new[] { "click tournement_Control", "frames 5" }, Lose, new[] { "call mDataManager.GetCoins" },
                    ToLeague(), new[] { "show", "click tournement_Control", "call mDataManager.GetCoins" });
                Assert.Equal(place, Player.Shown(o, "tournement_Place_Text"));
                Assert.Equal("New Season", Player.Shown(o, "tournement_Control_Text"));
                List<int> coins = Player.Results(o).Select(int.Parse).ToList();
                Assert.Equal(prize, coins[1] - coins[0]);
            }
        }
    }

    /// <summary>The twelfth game ends the season; the tournament then opens first, and a team outside the top 16 only sees its rank.</summary>
    [Fact]
    public void Season_TheTwelfthGameOpensTheTournament()
    {
        using (var p = new Player())
        {
            p.Run("menus", Scripts.CreateTeam);
            string o = Run(p, NewSeason, Enumerable.Repeat("call MainMenuController.CheatIncreaseTournementIndex", 11).ToArray(),
                new[] { "click Button_Next_Game", "frames 30", "show" }, Win,
                new[] { "call mDataManager.isTournementActive", "call mDataManager.GetCurrentSeason" }, ToLeague(), new[] { "show" });
            Assert.Equal("Game 12", Player.Shown(o, "confirm_Game_Info_TXT"));
            Assert.Equal(new[] { "True", "2" }, Player.Results(o));
            Assert.Equal("You've completed a season:", Player.Shown(o, "tournement_Top_Text"));
            Assert.Equal("Continue", Player.Shown(o, "tournement_Control_Text"));
        }
    }

    /// <summary>
    /// Eleven picks don't start a season; the standings list every team best first; abandoning asks first,
    /// cancelling keeps the season and confirming clears it back to the picker.
    /// </summary>
    [Fact]
    public void Season_PickingStandingsAndAbandon()
    {
        using (var p = new Player())
        {
            p.Run("menus", Scripts.CreateTeam);
            string o = Run(p, NewSeason.Take(NewSeason.Length - 3).ToArray(), new[] { "click Button_Start_Season", "call mDataManager.isSeasonActive",
                "pointer click List_Element_Prefab(Clone)#23", "click Button_Start_Season", "frames 30", "call mDataManager.isSeasonActive",
                "click Button_Rankings", "show", "click Button_Rankings_Close", "show" });
            Assert.Equal(new[] { "False", "True" }, Player.Results(o));
            // Closed, the standings list none: the 25 rows below are those of the first show.
            List<int> ratings = o.Split('\n').Where(l => l.Contains("_Team_Ranking_Prefab(Clone)/_Rating: ")).Select(l => int.Parse(l.Split(": ")[1])).ToList();
            Assert.Equal(25, ratings.Count);
            Assert.Equal(ratings.OrderByDescending(r => r), ratings);
            Assert.Contains("_Team_Ranking_Prefab(Clone)/_Position: #25", o);

            string abandon = Run(p, ToLeague(), new[] { "click Button_Abandon", "show", "click Button_Abandon_Cancel",
                "call mDataManager.isSeasonActive", "click Button_Abandon", "click Button_Abandon_Confirm", "frames 30",
                "call mDataManager.isSeasonActive", "show" });
            Player.NoErrors(abandon);
            Assert.Equal("Abandon this season?", Player.Shown(abandon, "_Abandon_PopUp/Abandon_Text"));
            Assert.Equal(new[] { "True", "False" }, Player.Results(abandon));
            Assert.Equal("Season 1", Player.Shown(abandon, "_Create_Season_Obj/new_Season_Field"));
        }
    }
}
