// Host part: the locomotion test bed scene (GameplaySimulation with three players, the keyboard and stick
// input, the global switches and the follow camera), as its Unity scene would hold it.
using UnityEngine;

public static class TestbedScene
{
    /// <summary>
    /// Runs as scene 2 when loaded. The ball and target are built first because each player's
    /// sPlayerControl keeps them, and the players array must be filled before the follow camera
    /// takes players[0].
    /// </summary>
    public static void Build()
    {
        GameObject ball = Kit.Obj("Ball", null, new Vector3(-6f, 0.1f, 0f));
        // The ball's centre is at height 0.1, equal to the collider radius, so the sphere's lowest
        // point sits at y 0.
        ball.AddComponent<SphereCollider>().radius = 0.1f;
        GameObject target = Kit.Obj("Target", null, new Vector3(-10f, 0f, 0f));

        // Stick sockets (TransformControl) and the input/UI singletons the players read.
        Kit.StickSockets();
        Kit.Add<GlobalControl>("GlobalControl").playersCanHardTurn = true;   // the stick flip reaches PlayerControl.HardCut
        Kit.Add<sInputControl>("InputControls");
        sUIControl uiControl = Kit.Add<sUIControl>("UIControl");
        uiControl._Direction_Text = Kit.Text("Direction_Text", uiControl.transform);
        uiControl._Off_Velocity_Text = Kit.Text("Off_Velocity_Text", uiControl.transform);
        uiControl._Ball_Direction_Text = Kit.Text("Ball_Direction_Text", uiControl.transform);
        // The name is set after the component is added. If Awake has already run with an empty
        // name, UltimateJoystick.Named still finds the stick by scanning the scene. These names
        // are what the `stick` command's first word must match.
        Kit.Add<UltimateJoystick>("L_Joystick").joystickName = "L_Joystick";
        Kit.Add<UltimateJoystick>("R_Joystick").joystickName = "R_Joystick";

        GameplaySimulation sim = Kit.Add<GameplaySimulation>("GameplaySimulation");
        sim.players = new GameObject[3];
        // The z offset (i - 1) * 3 places players 1 to 3 at z -3, 0 and 3, in a line across x 0,
        // with the ball at x -6 and the target at x -10.
        for (int i = 0; i < 3; i++) sim.players[i] = Player("Player_" + (i + 1), new Vector3(0f, 0f, (i - 1) * 3f), ball, target);

        Kit.Add<KeyboardControl>("KeyboardControl");
        Kit.Add<InputControl>("InputControl");

        GameObject cam = Kit.Obj("Main Camera");
        cam.tag = "MainCamera";
        cam.AddComponent<Camera>();
        cam.AddComponent<AudioListener>();
        // The camera follows Player_1, the one at z -3.
        cam.AddComponent<sCamera>()._Target = sim.players[0].transform;
    }

    /// <summary>A test-bed athlete: the locomotion components, its hands, stick and the stick pose references.</summary>
    static GameObject Player(string name, Vector3 position, GameObject ball, GameObject target)
    {
        GameObject go = Kit.Obj(name, null, position);
        // A yaw of 270 degrees turns the player's forward from +z to -x, so every player faces the
        // ball and the target.
        go.transform.eulerAngles = new Vector3(0f, 270f, 0f);
        Animator anim = go.AddComponent<Animator>();
        anim.SetBool("CodeControlledRootMotion", true);   // the controller's default: sPlayerControl moves the player
        anim.runtimeAnimatorController = new RuntimeAnimatorController { name = "Athlete", animationClips = new[] { Prefabs.HardCutClip() } };
        go.AddComponent<PlayerBehaviour>();
        go.AddComponent<PlayerConfig>();
        go.AddComponent<CapsuleCollider>();

        GameObject rightHand = Kit.Athlete(go).RightHand;

        sPlayerControl s = go.AddComponent<sPlayerControl>();
        Transform refs = Kit.Obj("Stick_Refs", go.transform).transform;
        // The stick hangs at the right hand's origin, so it moves with the hand.
        s._Stick = Kit.Point("Stick", rightHand.transform, Vector3.zero);
        s._Stick.gameObject.AddComponent<MeshRenderer>().sharedMaterial = Kit.Mat("Stick");
        // Pose layout: left poses take negative x and right poses positive x, with mirrored ±40
        // roll. Forward poses add z and a -30 pitch, and the back pose sits at negative z. Because
        // all poses are under Stick_Refs, a child of the player, they turn with the player.
        s._Stick_Idle_Ref = Ref("Idle", refs, new Vector3(0.3f, 1.2f, 0.3f), new Vector3(0f, 0f, 10f));
        s._Stick_Left_Ref = Ref("Left", refs, new Vector3(-0.4f, 1.4f, 0.2f), new Vector3(0f, 0f, 40f));
        s._Stick_Left_Forward_Ref = Ref("Left_Forward", refs, new Vector3(-0.3f, 1.5f, 0.6f), new Vector3(-30f, 0f, 40f));
        s._Stick_Right_Ref = Ref("Right", refs, new Vector3(0.5f, 1.4f, 0.2f), new Vector3(0f, 0f, -40f));
        s._Stick_Right_Forward_Ref = Ref("Right_Forward", refs, new Vector3(0.4f, 1.5f, 0.6f), new Vector3(-30f, 0f, -40f));
        s._Stick_Back_Ref = Ref("Back", refs, new Vector3(0.4f, 1.6f, -0.4f), new Vector3(40f, 0f, 0f));
        s._Ball = ball;
        s._Target = target;
        return go;
    }

    static Transform Ref(string name, Transform parent, Vector3 pos, Vector3 euler)
    {
        Transform t = Kit.Point(name, parent, pos);
        // The rotation is set as local Euler angles, so `euler` is relative to `parent`, not to
        // the world.
        t.localEulerAngles = euler;
        return t;
    }
}
