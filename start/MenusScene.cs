// Scene content (stands in for Unity's menus scene, index 0): one object for each menu controller,
// their panels, texts and buttons, the showcase players, the camera and the GameController.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class MenusScene
{
    public static void Build()
    {
        MenuPrefabs.BuildAll();
        GameControllerObject.Build();

        GameObject cam = new GameObject("Main Camera");
        cam.tag = "MainCamera";
        cam.AddComponent<Camera>();
        cam.AddComponent<AudioListener>();
        Transform canvas = Panel(null, "Canvas", true);
        canvas.gameObject.AddComponent<Canvas>();

        // Showcase players (the creation screen's player and the main menu pair).
        GameObject p1 = Player("Showcase_Player_1"), p2 = Player("Showcase_Player_2");
        p2.SetActive(false);
        AddByName("TransformControl", "TransformControl");

        // Created first: its Awake must not wait for the draft panel to open.
        mCreateTeamDraftUI draft = Controller<mCreateTeamDraftUI>(canvas, "CreateTeamDraftUI", null, false);
        draft._Top_Stat_Color = mConstants.hexToColor("22C55E"); draft._Second_Stat_Color = mConstants.hexToColor("EAB308");
        draft._Third_Stat_Color = mConstants.hexToColor("EF4444"); draft._Last_Color = Color.white;

        // Main menu: top bar, team plate, sync menu.
        GameObject mmGo = new GameObject("MainMenu");
        mmGo.transform.SetParent(canvas, false);
        MainMenuController mm = mmGo.AddComponent<MainMenuController>();
        mm._Top_Bar_Obj = Panel(mmGo.transform, "TopBar", true).gameObject;
        mm._Menu_Label = Label(mm._Top_Bar_Obj.transform, "Menu_Label", "");
        mm._Coin_Field = Label(mm._Top_Bar_Obj.transform, "Coin_Field", "");
        mm._Control_Button = Label(mm._Top_Bar_Obj.transform, "Control_Button", "Back").gameObject.AddComponent<Button>();
        mm._Shop_Button = Panel(mm._Top_Bar_Obj.transform, "Shop_Button", true).gameObject;
        mm._Main_Menu_Obj = Panel(mmGo.transform, "Main_Menu", true).gameObject;
        Transform menu = mm._Main_Menu_Obj.transform;
        mm._Team_Name = Label(menu, "Team_Name", "");
        mm._Coins = Label(menu, "Coins", "");
        mm._Rank = Label(menu, "Rank", "");
        mm._Sound_Image = Button(menu, "Button_Sound", "Sound", mm.ClickSound).GetComponent<Image>();
        Button(menu, "Button_Team", "Team", () => mMenuTransitions.instance.MainMenuToTeam());
        Button(menu, "Button_Discord", "Discord", mm.ClickDiscord);
        mm._Player_1 = p1; mm._Player_2 = p2;
        mm._DEBUG_OBJECT = Panel(mmGo.transform, "Debug", true).gameObject;
        mm._Test_Info = Label(mm._DEBUG_OBJECT.transform, "Test_Info", "");
        mm.DEBUG_TEXT_1 = Label(mm._DEBUG_OBJECT.transform, "DEBUG_TEXT_1", "");
        mm.DEBUG_TEXT_2 = Label(mm._DEBUG_OBJECT.transform, "DEBUG_TEXT_2", "");
        mm.DEBUG_TEXT_3 = Label(mm._DEBUG_OBJECT.transform, "DEBUG_TEXT_3", "");
        mm._Sync_Info = Controller<mUISyncManager>(canvas, "SyncManager", "_PlayerSyncMenuObject");
        Fill(mm, menu, 0);

        FreshLaunchController fl = Controller<FreshLaunchController>(canvas, "FreshLaunch", "_Team_Info_Obj");
        Transform info = fl._Team_Info_Obj.transform;
        Label(info, "Title", "Create your team");
        Label(info, "Label_Name", "Team name");
        Label(info, "Label_Abbreviation", "Abbreviation");
        Label(info, "Label_Colors", "Base / Primary / Secondary colour");
        fl._Color_Prefab = MenuPrefabs.ColorButton;
        fl._Player_Object_1 = p1.GetComponent<mPlayerControl>();
        Button(info, "Button_Base_Color", "Base", fl.ClickBaseColor);
        Button(info, "Button_Primary_Color", "Primary", fl.ClickPrimaryColor);
        Button(info, "Button_Secondary_Color", "Secondary", fl.ClickSecondaryColor);
        Button(info, "Button_Next", "Next", () => mMenuTransitions.instance.FreshInfoToRoster());
        Label(fl._Draft_Obj.transform, "Title", "Draft your players");
        Button(fl._Draft_Obj.transform, "Button_Done", "Done", () => mMenuTransitions.instance.FreshRosterToMainMenu());
        Fill(draft, fl._Draft_Obj.transform, 0);

        Controller<mMenuTransitions>(canvas, "MenuTransitions", null);

        mUILeagueManager league = Controller<mUILeagueManager>(canvas, "LeagueManager", "_Current_Season_Obj", false);
        league.List_Element_Prefab = MenuPrefabs.ListElement;
        league._Team_Ranking_Prefab = MenuPrefabs.TeamRanking;
        league.continue_Player_Prefab = MenuPrefabs.PlayerRow;
        league._Player_Object_1 = p1.GetComponent<mPlayerControl>();
        league._Player_Object_2 = p2.GetComponent<mPlayerControl>();
        Fill(league, league._Current_Season_Obj.transform, 0);
        league._Team_Ranking_Scroll.AddComponent<ScrollRect>();

        Controller<mUITeamMain>(canvas, "TeamMain", "_Main_Obj");
        mPlayerManagementUI pm = Controller<mPlayerManagementUI>(canvas, "PlayerManagement", "_UI_Obj", false);
        pm.Swap_Prefab = MenuPrefabs.Swap;
        Fill(pm, pm._UI_Obj.transform, 0);
        Controller<mUIRecruitmentManager>(canvas, "RecruitmentManager", "_Obj");
        mUIUniformManager um = Controller<mUIUniformManager>(canvas, "UniformManager", "_Obj", false);
        um._Color_Prefab = MenuPrefabs.ColorButton;
        um._Player_Object_1 = p1.GetComponent<mPlayerControl>();
        Fill(um, um._Obj.transform, 0);
        mUILogoManager logo = Controller<mUILogoManager>(canvas, "LogoManager", "_Object", false);
        logo._Prefab = MenuPrefabs.IconButton;
        Fill(logo, logo._Object.transform, 0);
        logo._Object.SetActive(false);
        mUIChangeEnemyTeam enemy = Controller<mUIChangeEnemyTeam>(canvas, "ChangeEnemyTeam", "_Obj", false);
        enemy._Team_Prefab = MenuPrefabs.EditTeam;
        Fill(enemy, enemy._Obj.transform, 0);
        enemy._Team_Ranking_Scroll.AddComponent<ScrollRect>();
        Controller<mUIChangeTeamNamePopup>(canvas, "ChangeTeamNamePopup", "_Obj");
        mUIStats stats = Controller<mUIStats>(canvas, "Stats", "_Obj", false);
        stats._Blub_Prefab = MenuPrefabs.StatBlub;
        Fill(stats, stats._Obj.transform, 0);
        Controller<mUIShop>(canvas, "Shop", "_Obj");
        mUIMultiplayer mp = Controller<mUIMultiplayer>(canvas, "Multiplayer", "_Container", false);
        mp._Lobby_Prefab = MenuPrefabs.Lobby;
        Fill(mp, mp._Container.transform, 0);
        mp._Container.SetActive(false);
        Controller<mUIBuyItemPopUp>(canvas, "BuyItemPopUp", "_Obj");
        Controller<mPlayerNameChangePopUp>(canvas, "PlayerNameChangePopUp", "_Obj");
        new GameObject("IAPManager").AddComponent<IAPManager>();
    }

    // ------------------------------------------------------------------ helpers

    /// <summary>A controller object; its texts and images go under its panel field `panel` (made first).</summary>
    static T Controller<T>(Transform parent, string name, string panel, bool fill = true) where T : Component
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(parent, false);
        T c = go.AddComponent<T>();
        Transform under = go.transform;
        if (panel != null)
        {
            under = Panel(go.transform, panel, true);
            typeof(T).GetField(panel).SetValue(c, under.gameObject);
        }
        if (fill) Fill(c, under, 0);
        return c;
    }

    public static Transform Panel(Transform parent, string name, bool active)
    {
        GameObject go = new GameObject(name);
        RectTransform rt = go.AddComponent<RectTransform>();
        rt.sizeDelta = new Vector2(1920, 1080);
        if (parent != null) go.transform.SetParent(parent, false);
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

    static Button Button(Transform parent, string name, string text, UnityEngine.Events.UnityAction onClick)
    {
        Text t = Label(parent, name, text);
        t.gameObject.AddComponent<Image>();
        Button b = t.gameObject.AddComponent<Button>();
        b.onClick.AddPersistentListener(onClick);
        return b;
    }

    static GameObject Player(string name)
    {
        GameObject prefab = Resources.Load<GameObject>("Player");
        GameObject go = prefab != null ? UnityEngine.Object.Instantiate(prefab) : new GameObject();
        go.name = name;
        // A showcase player is not networked: its slot holds a disabled component, not a running placeholder.
        mPlayerControl pc = go.GetComponent<mPlayerControl>();
        if (pc != null && pc._Network_Character == null)
        {
            pc._Network_Character = go.AddComponent<mNetworkCharacter>();
            pc._Network_Character.enabled = false;
        }
        return go;
    }

    static void AddByName(string objectName, string typeName)
    {
        Type t = typeof(GameController).Assembly.GetTypes().FirstOrDefault(x => x.Name == typeName);
        if (t != null && UnityEngine.Object.FindObjectOfType(t) == null) new GameObject(objectName).AddComponent(t);
    }

    /// <summary>
    /// What the scene file holds for `c`: each null serialized GameObject/Transform/component field gets
    /// its own child named after the field (objects under `c`, components under its panel `under`;
    /// project components are filled one level further). Singletons, cameras and players are left to the scene (or the load's filler).
    /// </summary>
    public static void Fill(Component c, Transform under, int depth)
    {
        for (Type t = c.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(Component); t = t.BaseType)
        {
            foreach (FieldInfo f in t.GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly))
            {
                if (f.IsInitOnly || f.IsNotSerialized || (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null)) continue;
                if (f.GetValue(c) != null) continue;
                Type ft = f.FieldType;
                bool project = ft.Assembly == typeof(GameController).Assembly && (ft.Namespace == null || !ft.Namespace.StartsWith("UnityEngine"));
                if (ft == typeof(GameObject)) f.SetValue(c, Panel(c.transform, f.Name, true).gameObject);
                else if (ft == typeof(Transform)) f.SetValue(c, Panel(c.transform, f.Name, true));
                else if (typeof(Component).IsAssignableFrom(ft) && !ft.IsAbstract && !typeof(Camera).IsAssignableFrom(ft)
                    && ft != typeof(mPlayerControl) && ft.GetField("instance", BindingFlags.Public | BindingFlags.Static) == null
                    && (!project || depth < 2))
                {
                    Transform child = Panel(under, f.Name, true);
                    Component made = child.gameObject.GetComponent(ft) ?? child.gameObject.AddComponent(ft);
                    f.SetValue(c, made);
                    if (project) Fill(made, child, depth + 1);
                }
            }
        }
    }
}
