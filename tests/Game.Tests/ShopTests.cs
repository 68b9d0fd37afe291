using System;
using System.IO;
using System.Linq;
using UnityEngine.Purchasing;
using Xunit;

/// <summary>Training, recruiting, uniforms and the shop.</summary>
public class ShopTests
{
    static readonly string[] ToTeam = { "click Button_Team", "frames 30" };
    const string ShopShown = "Canvas/Shop/_Obj/_Header: Purchase Game";
    // A set slider's arrows (sliders in order upper, lower, head, stick); each tap moves one set. The default set is 2 of 0..3.
    const string UpperDown = "_Left_Control#0", LowerUp = "_Right_Control#1", HeadUp = "_Right_Control#2", HeadDown = "_Left_Control#2";

    static string Play(Player p, params string[] commands) { return p.Run("menus", Scripts.CreateTeam.Concat(commands).ToArray()); }

    /// <summary>A value the program saved (PlayerPrefs.txt: type, key, value a line).</summary>
    static string Saved(Player p, string key)
    {
        return File.ReadAllLines(Path.Combine(p.DataDir, "PlayerPrefs.txt")).Select(l => l.Split('\t')).First(f => f[1] == key)[2];
    }

    /// <summary>Unpaid, the shop offers the full game only; the season and online buttons are blocked and change nothing.</summary>
    [Fact]
    public void Shop_UnpaidPurchaseShowsItsErrorAndASecondTapIsIgnored()
    {
        using (var p = new Player())
        {
            string o = Play(p, "click _Season_Button", "click _Online_Button", "frames 30", "click Shop_Button", "show", "click Button_Buy_Game",
                "click Button_Buy_Game", "show", "click Button_Processing", "frames 80", "click Shop_Button", "click Button_Buy_Game",
                "click _RestoreButton", "call mDataManager.IsGameBought", "call mDataManager.GetCoins");
            Player.NoErrors(o);
            Assert.Contains(ShopShown, o);
            Assert.Equal("Error Code 004", Player.Shown(o, "_Processing_Text"));
            Assert.Equal(2, o.Split('\n').Count(l => l.StartsWith("Purchasing product")));
            Assert.Contains("RestorePurchases FAIL. Not supported on this platform", o);
            Assert.Equal(new[] { "False", "0" }, Player.Results(o));
            Assert.DoesNotContain("Menu_Label: League", o);
            Assert.DoesNotContain("Connecting to photon", o);
        }
    }

    /// <summary>Unpaid, a training, a pack or a locked set opens the shop; training itself refuses when called just behind that.</summary>
    [Fact]
    public void UnpaidGame_TrainingRecruitingAndBuyingASetOpenTheShop()
    {
        using (var p = new Player())
        {
            string o = Play(p, ToTeam.Concat(new[] { "click Button_Roster", "frames 30",
                "click _STR_TRN_BTN", "show", "click Button_Shop_Close", "call mPlayerManagementUI.ConfirmTrainingPopUp", "call mTrainingManager.isTraining",
                "click Control_Button", "frames 30", "click Button_Recruit", "frames 30",
                "click _Bronze_Button", "show", "click Button_Shop_Close", "click Control_Button", "frames 30",
                "click Button_Uniform", "frames 30", "click " + HeadUp, "click Button_Head_Buy", "show", "call mDataManager.GetCoins" }).ToArray());
            Player.NoErrors(o);
            Assert.Equal(3, o.Split('\n').Count(l => l.StartsWith(ShopShown)));
            Assert.Equal("LOCKED", Player.Shown(o, "_STR_TRN_BTN/_Cost_Text"));
            Assert.Equal("PUCHASE FULL GAME", Player.Shown(o, "_Roster_Count"));
            Assert.Equal(new[] { "False", "0" }, Player.Results(o));
        }
    }

    [Fact]
    public void Uniform_SlidersAndColourAreSavedOnlyWithEverySetUnlocked()
    {
        using (var p = new Player())
        {
            string o = Play(p, ToTeam.Concat(new[] { "click Button_Uniform", "frames 30",
                "click " + UpperDown, "click Button_Primary", "click _Color_Prefab(Clone)#2", "click " + HeadUp, "click Control_Button", "frames 30", "show",
                "click Button_Stay" }).Concat(Enumerable.Repeat("click " + HeadDown, 3)).Concat(new[] { "click Control_Button", "frames 30", "show" }).ToArray());
            Player.NoErrors(o);
            Assert.Contains("Menu_Label: Customize Uniform", o);
            Assert.Equal("Team Management", Player.Shown(o, "TopBar/Menu_Label"));
            Assert.Equal(new[] { "1", "0", "B91C1C" }, new[] { Saved(p, "Team_UPPER_ID"), Saved(p, "Team_HELM_ID"), Saved(p, "Team_HEX_PRIMARY") });
        }
    }

    /// <summary>The sets saved are head 0 and upper 1; with the lock on, a locked set chosen and left without saving, they stay.</summary>
    [Fact]
    public void Uniform_LockSyncsAllPartsAndLeavingWithoutSavingKeepsTheSavedSets()
    {
        using (var p = new Player())
        {
            string o = Play(p, ToTeam.Concat(new[] { "click Button_Uniform", "frames 30", "click " + HeadDown, "click " + HeadDown, "click " + UpperDown,
                "click Control_Button", "frames 30", "click Button_Uniform", "frames 30", "click Button_Random", "click Button_Lock" })
                .Concat(Enumerable.Repeat("click " + LowerUp, 3)).Concat(new[] { "show", "click Control_Button", "click Button_Leave", "frames 30", "show" }).ToArray());
            Player.NoErrors(o);
            string shown = string.Join(",", new[] { "_Upper_Slider", "_Lower_Slider", "_Head_Slider", "_Stick_Slider" }.Select(s => o.Split('\n').Last(l => l.Contains(s + "/_Selected_Text")).Split(' ')[1]));
            Assert.Equal("Bold,Bold,Bold,Bold", shown);
            Assert.Equal("Team Management", Player.Shown(o, "TopBar/Menu_Label"));
            Assert.Equal(new[] { "0", "1", "2" }, new[] { Saved(p, "Team_HELM_ID"), Saved(p, "Team_UPPER_ID"), Saved(p, "Team_LOWER_ID") });
        }
    }

    /// <summary>A pack opened (just behind the purchase check) and left unchosen is shown again after a restart and costs the same.</summary>
    [Fact]
    public void Recruit_PackLeftOpenIsChargedAfterARestart()
    {
        using (var p = new Player())
        {
            Play(p, ToTeam.Concat(new[] { "click Button_Recruit", "frames 30", "call mUIRecruitmentManager.OpenPack", "frames 200" }).ToArray());
            string o = p.Run("menus", new[] { "frames 10" }.Concat(ToTeam).Concat(new[] { "click Button_Recruit", "frames 200",
                "click _Card_Object_1", "call mDataManager.GetCoins" }).ToArray());
            Player.NoErrors(o);
            Assert.Equal(new[] { "-1000" }, Player.Results(o));
        }
    }

    /// <summary>
    /// In-process (the only test of this file that loads scenes in the test process): the store is made to pay for the
    /// full game and a coin pack through the shop, then a player is trained, one recruited and a helmet set bought.
    /// </summary>
    [Fact]
    public void BoughtGame_TrainsRecruitsAndBuysASet()
    {
        string dir = Path.Combine(Path.GetTempPath(), "game-j15-" + Guid.NewGuid().ToString("N"));
        string oldDir = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
        TextWriter oldOut = Console.Out;
        StringWriter output = new StringWriter();
        Environment.SetEnvironmentVariable("GAME_DATA_DIR", dir);
        Console.SetOut(output);
        try
        {
            Program.Start(0);
            Run(Scripts.CreateTeam);
            StoreStandIn.PayForTests = true;
            Run("click Shop_Button", "click Button_Buy_Game", "click Button_Processing", "frames 90",
                "click Shop_Button", "click Button_Coin_1", "click Button_Processing");
            StoreStandIn.PayForTests = false;
            Assert.Equal(new[] { "True", "3000" }, Player.Results(Run("call mDataManager.IsGameBought", "call mDataManager.GetCoins")));
            // Bought, the restore button is no longer interactable: a tap on it does nothing.
            Assert.DoesNotContain("RestorePurchases", Run("click Shop_Button", "click _RestoreButton", "click Button_Shop_Close"));

            // Training: Strength of the selected player (Middie 1) costs 50; closing the offer takes nothing; cancelling refunds it;
            // rushing costs 10 and adds 1, and the training's timer goes with it.
            string before = Run(ToTeam.Concat(new[] { "click Button_Roster", "frames 30", "show" }).ToArray());
            int str = int.Parse(Player.Shown(before, "_Side_Panel_Selected/_TEXT_STR").Substring(5));
            string train = Run("click _STR_TRN_BTN", "click Button_Training_Close", "call mDataManager.GetCoins", "click _STR_TRN_BTN", "show", "click Button_Train", "call mDataManager.GetCoins",
                "click Button_Cancel_Training", "call mDataManager.GetCoins", "click _STR_TRN_BTN", "click Button_Train",
                "call mTrainingManager.isTraining", "click Button_Rush", "call mTrainingManager.isTraining", "call mDataManager.GetCoins", "show");
            Assert.StartsWith("Upgrading ", Player.Shown(train, "_Training_Text"));
            Assert.Equal(new[] { "3000", "2950", "3000", "True", "False", "2940" }, Player.Results(train));
            Assert.Null(Player.Shown(train, "text_Training_Timer"));
            Assert.Equal("STR: " + (str + 1), Player.Shown(train, "_Side_Panel_Selected/_TEXT_STR"));

            // Recruiting: the pack button opens three cards; choosing one adds a sub for 1000 coins.
            string recruit = Run("click Control_Button", "frames 30", "click Button_Recruit", "frames 30",
                "click _Bronze_Button", "frames 30", "click _Card_Object_2", "call mDataManager.GetCoins", "show");
            Assert.Equal(new[] { "1940" }, Player.Results(recruit));
            Assert.Equal("CURRENT ROSTER: 1/" + mConstants._MAX_SUBS_ON_ROSTER, Player.Shown(recruit, "_Roster_Count"));

            // A locked helmet set is bought (200) and kept when leaving; the pop-up names the helmet set.
            string uniform = Run("click Control_Button", "frames 30", "click Button_Uniform", "frames 30",
                "click " + HeadUp, "click Button_Head_Buy", "show", "click Button_Buy",
                "call mDataManager.GetCoins", "click Control_Button", "frames 30", "show", "click Button_Uniform", "frames 30", "show");
            Assert.Equal("Helmet Bold Helmet", Player.Shown(uniform, "_Discription_Field"));
            Assert.Equal(new[] { "1740" }, Player.Results(uniform));
            Assert.Contains("Menu_Label: Team Management", uniform);
            Assert.Equal("Bold Helmet", Player.Shown(uniform, "_Head_Slider/_Selected_Text"));
            Player.NoErrors(output.ToString());
        }
        finally
        {
            StoreStandIn.PayForTests = false;
            // The scene's objects (GameController is kept across loads) go, so a later in-process start builds its own.
            foreach (UnityEngine.GameObject g in UnityEngine.Object.FindObjectsOfType<UnityEngine.GameObject>()) UnityEngine.Object.DestroyImmediate(g.transform.root.gameObject);
            Console.SetOut(oldOut);
            Environment.SetEnvironmentVariable("GAME_DATA_DIR", oldDir);
            try { Directory.Delete(dir, true); } catch (IOException) { }
        }

        string Run(params string[] commands)
        {
            int start = output.GetStringBuilder().Length;
            foreach (string c in commands) Program.Command(c);
            return output.ToString().Substring(start);
        }
    }
}
