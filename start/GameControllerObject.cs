// Scene content (stands in for the GameController object that Unity's scenes hold): the persistent
// GameController with its managers and their data (formations, colours, icons, uniform sets, headshots, sounds).
using System;
using System.IO;
using UnityEngine;

/// <summary>
/// Assembles the persistent GameController object. The root carries the GameController component,
/// each manager sits on its own child with its data items as further children, and named transforms
/// mark the render and face-off spots.
/// </summary>
public static class GameControllerObject
{
    /// <summary>
    /// Builds the GameController object (call it inside a scene build). If a live GameController
    /// already exists (menus -> arena), that one's object is returned and nothing is built.
    /// </summary>
    /// <summary>The mode set on the scene's GameController (its init_Game_Type field in the editor).</summary>
    public static GameController.GAME_TYPE InitGameType = GameController.GAME_TYPE.STANDARD;

    public static GameObject Build()
    {
        // When a GameController instance is alive, nothing below runs, so InitGameType and
        // teams.csv are read only on the first build.
        if (GameController.instance != null) return GameController.instance.gameObject;

        GameObject root = new GameObject("GameController");
        GameController gc = root.AddComponent<GameController>();
        // InitGameType is copied here, so it has to be set before Build is called; changing it
        // afterwards does not affect an existing GameController.
        gc.init_Game_Type = InitGameType;
        // File.ReadAllText throws if data/teams.csv is missing under AppContext.BaseDirectory. In
        // that case the root and its GameController, already created above, remain in the scene
        // with none of their managers.
        gc.csvTeamData = new TextAsset(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "data", "teams.csv")));
        gc.csvTeamData.name = "teams";
        // Only the formation and colour managers are stored on gc. The builders after them attach
        // their managers under root without returning them.
        gc._Formation_Manager = BuildFormations(root.transform);
        gc._Color_Manager = BuildColors(root.transform);
        BuildIcons(root.transform);
        BuildCustomizeSets(root.transform);
        BuildHeadshots(root.transform);
        BuildSounds(root.transform);
        // These three managers get no data here, only their own child objects.
        Child<mRandomNameGenerator>(root.transform, "RandomNameGenerator");
        Child<mTrainingManager>(root.transform, "TrainingManager");
        Child<mConnectionManager>(root.transform, "ConnectionManager");

        // Points are local to root. A positive x Euler angle pitches the view down, so both render
        // cameras sit behind the origin looking slightly down towards it.
        gc._Render_Camear_Single = Point(root.transform, "_Render_Camear_Single", new Vector3(0, 1.5f, -4), new Vector3(10, 0, 0));
        gc._Render_Camear_Double = Point(root.transform, "_Render_Camear_Double", new Vector3(0, 1.5f, -6), new Vector3(10, 0, 0));
        // The yaw of 180 turns the rendered player round to face -z, towards the cameras at z -4
        // and -6.
        gc._Render_Player_Single = Point(root.transform, "_Render_Player_Single", new Vector3(0, 0, 0), new Vector3(0, 180, 0));
        gc._Render_Card_Select = Point(root.transform, "_Render_Card_Select", new Vector3(0, 10, -10), new Vector3(30, 0, 0));
        // The two face-off spots sit at x -1 and x 1 and face each other: yaw 90 looks along +x
        // and yaw -90 looks along -x.
        gc.RV_FACEOFF_1 = Point(root.transform, "RV_FACEOFF_1", new Vector3(-1, 0, 0), new Vector3(0, 90, 0));
        gc.RV_FACEOFF_2 = Point(root.transform, "RV_FACEOFF_2", new Vector3(1, 0, 0), new Vector3(0, -90, 0));
        return root;
    }

    /// <summary>
    /// SetParent with worldPositionStays false keeps the new object's local transform at identity
    /// under parent. The method returns the added component rather than the GameObject.
    /// </summary>
    public static T Child<T>(Transform parent, string name) where T : Component
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(parent, false);
        return go.AddComponent<T>();
    }

    /// <summary>A blank asset (sprite, clip, material...) standing in for art and sound.</summary>
    public static T Blank<T>(string name) where T : UnityEngine.Object
    {
        // Passing true lets Activator use a non-public parameterless constructor. A type with no
        // parameterless constructor makes this throw MissingMethodException.
        T o = (T)Activator.CreateInstance(typeof(T), true);
        o.name = name;
        return o;
    }

    /// <summary>
    /// Position and Euler angles are set after SetParent(false), so both are relative to parent.
    /// </summary>
    public static Transform Point(Transform parent, string name, Vector3 position, Vector3 euler)
    {
        Transform t = new GameObject(name).transform;
        t.SetParent(parent, false);
        t.localPosition = position;
        t.localEulerAngles = euler;
        return t;
    }

    // ---------------------------------------------------------------- formations
    // Written as if team 0 attacked +x; Formation() negates x and sets yaw 270, since team 0 defends
    // the net at +x (Local_Net) and attacks -x (team 1 is mirrored by mFormation);
    // the field is x -51..51, z -27..27 (mConstants). Slot order: D1 D2 D3 M1 M2 M3 A1 A2 A3 G.
    static readonly float[] Full = { -30, -8, -32, 0, -30, 8, -2, -14, -2, 0, -2, 14, 28, -8, 32, 0, 28, 8, -40, 0 };

    /// <summary>
    /// Spreads or tightens the nine field slots of a Full-style array and leaves the goalie pair,
    /// indexes 18 and 19, untouched. p must hold at least 18 values.
    /// </summary>
    static float[] Shift(float dx, float dz, params float[] p)
    {
        // Works on a copy, so the shared Full array is never changed by a shift.
        float[] r = (float[])p.Clone();
        // Every slot moves dx along x. The middle slot of each trio (D2, M2, A2, where (i/2)%3 ==
        // 1) keeps its z, while outer slots move dz away from the centre line in the direction of
        // their own sign. For example, Shift(12, -2) turns D1 (-30, -8) into (-18, -6) and D2
        // (-32, 0) into (-20, 0). A z of 0 never moves, because Math.Sign(0) is 0.
        for (int i = 0; i < 18; i += 2) { r[i] += dx; r[i + 1] += (i / 2) % 3 == 1 ? 0 : dz * Math.Sign(r[i + 1]); }
        return r;
    }

    /// <summary>
    /// Four group roots are created, but the Midfield root receives no formations.
    /// </summary>
    static mFormationManager BuildFormations(Transform parent)
    {
        mFormationManager fm = Child<mFormationManager>(parent, "FormationManager");
        fm._Offense_Root = new GameObject("Offense"); fm._Offense_Root.transform.SetParent(fm.transform, false);
        fm._Defense_Root = new GameObject("Defense"); fm._Defense_Root.transform.SetParent(fm.transform, false);
        fm._Midfield_Root = new GameObject("Midfield"); fm._Midfield_Root.transform.SetParent(fm.transform, false);
        fm._Special_Root = new GameObject("Special"); fm._Special_Root.transform.SetParent(fm.transform, false);
        Transform o = fm._Offense_Root.transform, d = fm._Defense_Root.transform, s = fm._Special_Root.transform;

        // Offense_1 to Offense_5 share a forward shift of 12, with dz running -2, -1, 0, 1, 2.
        // Offense_1 is the narrowest, Offense_3 keeps Full's width and Offense_5 is the widest.
        for (int i = 1; i <= 5; i++) Formation(o, "Offense_" + i, "ALL", Shift(12, i - 3, Full));
        Formation(o, "Offensive_Clear_1", "ALL", Shift(6, 4, Full));
        Formation(o, "Fast_Break_Offense", "ALL", Shift(16, 2, Full));
        // A negative dx pulls the outfield slots back towards the team's own goalie, whose x is
        // not shifted.
        Formation(d, "Defense_1", "ALL", Shift(-12, -2, Full));
        Formation(d, "Defensive_Clear_1", "ALL", Shift(-6, 4, Full));
        Formation(d, "Fast_Break_Defense", "ALL", Shift(-14, -3, Full));

        // The face-off layout is copied from Full without Shift, so only the three midfield pairs
        // differ.
        float[] faceOff = (float[])Full.Clone();
        // Indexes 6 to 11 are M1, M2 and M3. M1 goes to (-1, 0) next to the centre, and M2 and M3
        // go to z -18 and 18 on the wings. After Formation negates x, M1 ends at local x 1.
        faceOff[6] = -1; faceOff[7] = 0; faceOff[8] = 0; faceOff[9] = -18; faceOff[10] = 0; faceOff[11] = 18;
        Formation(s, "Face_Off_1", "ALL", faceOff);
        Formation(s, "Fast_Break_Mini_Player", "ALL", Shift(14, 0, Full));
        Formation(s, "Fast_Break_Mini_AI", "ALL", Shift(-14, 0, Full));
        // Only the M1 slot gets a transform; the other nine fields stay null.
        Formation(s, "Shooting_Mini", "M1", Shift(14, 0, Full));
        Formation(s, "Just_Goalie", "G", Full);
        // A shift of -50 carries A1 from x 28 to -22 (local x 22 after negation). The goalie keeps
        // -40 because Shift never moves index 18.
        Formation(s, "Goalie_And_Point", "G A1", Shift(-50, 0, Full));
        // "".Split(' ') yields a single empty entry that matches no slot name, so every slot of
        // Empty stays null.
        Formation(s, "Empty", "", Full);
        // Passing_Training and Pass_Training receive identical positions under two names.
        Formation(s, "Passing_Training", "M1 A1 A2 A3", Shift(6, 0, Full));
        Formation(s, "Pass_Training", "M1 A1 A2 A3", Shift(6, 0, Full));
        Formation(s, "Movement_Practice", "M1", Full);
        Formation(s, "Target_Practice", "M1", Shift(14, 0, Full));
        return fm;
    }

    /// <summary>
    /// Slot i reads p[2i] and p[2i + 1], so this order must match Full's pairs and the field
    /// assignments in Formation.
    /// </summary>
    static readonly string[] Slots = { "D1", "D2", "D3", "M1", "M2", "M3", "A1", "A2", "A3", "G" };

    /// <summary>A Formation_Data named `name` whose listed slots ("ALL" = all ten) hold position transforms.</summary>
    static void Formation(Transform root, string name, string slots, float[] p)
    {
        // The Formation_Data child carries the formation's name both as its object name and in
        // _Name.
        Formation_Data f = Child<Formation_Data>(root, name);
        f._Name = name;
        Transform[] t = new Transform[10];
        for (int i = 0; i < 10; i++)
        {
            // "ALL" is matched exactly and is case-sensitive. Any other text is split on single
            // spaces, and names not in Slots are ignored.
            if (slots != "ALL" && Array.IndexOf(slots.Split(' '), Slots[i]) < 0) continue;
            // x is negated, y is fixed at 0, z is kept and every slot faces yaw 270. For example,
            // D1 of Full (-30, -8) lands at local (30, 0, -8).
            t[i] = Point(f.transform, Slots[i], new Vector3(-p[i * 2], 0, p[i * 2 + 1]), new Vector3(0, 270, 0));
        }
        // Skipped slots leave their array entry null, which is what these fields receive.
        f.Defender_1 = t[0]; f.Defender_2 = t[1]; f.Defender_3 = t[2];
        f.Midfielder_1 = t[3]; f.Midfielder_2 = t[4]; f.Midfielder_3 = t[5];
        f.Attacker_1 = t[6]; f.Attacker_2 = t[7]; f.Attacker_3 = t[8];
        f.Goalie = t[9];
        // Empty slots stay None, as the scene file holds them (mFormation tethers, and mTeam places a player at, every set slot).
        EngineLoop.AsSerialized(f);
    }

    // ---------------------------------------------------------------- colours
    static readonly string[] ColorNames = { "White", "Black", "Red", "Navy", "Royal", "Gold", "Forest", "Orange", "Purple", "Maroon", "Teal", "Silver" };
    /// <summary>
    /// Read in parallel with ColorNames, so both arrays need the same length and order.
    /// </summary>
    static readonly string[] ColorHex = { "FFFFFF", "111111", "B91C1C", "1E3A8A", "2563EB", "F59E0B", "047857", "EA580C", "6D28D9", "7C2D12", "0F766E", "9CA3AF" };

    static mColorSetManager BuildColors(Transform parent)
    {
        mColorSetManager cm = Child<mColorSetManager>(parent, "ColorSetManager");
        // Each colour becomes an mColorData child and is added to _Colors in array order, so list
        // indexes follow ColorNames.
        for (int i = 0; i < ColorNames.Length; i++)
        {
            mColorData c = Child<mColorData>(cm.transform, "Color_" + ColorNames[i]);
            c._Name = ColorNames[i];
            c._Color = mConstants.hexToColor(ColorHex[i]);
            // The first four colours (White, Black, Red, Navy) are free; the other eight cost 100.
            c._Cost = i < 4 ? 0 : 100;
            cm._Colors.Add(c);
        }
        // These defaults are indexes into _Colors: 0 is White, 3 is Navy and 5 is Gold.
        cm._Default_Base = 0; cm._Default_Primary = 3; cm._Default_Secondary = 5;
        for (int i = 0; i < 3; i++)
        {
            mColorSet set = Child<mColorSet>(cm.transform, "ColorSet_" + i);
            // Set 0 is the default. Costs rise by 250 per set: 0, 250, 500.
            set._Name = "Set " + (i + 1); set.UNIQUE_ID = "COLOR_SET_" + i; set.isDefault = i == 0; set._Cost = i * 250;
            // Set i takes colours 3i to 3i+2, so set 0 gets White, Black and Red, set 1 gets Navy,
            // Royal and Gold, and set 2 gets Forest, Orange and Purple. The modulo keeps the index
            // inside the 12 colours. Color values are added, not the mColorData objects.
            for (int k = 0; k < 3; k++) set._Colors.Add(cm._Colors[(i * 3 + k) % cm._Colors.Count]._Color);
            cm._Color_Sets.Add(set);
        }
        return cm;
    }

    // ---------------------------------------------------------------- icons (flag ids used by data/teams.csv)
    public static readonly string[] IconIds = { "HERON_1", "LEOPARD_1", "GRIFFON_1", "WOLF_1", "HAWK_1", "BEAR_1", "SHARK_1", "STAG_1", "FALCON_1", "FOX_1", "RAM_1", "OWL_1" };

    /// <summary>
    /// Icons are added to _All_Icons in IconIds order.
    /// </summary>
    static void BuildIcons(Transform parent)
    {
        mIconManager im = Child<mIconManager>(parent, "IconManager");
        for (int i = 0; i < IconIds.Length; i++)
        {
            mIconData icon = Child<mIconData>(im.transform, "Icon_" + IconIds[i]);
            icon._ID = IconIds[i];
            // The first letter is kept, and the rest is lowercased with the last two characters
            // dropped. For example, "HERON_1" becomes "H" + "eron" = "Heron". Each id needs at
            // least three characters and a two-character suffix.
            icon._DISPLAY_NAME = IconIds[i].Substring(0, 1) + IconIds[i].Substring(1, IconIds[i].Length - 3).ToLowerInvariant();
            icon._Image = Blank<Sprite>("flag_" + IconIds[i]);
            // Only the first two icons, HERON_1 and LEOPARD_1, are free; the rest cost 150.
            icon._Cost = i < 2 ? 0 : 150;
            im._All_Icons.Add(icon);
        }
    }

    // ---------------------------------------------------------------- uniform sets (indexes 0..3; _DEFAULT_SET = 2)
    static void BuildCustomizeSets(Transform parent)
    {
        mCustomizeDataManager cd = Child<mCustomizeDataManager>(parent, "CustomizeDataManager");
        // 2 is the index of "Plain" in AddSets' style order, the same in every part's list.
        cd._DEFAULT_SET = 2;
        AddSets(cd, cd._Helmet_Sets, mCustomizeSetData._EQUIPMENT_TYPE.HELM, "Helmet");
        AddSets(cd, cd._Upper_Sets, mCustomizeSetData._EQUIPMENT_TYPE.UPPER, "Jersey");
        AddSets(cd, cd._Lower_Sets, mCustomizeSetData._EQUIPMENT_TYPE.LOWER, "Shorts");
        AddSets(cd, cd._Stick_Sets, mCustomizeSetData._EQUIPMENT_TYPE.STICK, "Stick");
    }

    static void AddSets(mCustomizeDataManager cd, System.Collections.Generic.List<mCustomizeSetData> list, mCustomizeSetData._EQUIPMENT_TYPE type, string label)
    {
        // This order fixes each set's index in its list: 0 Classic, 1 Stripe, 2 Plain, 3 Bold.
        string[] styles = { "Classic", "Stripe", "Plain", "Bold" };
        for (int i = 0; i < styles.Length; i++)
        {
            mCustomizeSetData set = Child<mCustomizeSetData>(cd.transform, label + "_" + styles[i]);
            set._Type = type;
            // Concatenating the enum writes its name, giving ids such as "HELM_0" or "STICK_3".
            set._ID = type + "_" + i;
            set._Name = styles[i] + " " + label;
            set._Reference_Material = Blank<Material>(label + "_" + styles[i]);
            // Bold is the only set with a price (200) and the only one not unlocked by default.
            set._Cost = i == 3 ? 200 : 0;
            set.UNLOCKED_DEFAULT = i < 3;
            list.Add(set);
        }
    }

    // ---------------------------------------------------------------- headshots
    static void BuildHeadshots(Transform parent)
    {
        mHeadshotManager hm = Child<mHeadshotManager>(parent, "HeadshotManager");
        hm._Bronze = Blank<Sprite>("card_bronze"); hm._Silver = Blank<Sprite>("card_silver"); hm._Gold = Blank<Sprite>("card_gold");
        hm._Platinum = Blank<Sprite>("card_platinum"); hm._Diamond = Blank<Sprite>("card_diamond");
        hm.half_Bronze = Blank<Sprite>("half_bronze"); hm.half_Silver = Blank<Sprite>("half_silver"); hm.half_Gold = Blank<Sprite>("half_gold");
        hm.half_Platinum = Blank<Sprite>("half_platinum"); hm.half_Diamond = Blank<Sprite>("half_diamond");
        // Four heads, four hair styles and three beards.
        for (int i = 0; i < 4; i++) hm._Head_Table_.Add(Blank<Sprite>("head_" + i));
        for (int i = 0; i < 4; i++) hm._Hair_Table.Add(Blank<Sprite>("hair_" + i));
        for (int i = 0; i < 3; i++) hm._Beard_Table.Add(Blank<Sprite>("beard_" + i));
        // The four hair colours available to _Color_Table, in this order.
        hm._Color_Table.Add(mConstants.hexToColor("2B1B10"));
        hm._Color_Table.Add(mConstants.hexToColor("6B4423"));
        hm._Color_Table.Add(mConstants.hexToColor("D4B36A"));
        hm._Color_Table.Add(mConstants.hexToColor("111111"));
    }

    // ---------------------------------------------------------------- sounds (blank clips)
    static void BuildSounds(Transform parent)
    {
        mSoundManager sm = Child<mSoundManager>(parent, "SoundManager");
        // The AudioListener sits on the sound manager's own object.
        sm._Audio_Listner = sm.gameObject.AddComponent<AudioListener>();
        // Each AudioSource gets its own child object, so the four sources can play at the same
        // time.
        sm._Background_1 = Child<AudioSource>(sm.transform, "Background_1");
        sm._Background_2 = Child<AudioSource>(sm.transform, "Background_2");
        sm._SFX_Source = Child<AudioSource>(sm.transform, "SFX");
        sm._Goalie_Source = Child<AudioSource>(sm.transform, "Goalie");
        sm._Main_Menu_Theme = Blank<AudioClip>("main_menu_theme");
        sm._Crowd_Loop = Blank<AudioClip>("crowd_loop"); sm._Crowd_Miss = Blank<AudioClip>("crowd_miss");
        sm._Pass_Sfx = Blank<AudioClip>("pass"); sm._Shot_Sfx = Blank<AudioClip>("shot");
        sm._Hit_Goal_Sfx = Blank<AudioClip>("hit_goal"); sm._Hit_Goal_Frame_Sfx = Blank<AudioClip>("hit_goal_frame");
        sm._Poke_Sfx = Blank<AudioClip>("poke"); sm._FaceOff_Whistle = Blank<AudioClip>("whistle");
        sm._Goalie_Side_Left = Blank<AudioClip>("goalie_side_left"); sm._Goalie_Side_Right = Blank<AudioClip>("goalie_side_right");
        sm._Goalie_Top_Left = Blank<AudioClip>("goalie_top_left"); sm._Goalie_Top_Right = Blank<AudioClip>("goalie_top_right");
        sm._Goalie_Top_Center = Blank<AudioClip>("goalie_top_center"); sm._Goalie_X = Blank<AudioClip>("goalie_x");
        // Each of these five lists gets two clips, suffixed _0 and _1.
        for (int i = 0; i < 2; i++)
        {
            sm._Crowd_Score.Add(Blank<AudioClip>("crowd_score_" + i));
            sm._Crowd_Chanting.Add(Blank<AudioClip>("crowd_chant_" + i));
            sm._Check_Sfx.Add(Blank<AudioClip>("check_" + i));
            sm._Face_Off_Chants.Add(Blank<AudioClip>("faceoff_chant_" + i));
            sm._Net_Hits.Add(Blank<AudioClip>("net_hit_" + i));
        }
    }
}
