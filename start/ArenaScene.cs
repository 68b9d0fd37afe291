// Host part: scene 1 (the arena) as Unity's scene file would hold it: the match singletons, the field (nets,
// score triggers, ball points, zones, floor), the camera and the match UI with its data fields.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Field layout (mConstants: x -51..51, z -27..27): the local team (id 0) attacks toward -x, where the visitor's
/// net stands (x = -40); the local team's own net is at x = +40. Team 1 formations mirror x.
/// </summary>
public static class ArenaScene
{
    /// <summary>
    /// The nets stand at x = -NET_X and +NET_X; the movement goal and the three match zones are
    /// placed from it, e.g. -NET_X + 5 = -35, five units in front of the visitor net toward the
    /// centre.
    /// </summary>
    public const float NET_X = 40f;

    public static void Build()
    {
        // Opened directly (as in the editor) the arena brings its own GameController; coming from the menus the
        // DontDestroyOnLoad one is still there. It is built first so its Start (DM.InitData) runs before the match's.
        if (Object.FindObjectOfType<GameController>() == null) { GameControllerObject.Build(); Kit.Add<EditorTeam>("EditorTeam"); }

        // Stick sockets the sticks copy when linked to a hand.
        Kit.StickSockets();

        // Ui must run after MatchObjects: it finds the MatchController with FindObjectOfType to
        // hang the scrimmage and drill panels on it, and with none built yet that lookup gives
        // null and the next field assignment throws.
        Field();
        MatchObjects();
        Camera();
        Ui();
    }

    static void Field()
    {
        // The 1-unit-high box centred at y = -0.5 puts the floor's top face at y = 0; its 110 by
        // 60 footprint reaches x ±55 and z ±30, past the field's x ±51 and z ±27.
        GameObject floor = Kit.Obj("Field", null, new Vector3(0f, -0.5f, 0f));
        floor.AddComponent<BoxCollider>().size = new Vector3(110f, 1f, 60f);

        // Zones the drills use to block areas (off until a drill turns one on).
        mColliderData zones = Kit.Add<mColliderData>("ColliderData");
        // Each edge wall is 2 thick and centred one unit outside the field edge: X_Pos at x = 52
        // spans 51 to 53, Z_Pos at z = 28 spans 27 to 29, and with trigger false they block rather
        // than report overlaps.
        zones.X_Pos = Zone("X_Pos", zones.transform, new Vector3(52f, 1f, 0f), new Vector3(2f, 2f, 60f), false);
        zones.X_Neg = Zone("X_Neg", zones.transform, new Vector3(-52f, 1f, 0f), new Vector3(2f, 2f, 60f), false);
        zones.Z_Pos = Zone("Z_Pos", zones.transform, new Vector3(0f, 1f, 28f), new Vector3(110f, 2f, 2f), false);
        zones.Z_Neg = Zone("Z_Neg", zones.transform, new Vector3(0f, 1f, -28f), new Vector3(110f, 2f, 2f), false);
        // Half_Court lies across the centre line, 2 wide from x = 0 to 2 and 54 deep to match the
        // field's z ±27.
        zones.Half_Court = Zone("Half_Court", zones.transform, new Vector3(1f, 1f, 0f), new Vector3(2f, 2f, 54f), false);
        // Only Half_Court's GameObject is switched off here; the four edge walls are left active.
        zones.Half_Court.gameObject.SetActive(false);

        // Movement drill goal: part of the running module, off in a match.
        GameObject running = Kit.Obj("Running_Module_Objects");
        // At -NET_X + 5 = -35 the goal sits five units in front of the visitor net, on the field
        // side.
        GameObject goal = Kit.Obj("Movement_Goal", running.transform, new Vector3(-NET_X + 5f, 1f, 0f));
        goal.AddComponent<BoxCollider>().isTrigger = true;
        // GetComponent reads back the collider added on the line above, so the trigger flag and
        // the 3 by 2 by 6 size land on the same box.
        goal.GetComponent<BoxCollider>().size = new Vector3(3f, 2f, 6f);
        goal.AddComponent<mMovementTrainingGoal>();
        // Deactivating the parent after its children are built leaves the whole module, goal
        // included, inactive in the hierarchy.
        running.SetActive(false);
    }

    /// <summary>
    /// Every zone is a BoxCollider on its own new object; trigger false makes a solid wall, trigger
    /// true an overlap volume, as the three match zones use.
    /// </summary>
    static BoxCollider Zone(string name, Transform parent, Vector3 pos, Vector3 size, bool trigger)
    {
        BoxCollider b = Kit.Obj(name, parent, pos).AddComponent<BoxCollider>();
        b.size = size;
        b.isTrigger = trigger;
        return b;
    }

    /// <summary>A net at x (mouth facing the field centre), its aim points, its back netting and its score trigger.</summary>
    static mNet Net(string name, float x, int triggerTeam)
    {
        // Mathf.Sign gives -1 for the visitor net at -40 and +1 for the local net at +40, so the
        // netting and the score trigger go on the side away from the field centre.
        float back = Mathf.Sign(x);   // +1: behind the net is +x
        GameObject go = Kit.Obj(name, null, new Vector3(x, 0f, 0f));
        go.tag = "Net";
        mNet net = go.AddComponent<mNet>();
        Transform t = go.transform;
        // The nine aim points form a 3 by 3 grid on the net's plane: z at -0.8, 0 and 0.8 across
        // the mouth and y at 0.2, 0.9 and 1.6 up it, each given the net's transform as parent.
        float w = 0.8f, lo = 0.2f, mid = 0.9f, hi = 1.6f;
        net.Bottom_Left = Kit.Point("Bottom_Left", t, new Vector3(0f, lo, -w));
        net.Bottom_Center = Kit.Point("Bottom_Center", t, new Vector3(0f, lo, 0f));
        net.Bottom_Right = Kit.Point("Bottom_Right", t, new Vector3(0f, lo, w));
        net.Left = Kit.Point("Left", t, new Vector3(0f, mid, -w));
        net.Center = Kit.Point("Center", t, new Vector3(0f, mid, 0f));
        net.Right = Kit.Point("Right", t, new Vector3(0f, mid, w));
        net.Top_Left = Kit.Point("Top_Left", t, new Vector3(0f, hi, -w));
        net.Top_Center = Kit.Point("Top_Center", t, new Vector3(0f, hi, 0f));
        net.Top_Right = Kit.Point("Top_Right", t, new Vector3(0f, hi, w));

        // The back netting: a shot that misses the trigger bounces off it.
        GameObject netting = Kit.Obj("Netting", t, new Vector3(1.6f * back, 0.9f, 0f));
        netting.tag = "Net";
        // A thin 0.2-deep panel, 1.9 tall and wide, centred at height 0.9, so it spans about y
        // -0.05 to 1.85 and covers the 1.8-high score trigger.
        netting.AddComponent<BoxCollider>().size = new Vector3(0.2f, 1.9f, 1.9f);

        // The goal volume just behind the goal line.
        GameObject trig = Kit.Obj(name + "_ScoreTrigger", null, new Vector3(x + 0.7f * back, 0.9f, 0f));
        BoxCollider box = trig.AddComponent<BoxCollider>();
        box.isTrigger = true;
        box.size = new Vector3(1.2f, 1.8f, 1.8f);
        // The trigger keeps only the team id it was handed; the net object itself gets no team.
        trig.AddComponent<mScoreTrigger>().TEAM_ID = triggerTeam;
        return net;
    }

    /// <summary>
    /// Creates the MatchController and fills its points, nets, zones, pass line and logos, then
    /// adds the match managers as separate objects.
    /// </summary>
    static void MatchObjects()
    {
        GameObject mc = Kit.Obj("MatchController");
        MatchController controller = mc.AddComponent<MatchController>();
        Transform t = mc.transform;
        // Ball points lie on the x axis at height 0.1: forward points at x ±25, back points at
        // ±45, five units behind the nets at ±40; the visitor pair is on -x, the visitor net's
        // side.
        controller.Ball_Start = Kit.Point("Ball_Start", t, new Vector3(0f, 0.1f, 0f));
        controller.Ball_Visitor_Forward = Kit.Point("Ball_Visitor_Forward", t, new Vector3(-25f, 0.1f, 0f));
        controller.Ball_Visitor_Back = Kit.Point("Ball_Visitor_Back", t, new Vector3(-45f, 0.1f, 0f));
        controller.Ball_Local_Forward = Kit.Point("Ball_Local_Forward", t, new Vector3(25f, 0.1f, 0f));
        controller.Ball_Local_Back = Kit.Point("Ball_Local_Back", t, new Vector3(45f, 0.1f, 0f));
        controller.Running_Module_Objects = GameObject.Find("Running_Module_Objects");

        // Team 0 shoots at Visitor_Net; the trigger with TEAM_ID 0 sits in team 0's own net.
        controller.Visitor_Net = Net("Visitor_Net", -NET_X, 1);
        controller.Local_Net = Net("Local_Net", NET_X, 0);
        // The three trigger zones tile the field along x: Local_Zone centred at 35 spans 20 to 50,
        // Visitor_Zone -50 to -20, and Mid_Field (centred at y = 1, 40 long) -20 to 20, each 54
        // deep to match z ±27.
        controller._Local_Zone = Zone("Local_Zone", t, new Vector3(NET_X - 5f, 1f, 0f), new Vector3(30f, 2f, 54f), true);
        controller._Visitor_Zone = Zone("Visitor_Zone", t, new Vector3(-NET_X + 5f, 1f, 0f), new Vector3(30f, 2f, 54f), true);
        controller._Mid_Field = Zone("Mid_Field", t, Vector3.zero + Vector3.up, new Vector3(40f, 2f, 54f), true);

        // The same Pass_Line object goes to MatchController as a LineRenderer and to
        // mPassLineManager as its _TargetObject; positionCount 2 makes it a single segment.
        GameObject line = Kit.Obj("Pass_Line", t);
        LineRenderer lr = line.AddComponent<LineRenderer>();
        lr.sharedMaterial = Kit.Mat("Pass_Line");
        lr.positionCount = 2;
        controller._Pass_Line = lr;

        // The logos sit at x ±10, 0.01 above the floor's top face at y = 0, with home on the local
        // team's +x half.
        controller._Logo_Home_Obj = Kit.Obj("Logo_Home", t, new Vector3(10f, 0.01f, 0f));
        controller._Logo_Visitor_Obj = Kit.Obj("Logo_Visitor", t, new Vector3(-10f, 0.01f, 0f));
        controller._Logo_Home = Kit.Mat("Logo_Home");
        controller._Logo_Visitor = Kit.Mat("Logo_Visitor");
        // Each renderer and the controller's field hold the same Material object returned by
        // Kit.Mat.
        controller._Logo_Home_Obj.AddComponent<MeshRenderer>().sharedMaterial = controller._Logo_Home;
        controller._Logo_Visitor_Obj.AddComponent<MeshRenderer>().sharedMaterial = controller._Logo_Visitor;

        Kit.Add<MatchStateManager>("MatchStateManager");
        Kit.Add<mBallStateManager>("BallStateManager");
        Kit.Add<MatchInputManager>("MatchInputManager");
        mJerseyManager jerseys = Kit.Add<mJerseyManager>("JerseyManager");
        jerseys._Template_Single = Kit.Mat("Jersey_Single");
        jerseys._Template_Double = Kit.Mat("Jersey_Double");
        jerseys.enableJerseys = true;

        mPassLineManager pass = Kit.Add<mPassLineManager>("PassLineManager");
        pass._TargetObject = line;
        pass._Good_Color = Color.green;
        pass._Warning_Color = Color.yellow;
        pass._Bad_Color = Color.red;
    }

    static void Camera()
    {
        // Eulers (45, 270, 0) turn the camera to face -x and tilt it 45 degrees down; from x = 15
        // at height 14 its centre ray meets the floor near x = 15 - 14 = 1, just past the centre
        // line toward the visitor net.
        GameObject cam = Kit.Obj("Main Camera", null, new Vector3(15f, 14f, 0f));
        cam.tag = "MainCamera";
        cam.transform.eulerAngles = new Vector3(45f, 270f, 0f);
        cam.AddComponent<Camera>().fieldOfView = 20f;
        cam.AddComponent<AudioListener>();
        cam.AddComponent<MatchCamera>();
    }

    /// <summary>
    /// Builds a Button with an Image as its target graphic and a child label; with a null onClick
    /// no click listener is added, as for A and B, which act through pointer events instead.
    /// </summary>
    static Button Button(string name, Transform parent, string label, UnityEngine.Events.UnityAction onClick)
    {
        Button b = Kit.Add<Button>(name, parent);
        b.image = b.gameObject.AddComponent<Image>();
        Kit.Text("Label", b.transform, label);
        if (onClick != null) b.onClick.AddListener(onClick);
        return b;
    }

    static void Trigger(GameObject go, EventTriggerType type, UnityEngine.Events.UnityAction action)
    {
        // Reuses the object's EventTrigger when it already has one, so Button_A's down and up
        // entries end up on one component; the lambda drops the event data and just calls the
        // action.
        EventTrigger et = go.GetComponent<EventTrigger>() ?? go.AddComponent<EventTrigger>();
        EventTrigger.Entry e = new EventTrigger.Entry();
        e.eventID = type;
        e.callback.AddListener(d => action());
        et.triggers.Add(e);
    }

    static void Ui()
    {
        GameObject es = Kit.Obj("EventSystem");
        es.AddComponent<EventSystem>();

        GameObject canvasObj = Kit.Obj("Canvas");
        canvasObj.AddComponent<Canvas>();
        Transform canvas = canvasObj.transform;

        // Match UI: scoreboard, buttons, stat tables (slot 0 = totals, 1..4 = quarters), coin panel.
        GameObject uiObj = Kit.Obj("MatchUI", canvas);
        mMatchUI ui = uiObj.AddComponent<mMatchUI>();
        Transform u = uiObj.transform;
        ui._Playing_Container = Kit.Obj("Playing_Container", u);
        Transform play = ui._Playing_Container.transform;

        ui._Button_A = Button("Button_A", play, "", null);
        ui.A_Button = ui._Button_A.GetComponentInChildren<Text>();
        // A and B report press and release separately through PointerDown and PointerUp, so
        // MatchController gets one call on press and another on release; their labels start empty,
        // and A_Button and B_Button keep the child Texts.
        Trigger(ui._Button_A.gameObject, EventTriggerType.PointerDown, () => MatchController.instance.ATriggerDown());
        Trigger(ui._Button_A.gameObject, EventTriggerType.PointerUp, () => MatchController.instance.ATriggerUp());
        ui._Button_B = Button("Button_B", play, "", null);
        ui.B_Button = ui._Button_B.GetComponentInChildren<Text>();
        Trigger(ui._Button_B.gameObject, EventTriggerType.PointerDown, () => MatchController.instance.BTriggerDown());
        Trigger(ui._Button_B.gameObject, EventTriggerType.PointerUp, () => MatchController.instance.BTriggerUp());
        ui._Formation_Button = Button("Formation_Button", play, "FORMATION", () => mMatchUI.instance.PressFormationButton());
        Button("Dodge_Button", play, "DODGE", () => MatchController.instance.ClickDodgeButton());
        Button("Pause_Button", play, "PAUSE", () => mMatchUI.instance.ClickPauseButton());
        Button("Camera_Button", play, "CAMERA", () => MatchController.instance.ToggleCamera());
        // Sprites Formation_Offense_1 to _5 are added in order, so list index 0 holds formation 1.
        for (int i = 1; i <= 5; i++) ui._Formation_Images.Add(Kit.Sprite("Formation_Offense_" + i));

        ui._Timer = Kit.Text("Timer", play);
        ui._Quarter = Kit.Text("Quarter", play);
        ui._Shot_Clock = Kit.Text("Shot_Clock", play);
        ui._Local_Score_Field = Kit.Text("Local_Score", play);
        ui._Visitor_Score_Field = Kit.Text("Visitor_Score", play);
        ui._Local_Team_Name = Kit.Text("Local_Team_Name", play);
        ui._Visitor_Team_Name = Kit.Text("Visitor_Team_Name", play);
        ui._Local_State = Kit.Text("Local_State", play);
        ui._Visitor_State = Kit.Text("Visitor_State", play);
        ui._Coins = Kit.Text("Coins", play);
        ui._Match_State_Text = Kit.Text("Match_State", play);

        // The sound toggle is an Image with a Button added on the same object as its target
        // graphic; the five sprites go to mMatchUI for it to use.
        ui._Sound_Image = Kit.Add<Image>("Sound_Button", u);
        Button sound = ui._Sound_Image.gameObject.AddComponent<Button>();
        sound.image = ui._Sound_Image;
        sound.onClick.AddListener(() => mMatchUI.instance.ClickSound());
        ui._Muted = Kit.Sprite("Muted");
        ui._Unmuted = Kit.Sprite("Unmuted");
        ui._Speed_1 = Kit.Sprite("Speed_1");
        ui._Speed_2 = Kit.Sprite("Speed_2");
        ui._Speed_3 = Kit.Sprite("Speed_3");

        ui._OBJ_Pause = Kit.Obj("Pause_Menu", u);
        // Resume calls the same ClickPauseButton as the in-play Pause_Button.
        Button("Resume_Button", ui._OBJ_Pause.transform, "RESUME", () => mMatchUI.instance.ClickPauseButton());
        Button("Quit_Button", ui._OBJ_Pause.transform, "QUIT", () => mMatchUI.instance.ClickQuitGame());
        Button("Restart_Button", ui._OBJ_Pause.transform, "RESTART", () => mMatchUI.instance.ResetLevel());

        // End of match: scores/stats tables and the coins panel.
        ui._Obj_Stats = Kit.Obj("Stats", u);
        Transform stats = ui._Obj_Stats.transform;
        ui._Obj_Inner_Stats = Kit.Obj("Inner_Stats", stats);
        Transform inner = ui._Obj_Inner_Stats.transform;
        ui._Q_Quarter = Kit.Text("Q_Quarter", inner);
        ui._Q_Local_Score = Kit.Text("Q_Local_Score", inner);
        ui._Q_Visitor_Score = Kit.Text("Q_Visitor_Score", inner);
        // Each stat row gets five Texts from Kit.Texts, one per slot of the table.
        ui._Q_Local_Goals = Kit.Texts("Q_Local_Goals", inner, 5);
        ui._Q_Visitor_Goals = Kit.Texts("Q_Visitor_Goals", inner, 5);
        ui._Q_Local_Shots = Kit.Texts("Q_Local_Shots", inner, 5);
        ui._Q_Visitor_Shots = Kit.Texts("Q_Visitor_Shots", inner, 5);
        ui._Q_Local_Groundballs = Kit.Texts("Q_Local_Groundballs", inner, 5);
        ui._Q_Visitor_Groundballs = Kit.Texts("Q_Visitor_Groundballs", inner, 5);
        ui._Q_Local_Turnovers = Kit.Texts("Q_Local_Turnovers", inner, 5);
        ui._Q_Visitor_Turnovers = Kit.Texts("Q_Visitor_Turnovers", inner, 5);
        ui._Q_Local_FaceOffs = Kit.Texts("Q_Local_FaceOffs", inner, 5);
        ui._Q_Visitor_FaceOffs = Kit.Texts("Q_Visitor_FaceOffs", inner, 5);
        ui._Q_Local_Passes = Kit.Texts("Q_Local_Passes", inner, 5);
        ui._Q_Visitor_Passes = Kit.Texts("Q_Visitor_Passes", inner, 5);
        Button("Stats_Continue", inner, "CONTINUE", () => mMatchUI.instance.StatsContinue());
        ui._Obj_Inner_Coins = Kit.Obj("Inner_Coins", stats);
        Transform coins = ui._Obj_Inner_Coins.transform;
        ui.text_Outcome = Kit.Text("Outcome", coins);
        ui.coins_Outcome = Kit.Text("Coins_Outcome", coins);
        ui.coins_Goals = Kit.Text("Coins_Goals", coins);
        ui.coins_Perfect_Shot = Kit.Text("Coins_Perfect_Shot", coins);
        ui.coins_FaceoffWin = Kit.Text("Coins_FaceoffWin", coins);
        ui.coins_PerfectFaceoff = Kit.Text("Coins_PerfectFaceoff", coins);
        ui.coins_Perfect_Poke = Kit.Text("Coins_Perfect_Poke", coins);
        ui.coins_Total = Kit.Text("Coins_Total", coins);
        ui._Post_Game_Winner_Field = Kit.Text("Post_Game_Winner", coins);
        // The match's end buttons; the scrimmage shows the locked or the unlocked group by the purchase check.
        ui._BTN_GROUP_Standard = Kit.Obj("Standard_Buttons", coins);
        ui._BTN_GROUND_Scrub_Locked = Kit.Obj("Scrub_Locked_Buttons", coins);
        ui._BTN_GROUND_Scrub_Unlocked = Kit.Obj("Scrub_Unlocked_Buttons", coins);
        // One MAIN MENU button goes into each of the three groups, so it is present whichever
        // group is shown.
        foreach (GameObject g in new[] { ui._BTN_GROUP_Standard, ui._BTN_GROUND_Scrub_Locked, ui._BTN_GROUND_Scrub_Unlocked })
            Button("Main_Menu_Button", g.transform, "MAIN MENU", () => mMatchUI.instance.ClickMainMenu());
        Button("Upgrade_Button", ui._BTN_GROUP_Standard.transform, "UPGRADE", () => mMatchUI.instance.ClickUpgradePlayers());
        Button("Buy_Game_Button", ui._BTN_GROUND_Scrub_Locked.transform, "BUY FULL GAME", () => mMatchUI.instance.ClickBuyGame());
        Button("Continue_Button", ui._BTN_GROUND_Scrub_Unlocked.transform, "PLAY AGAIN", () => mMatchUI.instance.ClickContinue());
        // Only the standard group starts active.
        ui._BTN_GROUND_Scrub_Locked.SetActive(false);
        ui._BTN_GROUND_Scrub_Unlocked.SetActive(false);

        // Online pre-game: the ready button.
        ui._Pre_Game_Ready_Panel = Kit.Obj("Pre_Game_Ready_Panel", u);
        Button("Ready_Button", ui._Pre_Game_Ready_Panel.transform, "READY", () => mMatchUI.instance.ClickMultiplayerReady());

        // The scrimmage's warm-up panel and the shooting drill's panel, shown by their modes; the debug panel.
        MatchController controller = Object.FindObjectOfType<MatchController>();
        controller._Scrim_UI = Kit.Obj("Scrim_UI", u);
        Button("Play_Scrim_Button", controller._Scrim_UI.transform, "PLAY", () => MatchController.instance.ClickPlayScrim());
        controller._Shooting_Mini_UI = Kit.Obj("Shooting_Mini_UI", u);
        Transform drill = controller._Shooting_Mini_UI.transform;
        Button("Even_Button", drill, "EVEN", () => MatchController.instance.SetStatsEven());
        Button("Shooter_Button", drill, "SHOOTER", () => MatchController.instance.SetStatsShooter());
        Button("Goalie_Button", drill, "GOALIE", () => MatchController.instance.SetStatsGoalie());
        Button("Back_Button", drill, "MAIN MENU", () => MatchController.instance.BackToMainMenu());
        // Debug panel: a ball-steal cheat and camera buttons labelled 5 to 25, each calling its
        // own MatchCamera setter.
        Transform debug = Kit.Obj("Debug", u).transform;
        Button("Steal_Ball_Button", debug, "STEAL", () => MatchController.instance.StealBallCheat());
        Button("Camera_5_Button", debug, "5", () => MatchCamera.instance.SetToFive());
        Button("Camera_10_Button", debug, "10", () => MatchCamera.instance.SetToTen());
        Button("Camera_15_Button", debug, "15", () => MatchCamera.instance.SetToFifteen());
        Button("Camera_20_Button", debug, "20", () => MatchCamera.instance.SetToTwenty());
        Button("Camera_25_Button", debug, "25", () => MatchCamera.instance.SetToTwentyFive());
        Kit.Add<SCREENSHOT>("Screenshot");

        // Pre-game player cards.
        ui._Player_Info_Obj = Kit.Obj("Player_Info", u);
        Transform info = ui._Player_Info_Obj.transform;
        ui._Player_Info_View = Kit.Point("Player_Info_View", info, Vector3.zero);
        // Ten cards: three middies, three attackers, three defenders and one goalie.
        ui._Middie_1_Info = Bulb("Middie_1_Info", info);
        ui._Middie_2_Info = Bulb("Middie_2_Info", info);
        ui._Middie_3_Info = Bulb("Middie_3_Info", info);
        ui._Attacker_1_Info = Bulb("Attacker_1_Info", info);
        ui._Attacker_2_Info = Bulb("Attacker_2_Info", info);
        ui._Attacker_3_Info = Bulb("Attacker_3_Info", info);
        ui._Defender_1_Info = Bulb("Defender_1_Info", info);
        ui._Defender_2_Info = Bulb("Defender_2_Info", info);
        ui._Defender_3_Info = Bulb("Defender_3_Info", info);
        ui._Goalie_Info = Bulb("Goalie_Info", info);

        ui._Shadow_Container = Kit.Obj("Shadow_Container", u);
        // Resources.Load returns null when no Shadow asset exists, and the as-cast gives null if
        // the asset is not a GameObject.
        ui._Shadow_Prefab = Resources.Load("Shadow") as GameObject;
        ui.obj_Filler = Kit.Obj("Filler", u);
        ui.prefab_STATS = Kit.Obj("Stats_Prefab", u);
        ui.prefab_STATS.AddComponent<mPlayerStatBlub>();
        // The stats template is deactivated after its mPlayerStatBlub is added, so it does not
        // show but keeps its component.
        ui.prefab_STATS.SetActive(false);

        // The coin markers carry Texts; the remaining Texts, Images and containers are the load's blank placeholders.
        ui._Coin_Text = Kit.Text("_Coin_Text", ui.transform).rectTransform;
        ui._Coin_Start = Kit.Text("_Coin_Start", ui.transform).rectTransform;
        ui._Coin_End = Kit.Text("_Coin_End", ui.transform).rectTransform;

        // Face-off countdown.
        mFaceOffUI faceOff = Kit.Add<mFaceOffUI>("FaceOffUI", canvas);
        faceOff._Container = Kit.Obj("Container", faceOff.transform);
        faceOff._Face_Off_Text = Kit.Text("Face_Off_Text", faceOff._Container.transform);

        // Shot / check / face-off meter.
        mVisualMeter meter = Kit.Add<mVisualMeter>("VisualMeter", canvas);
        meter._Base = Color.white;
        meter._Flash = Color.yellow;
        meter._Shot_Container = Kit.Obj("Shot_Container", meter.transform);
        Transform sc = meter._Shot_Container.transform;
        meter._Inner_Container = Kit.Add<RectTransform>("Inner_Container", sc);
        meter._Shot_Fill = Kit.Add<Image>("Shot_Fill", meter._Inner_Container);
        meter._Boarder = Kit.Add<Image>("Boarder", sc);
        meter._Shot_Top_Ref = Kit.Add<RectTransform>("Shot_Top_Ref", meter._Inner_Container);
        meter._Check_Addative_Obj = Kit.Add<RectTransform>("Check_Addative", meter._Inner_Container).gameObject;
        meter._Check_Addative_Obj.AddComponent<Image>();

        mUIShotRecticle recticle = Kit.Add<mUIShotRecticle>("ShotRecticle", canvas);
        recticle._Recticle = Kit.Obj("Recticle", recticle.transform);

        // On-screen sticks: the project's mJoysticks and the UltimateJoysticks the code reads by name.
        mUIInputController input = Kit.Add<mUIInputController>("UIInputController", canvas);
        Transform it = input.transform;
        // The mJoysticks get ids "L" and "R", each with a Knob Image child as its reference.
        input.left_Stick = Joystick("Left_Stick", it, "L");
        input.right_Stick = Joystick("Right_Stick", it, "R");
        input.Left_Stick_Ref_Background = Kit.Add<Image>("Left_Stick_Ref_Background", it);
        input.Left_Stick_Ref_Knob = Kit.Add<Image>("Left_Stick_Ref_Knob", input.Left_Stick_Ref_Background.transform);
        input.Right_Stick_Ref_Background = Kit.Add<Image>("Right_Stick_Ref_Background", it);
        input.Right_Stick_Ref_Knob = Kit.Add<Image>("Right_Stick_Ref_Knob", input.Right_Stick_Ref_Background.transform);
        input._L_Stick = Kit.Add<UltimateJoystick>("L_Joystick", it);
        // joystickName must match the strings sInputControl passes to
        // UltimateJoystick.GetPosition, "L_Joystick" and "R_Joystick".
        input._L_Stick.joystickName = "L_Joystick";
        input._R_Stick = Kit.Add<UltimateJoystick>("R_Joystick", it);
        input._R_Stick.joystickName = "R_Joystick";
        // mMatchUI holds the whole stick group as one GameObject, the input controller's object.
        ui._Joysticks = it.gameObject;
    }

    static mUIPlayerManagementBulb Bulb(string name, Transform parent)
    {
        return Kit.Add<mUIPlayerManagementBulb>(name, parent);
    }

    /// <summary>
    /// Puts an mJoystick on a new RectTransform object, sets its stick id and gives it a child Knob
    /// Image as joystick_Ref.
    /// </summary>
    static mJoystick Joystick(string name, Transform parent, string id)
    {
        RectTransform rt = Kit.Add<RectTransform>(name, parent);
        mJoystick j = rt.gameObject.AddComponent<mJoystick>();
        j.stick_ID = id;
        j.joystick_Ref = Kit.Add<Image>("Knob", rt);
        return j;
    }
}

/// <summary>
/// Scene content for the arena opened directly: the editor's saved data holds a created team, so on a data
/// folder without one this saves one as team creation would (roster, names, the first flag unlocked), after
/// GameController's Start (DM.InitData) and before the match builds its teams.
/// </summary>
public class EditorTeam : MonoBehaviour
{
    /// <summary>
    /// Returns at once when the saved data already marks a team as created, so existing data is
    /// left as it is.
    /// </summary>
    void Start()
    {
        if (mDataManager.instance.isTeamCreated()) return;
        mTeamData team = GameController.instance._Team_Data;
        team.GeneratePlayerData(500);
        // The chained assignment sets the name and the display name to the same string.
        team._Name = team._Display_Name = "Editor Team";
        team._Abbrevation = "EDT";
        // Also a chained assignment: the first icon's _ID becomes the team's flag and that id is
        // unlocked; GetAllIcons must hold at least one icon or the [0] index throws.
        mDataManager.instance.SetIconUnLocked(team._Team_Flag_ID = mDataManager.instance.GetAllIcons()[0]._ID, true);
        mDataManager.instance.SetTeamCreated();
        mDataManager.instance.UpdateTeamPositions();
        // Saving comes last, after the created flag is set and the positions are updated.
        mDataManager.instance.SaveTeamData();
    }
}
