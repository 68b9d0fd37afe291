// Scene content (stands in for Unity's menus scene, index 0): one object for each menu controller,
// their panels, texts and buttons, the showcase players, the camera and the GameController.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the whole menus scene in code. Each controller is created, its hand-built fields are set,
/// and Fill is then called to make whatever is still null. Buttons are bound to controller methods
/// with persistent listeners.
/// </summary>
public static class MenusScene
{
    /// <summary>
    /// Prefabs come first because controllers below take them into fields. A GameController that is
    /// already alive is reused rather than rebuilt.
    /// </summary>
    public static void Build()
    {
        MenuPrefabs.BuildAll();
        GameControllerObject.Build();

        // The MainCamera tag lets Camera.main find this camera.
        GameObject cam = new GameObject("Main Camera");
        cam.tag = "MainCamera";
        cam.AddComponent<Camera>();
        cam.AddComponent<AudioListener>();
        // Showcase players (the creation screen's player and the main menu pair), awake before the menus:
        // mUILeagueManager.Awake hides the second one until the match preview.
        GameObject p1 = Player("Showcase_Player_1"), p2 = Player("Showcase_Player_2");
        // A null parent leaves the canvas at the scene root.
        Transform canvas = Panel(null, "Canvas", true);
        canvas.gameObject.AddComponent<Canvas>();

        // The component is added only if a type named TransformControl exists in the game assembly
        // and no object of that type is alive.
        AddByName("TransformControl", "TransformControl");

        // Created first: its Awake must not wait for the draft panel to open.
        mCreateTeamDraftUI draft = Controller<mCreateTeamDraftUI>(canvas, "CreateTeamDraftUI", null, false);
        // These are the stat colours for the draft cards, from top to last.
        draft._Top_Stat_Color = mConstants.hexToColor("22C55E"); draft._Second_Stat_Color = mConstants.hexToColor("EAB308");
        draft._Third_Stat_Color = mConstants.hexToColor("EF4444"); draft._Last_Color = Color.white;

        // Main menu: top bar, team plate, sync menu.
        GameObject mmGo = new GameObject("MainMenu");
        // The main menu is built by hand rather than through Controller, so nothing is filled
        // until Fill(mm, menu, 0) further down.
        mmGo.transform.SetParent(canvas, false);
        MainMenuController mm = mmGo.AddComponent<MainMenuController>();
        mm._Top_Bar_Obj = Panel(mmGo.transform, "TopBar", true).gameObject;
        mm._Menu_Label = Label(mm._Top_Bar_Obj.transform, "Menu_Label", "");
        mm._Coin_Field = Label(mm._Top_Bar_Obj.transform, "Coin_Field", "");
        // This Text object gets a Button but no Image and no listener here.
        mm._Control_Button = Label(mm._Top_Bar_Obj.transform, "Control_Button", "Back").gameObject.AddComponent<Button>();
        // mUIShop.instance is read at click time, so the shop can be created later in this method.
        mm._Shop_Button = Button(mm._Top_Bar_Obj.transform, "Shop_Button", "Shop", () => mUIShop.instance.Open()).gameObject;
        mm._Main_Menu_Obj = Panel(mmGo.transform, "Main_Menu", true).gameObject;
        Transform menu = mm._Main_Menu_Obj.transform;
        mm._Team_Name = Label(menu, "Team_Name", "");
        mm._Coins = Label(menu, "Coins", "");
        mm._Rank = Label(menu, "Rank", "");
        // Button() puts an Image on the button object, and _Sound_Image takes that Image.
        mm._Sound_Image = Button(menu, "Button_Sound", "Sound", mm.ClickSound).GetComponent<Image>();
        Button(menu, "Button_Team", "Team", () => mMenuTransitions.instance.MainMenuToTeam());
        Button(menu, "Button_Discord", "Discord", mm.ClickDiscord);
        Button(menu, "Button_Xbox", "Xbox", mm.ClickXbox);
        Button(menu, "Button_PS4", "PS4", mm.ClickPS4);
        // The season and online buttons, each with the block that RefreshBlock lays over it while the full game is not bought.
        mm._Season_Button = Button(menu, "_Season_Button", "Season", () => mMenuTransitions.instance.MainMenuToLeagueContinue());
        // Each cover is made right after its button, under the same parent.
        mm._Season_Block = Cover(menu, "_Season_Block", mm._Season_Button);
        mm._Online_Button = Button(menu, "_Online_Button", "Online", () => mMenuTransitions.instance.MainMenuToOnline());
        mm._Online_Block = Cover(menu, "_Online_Block", mm._Online_Button);
        Button(menu, "Button_Scrimmage", "Scrimmage", () => mMenuTransitions.instance.MainMenuToScrub());
        Button(menu, "Button_Practice", "Shooting Practice", mm.ClickPractice);
        Button(menu, "Button_Practice_Defense", "Defense Practice", mm.ClickPracticeDefense);
        // GameController.instance is read at click time, not while building.
        Button(menu, "Button_Passing", "Passing Practice", () => GameController.instance.StartPassingMini());
        // Both players go to the main menu, and p1 is shared again with the creation, season and
        // uniform screens.
        mm._Player_1 = p1; mm._Player_2 = p2;
        // The debug panel is active as built.
        mm._DEBUG_OBJECT = Panel(mmGo.transform, "Debug", true).gameObject;
        Transform debug = mm._DEBUG_OBJECT.transform;
        mm._Test_Info = Label(debug, "Test_Info", "");
        mm.DEBUG_TEXT_1 = Label(debug, "DEBUG_TEXT_1", "");
        mm.DEBUG_TEXT_2 = Label(debug, "DEBUG_TEXT_2", "");
        mm.DEBUG_TEXT_3 = Label(debug, "DEBUG_TEXT_3", "");
        Button(debug, "Button_Coins_Up", "+50 Coins", mm.CheatIncreaseCoins);
        Button(debug, "Button_Coins_Down", "-50 Coins", mm.CheatDecreaseCoins);
        Button(debug, "Button_Rating_Up", "+25 Rating", mm.CheatIncreaseRating);
        Button(debug, "Button_Rating_Down", "-25 Rating", mm.CheatDecreaseRating);
        Button(debug, "Button_Start_Tournament", "Start Tournament", mm.ClickCheatStartTournement);
        Button(debug, "Button_Game_Up", "Next Game", mm.CheatIncreaseTournementIndex);
        Button(debug, "Button_Debug_Close", "Close", mm.ClickDebugPrompt);
        // Sync: the icon (main menu and creation screen) opens the save or load menu, whose button asks for confirmation.
        mUISyncManager sync = mm._Sync_Info = Controller<mUISyncManager>(canvas, "SyncManager", "_PlayerSyncMenuObject", false);
        // The sync icon sits on the main menu object, not under the sync controller, but its
        // Button is stored on sync.
        sync.Button_Icon = Button(mmGo.transform, "Button_Icon", "Sync", mm.ClickPlayerSyncMenu);
        // The button's label starts empty; _Button_Text is the Text on the same object as the
        // Button.
        sync._Button_Text = Button(sync._PlayerSyncMenuObject.transform, "Button_Sync", "", sync.ClickSyncSaveLoadButton).GetComponent<Text>();
        Button(sync._PlayerSyncMenuObject.transform, "Button_Sync_Close", "Close", sync.ClickCanclePlayerSyncMenu);
        // The confirmation panel hangs from the sync root, outside _PlayerSyncMenuObject, so it
        // can show without the menu.
        sync._PlayerSynchConfirm = Panel(sync.transform, "_PlayerSynchConfirm", true).gameObject;
        sync._PlayerSyncConfirmHeader = Label(sync._PlayerSynchConfirm.transform, "_PlayerSyncConfirmHeader", "");
        Button(sync._PlayerSynchConfirm.transform, "Button_Sync_Confirm", "Confirm", sync.ClickConfirmSync);
        Button(sync._PlayerSynchConfirm.transform, "Button_Sync_Cancel", "Cancel", sync.ClickCancleSync);
        // Both Fill calls run after the explicit assignments. Fill skips non-null fields, so it
        // only adds what is still missing and keeps the hand-built objects.
        Fill(sync, sync._PlayerSyncMenuObject.transform, 0);
        Fill(mm, menu, 0);

        // fill is true here, so _Draft_Obj and the other GameObject fields exist right after this
        // call, as children of the controller object.
        FreshLaunchController fl = Controller<FreshLaunchController>(canvas, "FreshLaunch", "_Team_Info_Obj");
        Transform info = fl._Team_Info_Obj.transform;
        Label(info, "Title", "Create your team");
        Label(info, "Label_Name", "Team name");
        Label(info, "Label_Abbreviation", "Abbreviation");
        Label(info, "Label_Colors", "Base / Primary / Secondary colour");
        // The creation screen uses the same colour button prefab as the uniform screen.
        fl._Color_Prefab = MenuPrefabs.ColorButton;
        // If no "Player" prefab loads, p1 is a bare object and GetComponent returns null here.
        // Fill also never makes mPlayerControl fields.
        fl._Player_Object_1 = p1.GetComponent<mPlayerControl>();
        Button(info, "Button_Base_Color", "Base", fl.ClickBaseColor);
        Button(info, "Button_Primary_Color", "Primary", fl.ClickPrimaryColor);
        Button(info, "Button_Secondary_Color", "Secondary", fl.ClickSecondaryColor);
        Button(info, "Button_Next", "Next", () => mMenuTransitions.instance.FreshInfoToRoster());
        Label(fl._Draft_Obj.transform, "Title", "Draft your players");
        Button(fl._Draft_Obj.transform, "Button_Done", "Done", () => mMenuTransitions.instance.FreshRosterToMainMenu());
        // The draft controller is filled only now, into the draft panel, so its cards and slots
        // exist before the taps below are bound.
        Fill(draft, fl._Draft_Obj.transform, 0);
        // Draft taps: the cards, the slots (ids in OpenDataAtIndex's order), and a roster label and entry per slot.
        foreach (mCardUI card in new[] { draft._Card_1, draft._Card_2, draft._Card_3 }) card.gameObject.AddComponent<Button>().onClick.AddPersistentListener(card.CLICK_CARD);
        // The slot ids follow this order, starting with the three midfield slots and ending with
        // the goalie.
        mUIDraftPositionPreview[] slots = { draft.SLOT_MID_1, draft.SLOT_MID_2, draft.SLOT_MID_3, draft.SLOT_ATK_1, draft.SLOT_ATK_2,
            draft.SLOT_ATK_3, draft.SLOT_DEF_1, draft.SLOT_DEF_2, draft.SLOT_DEF_3, draft.SLOT_GOAL };
        // Slots and labels are numbered from 0 and entries from 1. For example, at i = 0
        // SLOT_MID_1 gets _ID 0, Label_1 gets placement_ID 0 and Entry_1 gets _SLOT_ID 1.
        for (int i = 0; i < slots.Length; i++)
        {
            slots[i]._ID = i;
            slots[i].gameObject.AddComponent<Button>().onClick.AddPersistentListener(slots[i].OnClickPreview);
            mPlayerLabelUI label = Panel(fl._Draft_Obj.transform, "Label_" + (i + 1), true).gameObject.AddComponent<mPlayerLabelUI>();
            label.placement_ID = i;
            label.gameObject.AddComponent<Button>().onClick.AddPersistentListener(label.CLICK_LABEL);
            mTeamDraftUIEntry entry = Panel(fl._Draft_Obj.transform, "Entry_" + (i + 1), true).gameObject.AddComponent<mTeamDraftUIEntry>();
            entry._SLOT_ID = i + 1;
            entry.gameObject.AddComponent<Button>().onClick.AddPersistentListener(entry.OnClick);
        }

        // With no panel, the transitions controller is filled under its own object, which is where
        // img_Click_Block comes from before the next line uses it.
        mMenuTransitions mt = Controller<mMenuTransitions>(canvas, "MenuTransitions", null);
        // The TapCover's covered field is left null.
        EngineLoop.AsSerialized(mt.img_Click_Block.gameObject.AddComponent<TapCover>());   // over the whole screen while a transition runs

        // league is filled only after its prefabs are set, so Fill keeps them.
        mUILeagueManager league = Controller<mUILeagueManager>(canvas, "LeagueManager", "_Current_Season_Obj", false);
        league.List_Element_Prefab = MenuPrefabs.ListElement;
        league._Team_Ranking_Prefab = MenuPrefabs.TeamRanking;
        league.continue_Player_Prefab = MenuPrefabs.PlayerRow;
        league._Player_Object_1 = p1.GetComponent<mPlayerControl>();
        league._Player_Object_2 = p2.GetComponent<mPlayerControl>();
        Fill(league, league._Current_Season_Obj.transform, 0);
        // The scroll objects are plain GameObjects made by Fill, so ScrollRect is added to them
        // here.
        league._Team_Ranking_Scroll.AddComponent<ScrollRect>();
        foreach (GameObject g in new[] { league._Unselected_Rect_Scroll, league._Selected_Rect_Scroll, league.confirm_Player_Rect_1, league.confirm_Player_Rect_2 }) g.AddComponent<ScrollRect>();
        // The twelve season slots and the continue rows carry their game number; a season slot tap moves the cursor.
        mTeamsButton[] slots12 = { league.season_Team_1, league.season_Team_2, league.season_Team_3, league.season_Team_4, league.season_Team_5, league.season_Team_6,
            league.season_Team_7, league.season_Team_8, league.season_Team_9, league.season_Team_10, league.season_Team_11, league.season_Team_12 };
        // The continue rows share their numbering with the season slots.
        mTeamsButton[] rows12 = { league.continue_Team_1, league.continue_Team_2, league.continue_Team_3, league.continue_Team_4, league.continue_Team_5, league.continue_Team_6,
            league.continue_Team_7, league.continue_Team_8, league.continue_Team_9, league.continue_Team_10, league.continue_Team_11, league.continue_Team_12 };
        // Both arrays hold twelve entries, and game numbers run from 1 to 12.
        for (int i = 0; i < 12; i++)
        {
            slots12[i]._ID = rows12[i]._ID = i + 1; slots12[i]._Is_Active = true;
            foreach (mTeamsButton b in new[] { slots12[i], rows12[i] }) { UnityEngine.Object.DestroyImmediate(b._Ref_Button.gameObject); b._Ref_Button = null; }  // no team picked yet
            // Only the season slots get a tap listener; the continue rows do not.
            slots12[i].gameObject.AddComponent<Button>().onClick.AddPersistentListener(slots12[i].OnClickButton);
        }
        // Each screen's parts sit in its own panel (picker, continue, confirm, bracket and their pop-ups).
        (string, GameObject)[] panels = { ("season_Team_", league._Create_Season_Obj), ("new_", league._Create_Season_Obj), ("_Selected_", league._Create_Season_Obj),
            ("_Unselected_", league._Create_Season_Obj), ("_Active_Button", league._Create_Season_Obj), ("_Count_Text", league._Create_Season_Obj),
            ("_New_Season", league._Create_Season_Obj), ("confirm_", league._Confirm_Game_Obj), ("_Team_Ranking_", league._Team_Ranking_Obj),
            ("_Team_Ranking_Obj", league._Current_Season_Obj), ("_Abandon_PopUp", league._Current_Season_Obj), ("_Tournement_PopUp", league._Tournement_Object),
            ("tournement_Control", league._Tournement_Object), ("tournement_", league._Tournement_PopUp), ("Bracket_", league._Tournement_Object), ("_Winner_Text", league._Tournement_Object) };
        // The child lists are copied with ToArray first, because reparenting while enumerating
        // would change them. The first matching prefix wins, and a panel is never moved into
        // itself. For example, "_Team_Ranking_Obj" matches "_Team_Ranking_" but is that entry's
        // panel, so it falls through to the "_Team_Ranking_Obj" entry and moves under
        // _Current_Season_Obj.
        foreach (Transform t in league.transform.Cast<Transform>().Concat(league._Current_Season_Obj.transform.Cast<Transform>()).ToArray())
            foreach ((string prefix, GameObject panel) in panels)
                if (t.name.StartsWith(prefix) && t.gameObject != panel) { t.SetParent(panel.transform, false); break; }
        // These three panels start hidden; everything else keeps the active state Fill gave it.
        league._Team_Ranking_Obj.SetActive(false); league._Abandon_PopUp.SetActive(false); league._Tournement_PopUp.SetActive(false);
        // tournement_Control is a Button made by Fill, so it gets its listener directly instead of
        // through Button().
        league.tournement_Control.onClick.AddPersistentListener(league.OnClickTournementNextGame);
        Label(league._Abandon_PopUp.transform, "Abandon_Text", "Abandon this season?");
        Button(league._Create_Season_Obj.transform, "Button_Start_Season", "Start Season", league.OnClickStartNewSeason);
        Button(league._Pop_Up.transform, "Button_Close_PopUp", "OK", league.ClosePopUp);
        Button(league._Current_Season_Obj.transform, "Button_Rankings", "Standings", league.OnClickTeamRankings);
        Button(league._Team_Ranking_Obj.transform, "Button_Rankings_Close", "Close", league.CloseTeamRankings);
        Button(league._Current_Season_Obj.transform, "Button_Abandon", "Abandon", league.ClickAbandon);
        Button(league._Current_Season_Obj.transform, "Button_Next_Game", "Next Game", mt.LeagueContinueToConfirm);
        Button(league._Abandon_PopUp.transform, "Button_Abandon_Confirm", "Yes", league.ConfirmAbandon);
        Button(league._Abandon_PopUp.transform, "Button_Abandon_Cancel", "No", league.CancleAbandon);
        Button(league._Confirm_Game_Obj.transform, "Button_Begin", "Begin", league.OnClickBegin);
        Button(league._Confirm_Game_Obj.transform, "Button_Invert_Player", "Invert Colours", league.ClickColorInvertPlayer);
        Button(league._Confirm_Game_Obj.transform, "Button_Invert_Away", "Invert Colours", league.ClickColorInvertAway);
        Button(league._Tournement_PopUp.transform, "Button_Tournament_Close", "OK", league.CloseTournementPopUp);
        // The confirm screen's two rosters: ten player rows each.
        for (int i = 0; i < 20; i++)
        {
            // Rows 0 to 9 go into the player roster and rows 10 to 19 into the enemy roster. Each
            // roster's rows are named Row_1 to Row_10.
            mPlayerLabelUI row = Panel((i < 10 ? league.confirm_Player_Roster_1 : league.confirm_Player_Roster_2).transform, "Row_" + (i % 10 + 1), true).gameObject.AddComponent<mPlayerLabelUI>();
            // Depth 1 still lets the row's project components be made, but their own project
            // fields are left null.
            Fill(row, row.transform, 1);
            (i < 10 ? league.confirm_Players_Player : league.confirm_Enemys_Player).Add(row);
        }

        // The hub is filled at once, so _Objectives_Obj exists for the title label below.
        mUITeamMain hub = Controller<mUITeamMain>(canvas, "TeamMain", "_Main_Obj");
        Button(hub._Main_Obj.transform, "Button_Objectives", "Objectives", hub.OpenObjectives);
        Button(hub._Main_Obj.transform, "Button_Roster", "Roster", mt.TeamToPlayerManagement);
        Button(hub._Main_Obj.transform, "Button_Uniform", "Uniform", mt.TeamToUniformManagement);
        Button(hub._Main_Obj.transform, "Button_Logo", "Logo", mt.TeamToLogoManagement);
        Button(hub._Main_Obj.transform, "Button_Recruit", "Recruit", mt.TeamToRecruitManagement);
        Button(hub._Main_Obj.transform, "Button_Stats", "Statistics", mt.TeamToStats);
        Button(hub._Main_Obj.transform, "Button_Teams", "Rename Teams", mt.TeamToEnemyEdit);
        Label(hub._Objectives_Obj.transform, "Title", "Objectives");
        // The roster screen is filled only after the training and sell objects below are set, so
        // Fill keeps them.
        mPlayerManagementUI pm = Controller<mPlayerManagementUI>(canvas, "PlayerManagement", "_UI_Obj", false);
        pm.Swap_Prefab = MenuPrefabs.Swap;
        // The training under way, on the roster screen, with its timer, player and rush cost; the training and sell
        // pop-ups hold their own texts.
        pm._Training_Obj = Panel(pm._UI_Obj.transform, "_Training_Obj", true).gameObject;
        // Each training text is created under the training panel.
        pm.text_Training_Timer = Label(pm._Training_Obj.transform, "text_Training_Timer", "");
        pm.image_Training_Timer = Panel(pm._Training_Obj.transform, "image_Training_Timer", true).gameObject.AddComponent<Image>();
        pm._Player_Name = Label(pm._Training_Obj.transform, "_Player_Name", "");
        pm._Rush_Cost = Label(pm._Training_Obj.transform, "_Rush_Cost", "");
        // The two pop-ups hang from the controller root, outside _UI_Obj.
        pm._Training_PopUp = Panel(pm.transform, "_Training_PopUp", true).gameObject;
        pm._Training_Text = Label(pm._Training_PopUp.transform, "_Training_Text", "");
        pm._Sell_Player_Popup = Panel(pm.transform, "_Sell_Player_Popup", true).gameObject;
        pm._Sell_Player_Description = Label(pm._Sell_Player_Popup.transform, "_Sell_Player_Description", "");
        pm._Sell_Player_Value = Label(pm._Sell_Player_Popup.transform, "_Sell_Player_Value", "");
        Fill(pm, pm._UI_Obj.transform, 0);
        // Fifteen line images are added as inactive panels.
        for (int i = 0; i < 15; i++) pm._Line_Objects.Add(Panel(pm._UI_Obj.transform, "Line_" + i, false).gameObject.AddComponent<Image>());
        // Drag and drop: each starter can be dragged and is a swap slot; a sub dropped on Sell_Slot is offered for sale.
        foreach (mUIPlayerManagementBulb b in new[] { pm._Attacker_1, pm._Attacker_2, pm._Attacker_3, pm._Middie_1, pm._Middie_2, pm._Middie_3, pm._Defender_1, pm._Defender_2, pm._Defender_3, pm._Goalie })
        {
            // The CanvasGroup, DragHandler marked as a field member, and a DragSlot with function
            // 0 make each starter both draggable and a drop target.
            b.gameObject.AddComponent<CanvasGroup>();
            b.gameObject.AddComponent<DragHandler>().isFieldMember = true;
            b.gameObject.AddComponent<DragSlot>()._Function_ID = 0;
            b.gameObject.AddComponent<Button>().onClick.AddPersistentListener(b.OnClick);
        }
        // Function 1 marks the sell slot, as distinct from the starters' 0.
        Panel(pm._UI_Obj.transform, "Sell_Slot", true).gameObject.AddComponent<DragSlot>()._Function_ID = 1;
        // Unity UI gets pointer and drag events only while an EventSystem exists.
        new GameObject("EventSystem").AddComponent<UnityEngine.EventSystems.EventSystem>();
        mTrainingButton[] trn = { pm._SPD_TRN_BTN, pm._STR_TRN_BTN, pm._RCT_TRN_BTN, pm._SHO_TRN_BTN, pm._PAS_TRN_BTN, pm._HND_TRN_BTN };
        // The ids run from 1 to 6 in the order SPD, STR, RCT, SHO, PAS, HND.
        for (int i = 0; i < trn.Length; i++) { trn[i]._ID = i + 1; trn[i].gameObject.AddComponent<Button>().onClick.AddPersistentListener(trn[i].ClickButton); }
        // The rename pop-up instance is read at click time; it is created near the end of Build.
        Button(pm._UI_Obj.transform, "Button_Rename", "Rename", () => mPlayerNameChangePopUp.instance.OpenUIFromTraining());
        Button(pm._Training_PopUp.transform, "Button_Train", "Train", pm.ConfirmTrainingPopUp);
        Button(pm._Training_PopUp.transform, "Button_Training_Close", "Close", pm.CloseTrainingPopUp);
        Button(pm._Training_Obj.transform, "Button_Rush", "Rush", pm.ClickRush);
        Button(pm._Training_Obj.transform, "Button_Cancel_Training", "Cancel", pm.ClickCancle);
        Button(pm._Sell_Player_Popup.transform, "Button_Sell", "Sell", pm.ClickSellPlayerAccept);
        Button(pm._Sell_Player_Popup.transform, "Button_Sell_Close", "Keep", pm.ClickSellPlayerClose);
        // Recruitment: the pack's three cards sit in its pop-up (shown while _Obj is hidden).
        mUIRecruitmentManager rm = Controller<mUIRecruitmentManager>(canvas, "RecruitmentManager", "_Obj", false);
        // The pop-up is a sibling of _Obj rather than its child, so hiding _Obj does not hide the
        // cards.
        rm._PopUp = Panel(rm.transform, "_PopUp", true).gameObject;
        // Each card's effect component is returned through out straight into the matching
        // _Card_Anim field.
        rm._Card_Object_1 = Card(rm._PopUp.transform, "_Card_Object_1", out rm._Card_Anim_1);
        rm._Card_Object_2 = Card(rm._PopUp.transform, "_Card_Object_2", out rm._Card_Anim_2);
        rm._Card_Object_3 = Card(rm._PopUp.transform, "_Card_Object_3", out rm._Card_Anim_3);
        Fill(rm, rm._Obj.transform, 0);
        // _Bronze_Button comes from the Fill just above; its tap calls ClickBackground.
        rm._Bronze_Button.onClick.AddPersistentListener(rm.ClickBackground);
        mUIUniformManager um = Controller<mUIUniformManager>(canvas, "UniformManager", "_Obj", false);
        um._Color_Prefab = MenuPrefabs.ColorButton;
        um._Player_Object_1 = p1.GetComponent<mPlayerControl>();
        // Each part's lock, with its cost and buy button, on the uniform screen.
        um._Unlock_1 = Panel(um._Obj.transform, "_Unlock_1", true).gameObject; um._Unlock_2 = Panel(um._Obj.transform, "_Unlock_2", true).gameObject;
        // The four unlock panels are set before Fill, so Fill keeps them.
        um._Unlock_3 = Panel(um._Obj.transform, "_Unlock_3", true).gameObject; um._Unlock_4 = Panel(um._Obj.transform, "_Unlock_4", true).gameObject;
        Fill(um, um._Obj.transform, 0);
        // Set sliders: whole indexes 0..3 (four sets a list, GameControllerObject); a move calls UpdateSlider.
        foreach (mCustomizeSlider s in new[] { um._Upper_Slider, um._Lower_Slider, um._Head_Slider, um._Stick_Slider })
        {
            // Slider's minValue stays at 0, so the index runs from 0 to 3. The Slider clamps its
            // value, so the arrows cannot step past either end.
            s._Slider.wholeNumbers = true; s._Slider.maxValue = 3;
            // The listener ignores the value passed in and calls UpdateSlider without arguments.
            s._Slider.onValueChanged.AddPersistentListener(v => s.UpdateSlider());
            s._Left_Control.onClick.AddPersistentListener(() => s._Slider.value -= 1);
            s._Right_Control.onClick.AddPersistentListener(() => s._Slider.value += 1);
        }
        Button(um._Obj.transform, "Button_Base", "Base", um.ClickBase);
        Button(um._Obj.transform, "Button_Primary", "Primary", um.ClickPrimary);
        Button(um._Obj.transform, "Button_Secondary", "Secondary", um.ClickSecondary);
        Button(um._Obj.transform, "Button_Random", "Random", um.ClickRandom);
        Button(um._Obj.transform, "Button_Lock", "Lock", um.ClickLockToggle);
        Button(um._Unlock_1.transform, "Button_Upper_Buy", "Buy", um.ClickUpperBuy);
        Button(um._Unlock_2.transform, "Button_Lower_Buy", "Buy", um.ClickLowerBuy);
        Button(um._Unlock_3.transform, "Button_Head_Buy", "Buy", um.ClickHeadBuy);
        Button(um._Unlock_4.transform, "Button_Stick_Buy", "Buy", um.ClickStickBuy);
        // _Leave_Popup was made by the Fill above.
        Button(um._Leave_Popup.transform, "Button_Stay", "Stay", um.CloseBackPopUp);
        Button(um._Leave_Popup.transform, "Button_Leave", "Leave Without Saving", um.LeaveWithoutSaving);
        mUILogoManager logo = Controller<mUILogoManager>(canvas, "LogoManager", "_Object", false);
        logo._Prefab = MenuPrefabs.IconButton;
        Fill(logo, logo._Object.transform, 0);
        // The logo screen starts hidden after being filled.
        logo._Object.SetActive(false);
        mUIChangeEnemyTeam enemy = Controller<mUIChangeEnemyTeam>(canvas, "ChangeEnemyTeam", "_Obj", false);
        enemy._Team_Prefab = MenuPrefabs.EditTeam;
        Fill(enemy, enemy._Obj.transform, 0);
        // The ranking scroll is a plain GameObject from Fill, so ScrollRect is added here.
        enemy._Team_Ranking_Scroll.AddComponent<ScrollRect>();
        // This pop-up is filled at creation, unlike the screens built with fill false.
        mUIChangeTeamNamePopup teamName = Controller<mUIChangeTeamNamePopup>(canvas, "ChangeTeamNamePopup", "_Obj");
        Button(teamName._Obj.transform, "Button_Team_Name_Done", "Done", teamName.CloseUI);
        mUIStats stats = Controller<mUIStats>(canvas, "Stats", "_Obj", false);
        stats._Blub_Prefab = MenuPrefabs.StatBlub;
        Fill(stats, stats._Obj.transform, 0);
        // Both dropdowns come from Fill and call back with the chosen index.
        stats._Dropdown_Seasons.onValueChanged.AddPersistentListener(stats.OnClickDropDownSeasons);
        stats._Dropdown_Games.onValueChanged.AddPersistentListener(stats.OnClickDropDownGames);
        // Shop: the full game or the coin packs, the store's answer, restore and close, all in its window.
        mUIShop shop = Controller<mUIShop>(canvas, "Shop", "_Obj", false);
        // The full-game and coin-pack panels are set before Fill at the end of the shop block, so
        // Fill keeps them.
        shop._FG_Obj = Panel(shop._Obj.transform, "_FG_Obj", true).gameObject;
        Button(shop._FG_Obj.transform, "Button_Buy_Game", "Buy Full Game", shop.ClickBuyGame);
        shop._Consumables_Obj = Panel(shop._Obj.transform, "_Consumables_Obj", true).gameObject;
        UnityEngine.Events.UnityAction[] packs = { shop.Click_Coin_1, shop.Click_Coin_2, shop.Click_Coin_3, shop.Click_Coin_4 };
        // Pack buttons are numbered from 1 and bound in array order to Click_Coin_1 through
        // Click_Coin_4.
        for (int i = 0; i < packs.Length; i++) Button(shop._Consumables_Obj.transform, "Button_Coin_" + (i + 1), "Coin Pack " + (i + 1), packs[i]);
        shop._Processing_Popup = Panel(shop._Obj.transform, "_Processing_Popup", true).gameObject;
        shop._Processing_Text = Label(shop._Processing_Popup.transform, "_Processing_Text", "");
        Button(shop._Processing_Popup.transform, "Button_Processing", "OK", shop.ClickProcessing);
        // The restore button calls the main menu's handler, not a shop method.
        shop._RestoreButton = Button(shop._Obj.transform, "_RestoreButton", "", mm.ClickRestorePurchases);
        // Button() puts the Text and the Button on one object, so this is the label's Text.
        shop._Restore_Text = shop._RestoreButton.GetComponent<Text>();
        Button(shop._Obj.transform, "Button_Shop_Close", "Close", shop.Close);
        Fill(shop, shop._Obj.transform, 0);
        mUIMultiplayer mp = Controller<mUIMultiplayer>(canvas, "Multiplayer", "_Container", false);
        mp._Lobby_Prefab = MenuPrefabs.Lobby;
        // The status text sits in its popup, so it goes when the popup closes.
        mp._Network_Status_Popup = Panel(mp._Container.transform, "_Network_Status_Popup", false).gameObject;
        mp._Network_Status_Text = Label(mp._Network_Status_Popup.transform, "_Network_Status_Text", "");
        Fill(mp, mp._Container.transform, 0);
        Button(mp._Container.transform, "Button_Create_Game", "Create Game", mp.CreateNewGame);
        // The multiplayer container starts hidden after being filled.
        mp._Container.SetActive(false);
        mUIBuyItemPopUp buy = Controller<mUIBuyItemPopUp>(canvas, "BuyItemPopUp", "_Obj");
        Button(buy._Obj.transform, "Button_Buy", "Buy", buy.ClickBuy);
        Button(buy._Obj.transform, "Button_Buy_Close", "Close", buy.ClickClose);
        mPlayerNameChangePopUp rename = Controller<mPlayerNameChangePopUp>(canvas, "PlayerNameChangePopUp", "_Obj");
        Button(rename._Obj.transform, "Button_Rename_Done", "Done", rename.CloseUI);
        // These two objects sit at the scene root, outside the canvas.
        new GameObject("IAPManager").AddComponent<IAPManager>();
        new GameObject("Screenshot").AddComponent<SCREENSHOT>();
    }

    // ------------------------------------------------------------------ helpers

    /// <summary>A controller object; its texts and images go under its panel field `panel` (made first).</summary>
    static T Controller<T>(Transform parent, string name, string panel, bool fill = true) where T : Component
    {
        // A component of type T is added to a new child named name under parent.
        GameObject go = new GameObject(name);
        go.transform.SetParent(parent, false);
        T c = go.AddComponent<T>();
        Transform under = go.transform;
        // The panel object becomes a child of the controller and is written by reflection into the
        // public field named panel. A name matching no public field makes GetField return null,
        // and SetValue then throws.
        if (panel != null)
        {
            under = Panel(go.transform, panel, true);
            typeof(T).GetField(panel).SetValue(c, under.gameObject);
        }
        // Fill puts component fields under `under`, but GameObject and Transform fields always go
        // under the controller's own transform.
        if (fill) Fill(c, under, 0);
        return c;
    }

    /// <summary>
    /// Every panel gets a RectTransform sized 1920 by 1080.
    /// </summary>
    public static Transform Panel(Transform parent, string name, bool active)
    {
        GameObject go = new GameObject(name);
        RectTransform rt = go.AddComponent<RectTransform>();
        rt.sizeDelta = new Vector2(1920, 1080);
        // With a null parent the object stays at the scene root.
        if (parent != null) go.transform.SetParent(parent, false);
        // Active state is set last, so an inactive panel is created hidden from the start.
        go.SetActive(active);
        return go.transform;
    }

    public static Text Label(Transform parent, string name, string text)
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(parent, false);
        Text t = go.AddComponent<Text>();
        t.text = text;
        return t;
    }

    /// <summary>
    /// Text, Image and Button share one object, so callers reach the label or image through
    /// GetComponent on the returned Button.
    /// </summary>
    static Button Button(Transform parent, string name, string text, UnityEngine.Events.UnityAction onClick)
    {
        Text t = Label(parent, name, text);
        t.gameObject.AddComponent<Image>();
        Button b = t.gameObject.AddComponent<Button>();
        b.onClick.AddPersistentListener(onClick);
        return b;
    }

    /// <summary>A block laid over `button`: an image that takes the button's taps while it is shown.</summary>
    static GameObject Cover(Transform parent, string name, Button button)
    {
        // The cover is an active panel with an Image.
        GameObject go = Panel(parent, name, true).gameObject;
        go.AddComponent<Image>();
        // TapCover.covered records which button this block covers.
        go.AddComponent<TapCover>().covered = button;
        return go;
    }

    /// <summary>A pack card: its Image, dissolve effect and mCardUI on one object.</summary>
    static mCardUI Card(Transform parent, string name, out doCardEffects fx)
    {
        Transform t = Panel(parent, name, true);
        t.gameObject.AddComponent<Image>();
        fx = t.gameObject.AddComponent<doCardEffects>();
        // Each card gets its own new Material for its effect's _Base.
        fx._Base = new Material();
        mCardUI card = t.gameObject.AddComponent<mCardUI>();
        // Depth 1 lets the card's project fields be made one level deep.
        Fill(card, t, 1);
        t.gameObject.AddComponent<Button>().onClick.AddPersistentListener(card.CLICK_CARD);
        return card;
    }

    static GameObject Player(string name)
    {
        // If no "Player" resource loads, a bare GameObject is used, which carries no
        // mPlayerControl.
        GameObject prefab = Resources.Load<GameObject>("Player");
        GameObject go = prefab != null ? UnityEngine.Object.Instantiate(prefab) : new GameObject();
        go.name = name;
        return go;
    }

    static void AddByName(string objectName, string typeName)
    {
        // The first type in the game assembly whose simple name matches is used, whatever its
        // namespace.
        Type t = typeof(GameController).Assembly.GetTypes().FirstOrDefault(x => x.Name == typeName);
        // Nothing is added when the type is not found or an object of that type already exists.
        if (t != null && UnityEngine.Object.FindObjectOfType(t) == null) new GameObject(objectName).AddComponent(t);
    }

    /// <summary>
    /// What the scene file holds for `c`: each null serialized GameObject/Transform/component field gets
    /// its own child named after the field (objects under `c`, components under its panel `under`;
    /// project components are filled one level further). Singletons, cameras and players are left to the scene (or the load's filler).
    /// </summary>
    public static void Fill(Component c, Transform under, int depth)
    {
        // The walk runs up the class chain and stops before MonoBehaviour or Component, so fields
        // inherited from the engine base classes are never touched.
        for (Type t = c.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(Component); t = t.BaseType)
        {
            // DeclaredOnly makes each level list only its own fields, so no field is visited
            // twice.
            foreach (FieldInfo f in t.GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly))
            {
                // Following Unity's serialization rules, the skipped fields are readonly ones,
                // [NonSerialized] ones, and non-public ones without [SerializeField].
                if (f.IsInitOnly || f.IsNotSerialized || (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null)) continue;
                // Anything already assigned is kept, which is why callers set their fields before
                // calling Fill.
                if (f.GetValue(c) != null) continue;
                Type ft = f.FieldType;
                // A field type counts as project code when it is in the game assembly and not in a
                // UnityEngine namespace.
                bool project = ft.Assembly == typeof(GameController).Assembly && (ft.Namespace == null || !ft.Namespace.StartsWith("UnityEngine"));
                // GameObject and Transform fields get an active panel named after the field, under
                // c's own transform.
                if (ft == typeof(GameObject)) f.SetValue(c, Panel(c.transform, f.Name, true).gameObject);
                else if (ft == typeof(Transform)) f.SetValue(c, Panel(c.transform, f.Name, true));
                else if (typeof(Component).IsAssignableFrom(ft) && !ft.IsAbstract && !typeof(Camera).IsAssignableFrom(ft)
                    && ft != typeof(mPlayerControl) && ft.GetField("instance", BindingFlags.Public | BindingFlags.Static) == null
                    && (!project || depth < 2))
                {
                    // Component fields get their own panel under `under`. Abstract types, cameras,
                    // mPlayerControl, types with a public static instance field, and project types
                    // at depth 2 or more are skipped.
                    Transform child = Panel(under, f.Name, true);
                    // GetComponent comes first because the panel already carries a RectTransform,
                    // so a RectTransform field reuses it instead of adding a second one.
                    Component made = child.gameObject.GetComponent(ft) ?? child.gameObject.AddComponent(ft);
                    f.SetValue(c, made);
                    // Recursion stops at depth 2. From depth 0 a project field A is made and
                    // filled at depth 1, A's project field B is filled at depth 2, and B's own
                    // project fields stay null.
                    if (project) Fill(made, child, depth + 1);
                }
            }
        }
    }
}

/// <summary>
/// Scene content: an image laid over a button in the scene's layout (the main menu's season and online blocks), or over the
/// whole screen (the transitions' click block) when it covers none. While it is shown, a tap meant for a button under it
/// lands on it and does nothing.
/// </summary>
public class TapCover : MonoBehaviour
{
    /// <summary>
    /// Cover sets this field; when it is left null, the cover sits over the whole screen.
    /// </summary>
    public Button covered;
}
