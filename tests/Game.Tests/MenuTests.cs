/*
 * Drives the menus scene through Player, which runs a list of text commands (wait frames, click,
 * type, call a method, press a key, show) and returns the run's output as one string. The asserts
 * read that string back with Player.Results, which gives call results in order, and with
 * Player.Shown or AllShown, which give displayed values. Most scripts begin with the shared
 * Scripts.CreateTeam steps and are extended through Then. When one Player runs two scripts, the
 * second acts as a new start, so values the first saved in PlayerPrefs must still be there.
 */
using System.Collections.Generic;
using System.Linq;
using Xunit;

/// <summary>Team creation, the main menu, sound, the team hub, external links, menu cheats.</summary>
public class MenuTests
{
    /// <summary>
    /// Builds a new array, so the shared script is never altered; Then(Scripts.CreateTeam, "click
    /// Button_Sound") is the creation steps followed by one click.
    /// </summary>
    static string[] Then(string[] first, params string[] more) { return first.Concat(more).ToArray(); }

    [Fact]
    public void Job01_CreatesTheTeamWithItsColoursAndOpensItOnTheSecondStart()
    {
        using (var p = new Player())
        {
            string[] colours = { "frames 10", "click Button_Primary_Color", "click _Color_Prefab(Clone)#0",
                "click Button_Secondary_Color", "click _Color_Prefab(Clone)#6" };
            // The colour clicks replace the first step of the creation script, which Skip(1)
            // drops; the six calls after show give the Results checked next, in order: the team
            // flag, abbreviation, flag name and the three colour hex strings.
            string out1 = p.Run("menus", Then(colours.Concat(Scripts.CreateTeam.Skip(1)).ToArray(), "show",
                "call PlayerPrefs.GetInt Team_Vald", "call PlayerPrefs.GetString Team_ABB", "call PlayerPrefs.GetString Team_FLAG",
                "call PlayerPrefs.GetString Team_HEX_BASE", "call PlayerPrefs.GetString Team_HEX_PRIMARY", "call PlayerPrefs.GetString Team_HEX_SECONDARY"));
            Player.NoErrors(out1);
            Assert.Equal(new[] { "1", "HAW", "HERON_1", "FFFFFF", "FFFFFF", "047857" }, Player.Results(out1));
            Assert.Equal(new[] { "Harbor Hawks", "0", "Rank #25" }, new[] { "Team_Name", "Main_Menu/Coins", "Rank" }.Select(n => Player.Shown(out1, n)));
            // A second Run on the same Player is a second start: the saved team name must appear,
            // and Shown is expected to give null for Label_Name.
            string out2 = p.Run("menus", "frames 10", "show");
            Assert.Equal("Harbor Hawks", Player.Shown(out2, "Team_Name"));
            Assert.Null(Player.Shown(out2, "Label_Name"));
        }
    }

    [Fact]
    public void Job01_RefusesAnEmptyNameOrAbbreviationAndAnUnfinishedDraft()
    {
        using (var p = new Player())
        {
            // Expected trace: Next with no name stays on Enter_Name, Next with only a name still
            // does, and Next with the abbreviation too reaches Draft_Players. Nine taps on the
            // same _Card_1 leave the draft unfinished, so Done keeps Draft_Players and Team_Vald
            // stays 0.
            string output = p.Run("menus", new[] { "frames 10", "click Button_Next", "frames 60", "call FreshLaunchController.GetState",
                "type FreshLaunchController._Team_Name Harbor Hawks", "click Button_Next", "frames 60", "call FreshLaunchController.GetState",
                "type FreshLaunchController._Team_Abbrevation HAW", "click Button_Next", "frames 60", "call FreshLaunchController.GetState" }
                .Concat(Enumerable.Repeat("click _Card_1", 9)).Concat(new[] { "click Button_Done", "frames 60",
                "call FreshLaunchController.GetState", "call PlayerPrefs.GetInt Team_Vald" }).ToArray());
            Player.NoErrors(output);
            Assert.Equal(new[] { "Enter_Name", "Enter_Name", "Draft_Players", "Draft_Players", "0" }, Player.Results(output));
        }
    }

    [Fact]
    public void Job01_SlotsLabelsAndEntriesReopenAPositionWhoseNewPickIsSaved()
    {
        using (var p = new Player())
        {
            // The creation steps without their last two, so the re-picks below come before the
            // Button_Done click this test adds itself.
            string[] drafted = Scripts.CreateTeam.Take(Scripts.CreateTeam.Length - 2).ToArray();
            // A position is reopened three ways, by its slot, by a label and by an entry, and each
            // is followed by a card pick; the calls then read each saved name beside the draft
            // candidate picked for it.
            string output = p.Run("menus", Then(drafted, "click SLOT_ATK_2", "click _Card_3", "click Label_8", "click _Card_2", "click Entry_10", "click _Card_3",
                "click Button_Done", "frames 60",
                "call PlayerPrefs.GetString Team_Attacker_2NAME", "call PlayerPrefs.GetString TEAM_DRAFT_Attacker_2_3NAME",
                "call PlayerPrefs.GetString Team_Defender_2NAME", "call PlayerPrefs.GetString TEAM_DRAFT_Defender_2_2NAME",
                "call PlayerPrefs.GetString Team_GoalieNAME", "call PlayerPrefs.GetString TEAM_DRAFT_Goalie_3NAME", "call PlayerPrefs.GetString TEAM_DRAFT_Goalie_1NAME"));
            Player.NoErrors(output);
            List<string> r = Player.Results(output);
            // Pairs of results: saved attacker 2 equals draft candidate 3, saved defender 2 equals
            // candidate 2, and the saved goalie equals candidate 3. The last assert checks that
            // the saved goalie differs from candidate 1.
            Assert.Equal(r[1], r[0]);
            Assert.Equal(r[3], r[2]);
            Assert.Equal(r[5], r[4]);
            Assert.NotEqual(r[6], r[4]);
        }
    }

    [Fact]
    public void Job03_SoundOffIsKeptAcrossStarts()
    {
        using (var p = new Player())
        {
            string out1 = p.Run("menus", Then(Scripts.CreateTeam, "click Button_Sound", "call PlayerPrefs.GetInt IS_MUTED"));
            string out2 = p.Run("menus", "frames 5", "call PlayerPrefs.GetInt IS_MUTED", "click Button_Sound", "call PlayerPrefs.GetInt IS_MUTED");
            Player.NoErrors(out1 + out2);
            // Results of both runs in order: the first start's click mutes (1), the second start
            // still reads 1, and its click turns sound back on (0).
            Assert.Equal(new[] { "1", "1", "0" }, Player.Results(out1 + out2));
        }
    }

    [Fact]
    public void Job10_TeamHubOpensObjectivesAndItsBackButtonReturnsStepByStep()
    {
        using (var p = new Player())
        {
            // A tap while the screen slides lands on the transition's block: the scrimmage does not start.
            string output = p.Run("menus", Then(Scripts.CreateTeam, "click Button_Team", "frames 2", "click Button_Scrimmage", "frames 58", "show", "click Button_Objectives", "frames 30", "show",
                "click Control_Button", "frames 30", "show", "click Control_Button", "frames 60", "show"));
            Player.NoErrors(output);
            // AllShown gives the top bar label from each of the four show steps in turn: the hub,
            // objectives, then one screen back after each Control_Button press.
            Assert.Equal(new[] { "Team Management", "Objectives", "Team Management", "Main Menu" }, Player.AllShown(output, "TopBar/Menu_Label"));
            Assert.Equal(new[] { "Harbor Hawks" }, Player.AllShown(output, "Team_Name"));
            Assert.Equal(new[] { "Objectives" }, Player.AllShown(output, "_Objectives_Obj/Title"));
        }
    }

    [Fact]
    public void Job19_ExternalLinksOpenTheirAddresses()
    {
        using (var p = new Player())
        {
            string output = p.Run("menus", Then(Scripts.CreateTeam, "click Button_Discord", "click Button_Xbox", "click Button_PS4"));
            Player.NoErrors(output);
            // Each link button is expected to write one OpenURL line; the address is the line
            // after its 9-character "OpenURL: " prefix, with any trailing carriage return trimmed.
            Assert.Equal(new[] { "https://community.example/invite/lacrosse", "http://store.example/lacrosse-xbox", "http://store.example/lacrosse-ps4" },
                output.Split('\n').Where(l => l.StartsWith("OpenURL: ")).Select(l => l.Substring(9).TrimEnd('\r')));
        }
    }

    /// <summary>The main menu's debug panel is hidden at Awake and nothing shows it, so its cheats are reached by `call`; W takes a screenshot.</summary>
    [Fact]
    public void Job20_MenuCheatsChangeCoinsAndRatingAndBackQuoteDeletesTheSave()
    {
        using (var p = new Player())
        {
            // A team starts from the creation script with 0 coins, so two increases and one
            // decrease are expected to leave 50, the size of one step.
            string out1 = p.Run("menus", Then(Scripts.CreateTeam, "call MainMenuController.CheatIncreaseCoins", "call MainMenuController.CheatIncreaseCoins",
                "call MainMenuController.CheatDecreaseCoins", "call MainMenuController.CheatIncreaseRating", "call MainMenuController.CheatIncreaseRating",
                "call MainMenuController.CheatDecreaseRating", "call MainMenuController.ClickDebugPrompt", "show", "call mDataManager.GetCoins",
                "key W", "frames 1", "key BackQuote", "frames 2", "call PlayerPrefs.GetInt Team_Vald"));
            Player.NoErrors(out1);
            // GetCoins comes first, then Team_Vald, which reads 0 once BackQuote has deleted the
            // save.
            Assert.Equal(new[] { "50", "0" }, Player.Results(out1));
            Assert.Equal("50", Player.Shown(out1, "Coin_Field"));
            Assert.Equal("25", Player.Shown(out1, "Main_Menu/Rank"));
            Assert.Contains("SCREEN TAKEN", out1);
            // With the save gone, the next start opens team creation again.
            string out2 = p.Run("menus", "frames 10", "show");
            Assert.Equal("Create your team", Player.Shown(out2, "_Team_Info_Obj/Title"));
        }
    }
}
