/*
 * Tests online play and cloud sync by starting the game's player process with command scripts and
 * checking what it prints. Each test first builds a team with Scripts.CreateTeam. Later runs then
 * use the same data folder, so saved state carries over between them. Cloud data lives in files
 * named cloud_* inside a player's data folder. Copying or writing those files into a second
 * Player's folder stands for another device on the same account, and the SyncConfirm script is run
 * on that second device.
 */
using System.IO;
using System.Linq;
using Xunit;

/// <summary>Online play through the Photon stand-in, cloud save and load.</summary>
public class OnlineSyncTests
{
    /// <summary>The online button is blocked while the game is unbought: the lobby is opened just behind that check.</summary>
    static readonly string[] OpenLobby = { "frames 10", "call mMenuTransitions.MainMenuToOnline", "frames 100" };
    /// <summary>
    /// The script clicks Button_Icon, waits two frames, clicks through Button_Sync and its confirm,
    /// then waits 30 frames before any later command runs.
    /// </summary>
    static readonly string[] SyncConfirm = { "click Button_Icon", "frames 2", "click Button_Sync", "click Button_Sync_Confirm", "frames 30" };

    /// <summary>
    /// Joins the script pieces in the given order, so With(OpenLobby, tail) runs OpenLobby's three
    /// commands and then the tail.
    /// </summary>
    static string[] With(params string[][] parts) { return parts.SelectMany(p => p).ToArray(); }

    /// <summary>Puts the cloud copy of one player's data folder into another's, as a second device on the same account.</summary>
    static void CopyCloud(Player from, Player to)
    {
        // Only cloud_* files are copied, so the rest of the target folder stays as a fresh
        // device's. File.Copy without overwrite throws if a file with that name is already there.
        foreach (string f in Directory.GetFiles(from.DataDir, "cloud_*")) File.Copy(f, Path.Combine(to.DataDir, Path.GetFileName(f)));
    }

    /// <summary>
    /// A hosted room waits for a second player (none in one process); leaving the pre-game (pause, quit) returns to the main
    /// menu, and the room its only player left is gone from the lobby.
    /// </summary>
    [Fact]
    public void OnlineMatchIsHostedThenLeftToTheMainMenuAndLeavesNoRoom()
    {
        using (var p = new Player())
        {
            p.Run("menus", Scripts.CreateTeam);
            // The last two commands reopen the lobby after quitting, so the final show lists the
            // rooms that are still open.
            string host = p.Run("menus", With(OpenLobby, new[] { "show", "click Button_Create_Game", "frames 60",
                "call GameController.GetPlayerID", "click Ready_Button", "frames 30", "call MatchStateManager.GetState", "show",
                "click Pause_Button", "click Quit_Button", "frames 60", "show", "call mMenuTransitions.MainMenuToOnline", "frames 100", "show" }));
            Player.NoErrors(host);
            Assert.Contains("Connected to Room", host);
            // Only this side is ready: the match waits in Start for CLIENT_READY, which no second player sets.
            Assert.Equal(new[] { "0", "Start" }, Player.Results(host));
            Assert.Contains("_Multiplayer_Ready_Text: Unready", host);
            Assert.Contains("Disconnecting.", host);
            // Shown reads the last matching line in the whole output.
            Assert.Equal("Harbor Hawks", Player.Shown(host, "Main_Menu/Team_Name"));
            // Null means no show in this run printed _Game_Name at all, so no room was listed
            // either before hosting or after reopening the lobby.
            Assert.Null(Player.Shown(host, "_Game_Name"));
        }
    }

    [Fact]
    public void LobbyShowsTheConnectionThenBackOpensTheMainMenu()
    {
        using (var p = new Player())
        {
            p.Run("menus", Scripts.CreateTeam);
            // The show after 15 frames catches the status pop-up, and the show after
            // Control_Button catches the screen that Back opens.
            string o = p.Run("menus", "frames 10", "call mMenuTransitions.MainMenuToOnline", "frames 15", "show", "frames 80", "click Control_Button", "frames 30", "show");
            Player.NoErrors(o);
            Assert.Contains("_Network_Status_Popup/_Network_Status_Text: Connected!", o);
            // Cutting from the last "Connected!" keeps only the output of the final show, the one
            // after Back.
            string back = o.Substring(o.LastIndexOf("Connected!"));
            Assert.DoesNotContain("_Network_Status_Text", back);
            Assert.Contains("Main_Menu/Team_Name: Harbor Hawks", back);
            Assert.DoesNotContain("Control_Button: Back", back);
        }
    }

    [Fact]
    public void CloudSaveIsLoadedBackOnANewDevice()
    {
        using (var a = new Player())
        using (var b = new Player())
        {
            a.Run("menus", Scripts.CreateTeam);
            Player.NoErrors(a.Run("menus", With(new[] { "frames 10", "call MainMenuController.CheatIncreaseCoins", "call MainMenuController.CheatIncreaseCoins" }, SyncConfirm)));
            CopyCloud(a, b);
            // b never created a team, so any team it shows can only come from the copied cloud
            // files.
            string load = b.Run("menus", With(new[] { "frames 10" }, SyncConfirm, new[] { "show" }));
            Player.NoErrors(load);
            Assert.Equal("Harbor Hawks", Player.Shown(load, "Main_Menu/Team_Name"));
            Assert.Equal("100", Player.Shown(load, "Main_Menu/Coins"));
            // This run has no sync step, so the team and coins must have been saved locally on b.
            string again = b.Run("menus", "frames 10", "show");
            Assert.Equal("Harbor Hawks", Player.Shown(again, "Main_Menu/Team_Name"));
            Assert.Equal("100", Player.Shown(again, "Main_Menu/Coins"));
        }
    }

    [Fact]
    public void LoadedSaveKeepsSubsIconsSetsAndUniformThroughARestart()
    {
        using (var a = new Player())
        using (var b = new Player())
        {
            a.Run("menus", Scripts.CreateTeam);
            // The printed save is split into '?' sections, and the team record is taken as the
            // first 24 '*' fields of the second section.
            string[] parts = Player.Results(a.Run("menus", "frames 10", "call mDataManager.SerializeSaveData"))[0].Split('?');
            string[] team = parts[1].Split('*').Take(24).ToArray();
            // Fields 0 to 11 are replaced with values the created team doesn't have, so the check
            // at the end can only pass if they came from the cloud file.
            team[0] = team[1] = "River Foxes"; team[2] = "FOX_1"; team[3] = "RIV";
            team[4] = "3"; team[5] = "1"; team[6] = "0"; team[7] = "3"; team[8] = "112233"; team[9] = "445566"; team[10] = "778899"; team[11] = "7";
            // The sections are the leading number, the team fields followed by one sub's
            // comma-separated record, a pair of icon names, and four lists of uniform pieces.
            string save = string.Join("?", "5678", string.Join("*", team) + "*1*Sam Sub,Sam Sub,Sam Sub_1.5,44,1,30,31,32,33,34,35,1,2,5,3,1,0,1",
                "HERON_1*FOX_1", "HELM_0,HELM_1,HELM_2,HELM_3*UPPER_0,UPPER_1,UPPER_2*LOWER_0,LOWER_1,LOWER_2*STICK_0,STICK_1,STICK_2,STICK_3");
            File.WriteAllText(Path.Combine(b.DataDir, "cloud__PLAYER_SAVE_DATA.bin"), save);
            b.Run("menus", With(new[] { "frames 10" }, SyncConfirm));
            // Serialising again in a new run must return the written string exactly.
            Assert.Equal(save, Player.Results(b.Run("menus", "frames 10", "call mDataManager.SerializeSaveData"))[0]);
        }
    }

    [Fact]
    public void FailedLoadLeavesTheTeamCreationOpen()
    {
        using (var none = new Player())
        using (var bad = new Player())
        {
            File.WriteAllText(Path.Combine(bad.DataDir, "cloud__PLAYER_SAVE_DATA.bin"), "100?Broken*Team");
            // none has no cloud file at all, and bad has a malformed one; both must stay on team
            // creation.
            foreach (Player p in new[] { none, bad })
            {
                string o = p.Run("menus", With(new[] { "frames 10" }, SyncConfirm, new[] { "show" }));
                Player.NoErrors(o);
                Assert.Equal("Create your team", Player.Shown(o, "_Team_Info_Obj/Title"));
                Assert.Null(Player.Shown(o, "Main_Menu/Team_Name"));
            }
        }
    }
}
