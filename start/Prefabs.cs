// Host part: the prefabs that Unity's Resources folder and Photon would hold ("Player", "Ball", sticks, "Target",
// "NetworkPlayer", "NetworkBall", the arena's shadow), built once with no lifecycle, plus small scene-building helpers.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;

/// <summary>Small helpers the scene builders share: plain objects, UI leaves, blank art.</summary>
public static class Kit
{
    /// <summary>
    /// Omitting the position places the new object at its parent's origin, or at the world origin
    /// when it has no parent.
    /// </summary>
    public static GameObject Obj(string name, Transform parent = null) { return Obj(name, parent, Vector3.zero); }

    public static GameObject Obj(string name, Transform parent, Vector3 localPosition)
    {
        GameObject go = new GameObject(name);
        // Passing false keeps local values instead of the world pose, so the localPosition set
        // next is measured in the parent's space; with no parent it is simply the world position.
        if (parent != null) go.transform.SetParent(parent, false);
        go.transform.localPosition = localPosition;
        return go;
    }

    /// <summary>
    /// Returns the new component rather than its object; callers that need the GameObject go
    /// through .gameObject, as the billboard in the demos scene does.
    /// </summary>
    public static T Add<T>(string name, Transform parent = null) where T : Component
    {
        return Obj(name, parent).AddComponent<T>();
    }

    /// <summary>
    /// An empty marker whose Transform is all callers keep, used for stick points, look targets and
    /// tackle centres.
    /// </summary>
    public static Transform Point(string name, Transform parent, Vector3 localPosition)
    {
        return Obj(name, parent, localPosition).transform;
    }

    public static Text Text(string name, Transform parent, string text = "")
    {
        Text t = Add<Text>(name, parent);
        t.text = text;
        return t;
    }

    /// <summary>
    /// A blank 64×64 texture cut as one full-size sprite with its pivot in the centre; texture and
    /// sprite carry the same name.
    /// </summary>
    public static Sprite Sprite(string name)
    {
        Texture2D tex = new Texture2D(64, 64) { name = name };
        Sprite s = UnityEngine.Sprite.Create(tex, new Rect(0, 0, 64, 64), new Vector2(0.5f, 0.5f));
        s.name = name;
        return s;
    }

    /// <summary>
    /// Every call makes a distinct Material, so two calls with the same name give two separate
    /// objects that only share the name.
    /// </summary>
    public static Material Mat(string name) { return new Material() { name = name }; }

    /// <summary>An athlete's model with the hands the stick is parented to (by handedness), its StickControl and PlayerControl.</summary>
    public static StickControl Athlete(GameObject go)
    {
        GameObject model = Obj("Model", go.transform);
        StickControl stickControl = go.AddComponent<StickControl>();
        stickControl.LeftHand = Obj("LeftHand", model.transform, new Vector3(-0.3f, 1.1f, 0.2f));
        stickControl.RightHand = Obj("RightHand", model.transform, new Vector3(0.3f, 1.1f, 0.2f));
        // PlayerControl's playerBehaviour is read from the object, so PlayerBehaviour has to be
        // added before this call, or GetComponent finds none and the field is null; Player adds it
        // just before calling Athlete.
        go.AddComponent<PlayerControl>().playerBehaviour = go.GetComponent<PlayerBehaviour>();
        return stickControl;
    }

    /// <summary>TransformControl: the hand sockets a stick copies its offset from when linked to a player.</summary>
    public static TransformControl StickSockets()
    {
        TransformControl tc = Add<TransformControl>("TransformControl");
        // Both cradling sockets sit 0.05 up and both no-cradle sockets 0.1 up, so left and right
        // differ only by which socket a stick copies.
        tc.StickTransformLeftHand = Obj("StickTransformLeftHand", tc.transform, new Vector3(0f, 0.05f, 0f));
        tc.StickTransformRightHand = Obj("StickTransformRightHand", tc.transform, new Vector3(0f, 0.05f, 0f));
        tc.StickTransformNoCradleLeft = Obj("StickTransformNoCradleLeft", tc.transform, new Vector3(0f, 0.1f, 0f));
        tc.StickTransformNoCradleRight = Obj("StickTransformNoCradleRight", tc.transform, new Vector3(0f, 0.1f, 0f));
        return tc;
    }

    /// <summary>
    /// Makes count labels named name_0 to name_{count-1}, each showing "-"; for example
    /// Texts("Score", p, 3) gives Score_0, Score_1 and Score_2, and a count of 0 gives an empty
    /// list.
    /// </summary>
    public static List<Text> Texts(string name, Transform parent, int count)
    {
        List<Text> list = new List<Text>();
        for (int i = 0; i < count; i++) list.Add(Text(name + "_" + i, parent, "-"));
        return list;
    }
}

public static class Prefabs
{
    public static void RegisterAll()
    {
        EngineLoop.Build(() =>
        {
            // One builder serves both the local and the network version of each prefab; the flag
            // only adds the Photon pieces.
            Resources.Register("Player", Player("Player", false));
            Resources.Register("NetworkPlayer", Player("NetworkPlayer", true));
            Resources.Register("Ball", Ball("Ball", false));
            Resources.Register("NetworkBall", Ball("NetworkBall", true));
            // The length is how far up the model the stick's Ball_Point sits, so the three stick
            // prefabs differ only in that height and their material name.
            Resources.Register("Stick", Stick("Stick", 1.1f));
            Resources.Register("Long_Stick", Stick("Long_Stick", 1.8f));
            Resources.Register("Goalie_Stick", Stick("Goalie_Stick", 1.3f));
            Resources.Register("Target", Target());
            Resources.Register("Shadow", Shadow());
            Resources.Register("Demo_Instanced", DemoInstanced());
            Resources.Register("Shield_Bullet", ShieldBullet());
        });
    }

    /// <summary>
    /// A field athlete: mPlayerControl with its body (Rigidbody, NavMeshAgent, capsule, ball trigger box), the
    /// locomotion components it reads (PlayerControl, PlayerBehaviour, StickControl, Animator), the stick
    /// reference points, a four-slot uniform mesh (upper, lower, unused, head) and the jersey number meshes.
    /// </summary>
    static GameObject Player(string name, bool network)
    {
        GameObject go = new GameObject(name);
        go.tag = "mPlayer";
        Transform t = go.transform;

        Rigidbody rb = go.AddComponent<Rigidbody>();
        // Kinematic and without gravity, the body is not moved by forces; the NavMeshAgent and
        // mPlayerControl place it.
        rb.isKinematic = true;
        rb.useGravity = false;
        CapsuleCollider cap = go.AddComponent<CapsuleCollider>();
        cap.height = 1.8f;
        cap.radius = 0.4f;
        // With height 1.8 and centre 0.9 the capsule runs from y 0 to y 1.8, so the object's
        // origin is at the feet.
        cap.center = new Vector3(0f, 0.9f, 0f);
        BoxCollider ballBox = go.AddComponent<BoxCollider>();
        ballBox.isTrigger = true;
        ballBox.center = new Vector3(0f, 1f, 0.3f);
        // The trigger spans x −0.6 to 0.6, y 0 to 2 and z −0.4 to 1.0, so it reaches one unit
        // ahead of the player.
        ballBox.size = new Vector3(1.2f, 2f, 1.4f);
        NavMeshAgent agent = go.AddComponent<NavMeshAgent>();
        agent.speed = 6f;
        Animator anim = go.AddComponent<Animator>();
        anim.runtimeAnimatorController = Clips();
        PlayerBehaviour behaviour = go.AddComponent<PlayerBehaviour>();
        go.AddComponent<PlayerConfig>();

        StickControl stickControl = Kit.Athlete(go);
        // The model is found again as the left hand's parent, which holds only because Athlete
        // puts both hands under its Model object.
        GameObject model = stickControl.LeftHand.transform.parent.gameObject, leftHand = stickControl.LeftHand;

        mPlayerControl mpc = go.AddComponent<mPlayerControl>();
        mpc.rBody = rb;
        mpc.NM_Agent = agent;
        mpc._Animator = anim;
        mpc._Collider = cap;
        mpc._Ball_Collider = ballBox;
        mpc.Model_Obj = model;
        mpc.stick_Point = Kit.Point("Stick_Point", t, new Vector3(0.3f, 1.1f, 0.4f));
        mpc._Tackle_Center = Kit.Point("Tackle_Center", t, new Vector3(0f, 1f, 0.6f));
        mpc.Left_Hand_IK_Target = leftHand.transform;

        mStickPointManager points = Kit.Add<mStickPointManager>("Stick_Points", t);
        Transform pt = points.transform;
        points.Idle = Kit.Point("Idle", pt, new Vector3(0.3f, 1.2f, 0.3f));
        points.Left = Kit.Point("Left", pt, new Vector3(-0.4f, 1.4f, 0.2f));
        points.Left_Forward = Kit.Point("Left_Forward", pt, new Vector3(-0.3f, 1.5f, 0.6f));
        points.Right = Kit.Point("Right", pt, new Vector3(0.5f, 1.4f, 0.2f));
        points.Right_Forward = Kit.Point("Right_Forward", pt, new Vector3(0.4f, 1.5f, 0.6f));
        points.Back = Kit.Point("Back", pt, new Vector3(0.4f, 1.6f, -0.4f));
        points.Shooting_1 = Kit.Point("Shooting_1", pt, new Vector3(0.5f, 1.8f, -0.3f));
        points.Defense_Idle = Kit.Point("Defense_Idle", pt, new Vector3(0f, 1.3f, 0.6f));
        mpc.stick_Point_References = points;

        SkinnedMeshRenderer body = model.AddComponent<SkinnedMeshRenderer>();
        Material[] mats = new Material[4];
        // The material index follows this slot order, so a reader that picks a slot by index gets
        // the matching material.
        string[] slots = { "Upper", "Lower", "Skin", "Head" };
        for (int i = 0; i < 4; i++)
        {
            mats[i] = Kit.Mat("Uniform_" + slots[i]);
            // Each slot starts white, with its red and green mask colours at their defaults.
            mats[i].SetColor("_BaseColor", Color.white);
            mats[i].SetColor("_RED_Mask_Color", Color.red);
            mats[i].SetColor("_GREEN_Mask_Color", Color.green);
        }
        body.sharedMaterials = mats;
        mpc._Skinned_Mesh = body;
        mpc._Front_Number = Number("Front_Number", model.transform);
        mpc._Front_Number_Left = Number("Front_Number_Left", model.transform);
        mpc._Front_Number_Right = Number("Front_Number_Right", model.transform);
        mpc._Back_Number = Number("Back_Number", model.transform);
        mpc._Back_Number_Left = Number("Back_Number_Left", model.transform);
        mpc._Back_Number_Right = Number("Back_Number_Right", model.transform);

        IKControl ik = go.AddComponent<IKControl>();
        ik.ikActive = true;
        ik._Control = mpc;

        // For a local player the PhotonView and network character fields are left unset.
        if (network)
        {
            PhotonView view = go.AddComponent<PhotonView>();
            mNetworkCharacter nc = go.AddComponent<mNetworkCharacter>();
            mpc._Photon_View = view;
            mpc._Network_Character = nc;
        }
        return go;
    }

    /// <summary>
    /// The athlete's animator controller: only the clips that carry events, each named after the trigger that
    /// starts it. The shot and pass release (Event_Release_Ball) and the poke (PokeEvent) come 0.15 s in, the
    /// lead that shots and passes are timed with (their _Time_Stamp). The hard cut state holds AnimatorStateBehaveHardCut.
    /// </summary>
    static RuntimeAnimatorController Clips()
    {
        // The controller is built on the first call and cached in s_Clips, so Player and
        // NetworkPlayer share one controller.
        if (s_Clips != null) return s_Clips;
        var clips = new List<AnimationClip> { HardCutClip() };
        foreach (string n in new[] { "Shoot45", "SideArm", "UnderArm", "Shoot90", "Shoot135", "PassA", "Poke" })
            clips.Add(new AnimationClip { name = n, events = new[] { new AnimationEvent { functionName = n == "Poke" ? "PokeEvent" : "Event_Release_Ball", time = 0.15f } } });
        return s_Clips = new RuntimeAnimatorController { name = "Athlete", animationClips = clips.ToArray() };
    }
    static RuntimeAnimatorController s_Clips;
    /// <summary>
    /// Each call builds a fresh 0.5 s clip holding its own AnimatorStateBehaveHardCut instance.
    /// </summary>
    public static AnimationClip HardCutClip() { return new AnimationClip { name = "HardCut", length = 0.5f, behaviours = new StateMachineBehaviour[] { new AnimatorStateBehaveHardCut() } }; }

    static SkinnedMeshRenderer Number(string name, Transform parent)
    {
        SkinnedMeshRenderer r = Kit.Add<SkinnedMeshRenderer>(name, parent);
        // Each number renderer gets a material named after itself: three on the front and three on
        // the back of the model.
        r.sharedMaterial = Kit.Mat(name);
        return r;
    }

    /// <summary>The ball: tagged "Ball" for the score triggers, a body that physics and the ball states drive.</summary>
    static GameObject Ball(string name, bool network)
    {
        GameObject go = new GameObject(name);
        go.tag = "Ball";
        Rigidbody rb = go.AddComponent<Rigidbody>();
        // Kinematic and without gravity, like the athlete, so only code moves the ball, not
        // forces.
        rb.isKinematic = true;
        rb.useGravity = false;
        SphereCollider sphere = go.AddComponent<SphereCollider>();
        sphere.radius = 0.1f;
        go.AddComponent<MeshRenderer>().sharedMaterial = Kit.Mat("Ball");
        mBall ball = go.AddComponent<mBall>();
        ball.rBody = rb;
        // The shadow is a UI Image on a child of the ball, so it follows the ball's transform.
        ball._Shadow = Kit.Add<Image>("Ball_Shadow", go.transform);
        if (network)
        {
            PhotonView view = go.AddComponent<PhotonView>();
            mNetworkBall nb = go.AddComponent<mNetworkBall>();
            ball.network_View = view;
            ball.networkBall = nb;
        }
        return go;
    }

    /// <summary>A stick: the ball point in its head, the two hand sockets and the mesh that takes the stick colours.</summary>
    static GameObject Stick(string name, float length)
    {
        GameObject go = new GameObject(name);
        mStick stick = go.AddComponent<mStick>();
        GameObject model = Kit.Obj("Model", go.transform);
        model.AddComponent<MeshRenderer>().sharedMaterial = Kit.Mat(name);
        stick.Model_Obj = model;
        // Every point lies on the model's up axis. The hands stay 0.4 apart at 0.2 and 0.6
        // whatever the length, so on Long_Stick the ball point is 1.8 − 0.6 = 1.2 above the L_Hand
        // point.
        stick.Ball_Point = Kit.Point("Ball_Point", model.transform, new Vector3(0f, length, 0f));
        stick.r_Hand = Kit.Point("R_Hand", model.transform, new Vector3(0f, 0.2f, 0f));
        stick._l_Hand = Kit.Point("L_Hand", model.transform, new Vector3(0f, 0.6f, 0f));
        return go;
    }

    static GameObject Target()
    {
        GameObject go = new GameObject("Target");
        go.AddComponent<MeshRenderer>().sharedMaterial = Kit.Mat("Target");
        // A trigger sphere reports overlaps but does not block bodies.
        go.AddComponent<SphereCollider>().isTrigger = true;
        return go;
    }

    static GameObject Shadow()
    {
        GameObject go = new GameObject("Shadow");
        go.AddComponent<Image>();
        return go;
    }

    /// <summary>The cube SimpleGPUInstancingExample scatters (its MeshRenderer takes a property block).</summary>
    static GameObject DemoInstanced()
    {
        GameObject go = new GameObject("Demo_Instanced");
        // Kit.Mat makes a new object each call, so this "Instanced" material is a different object
        // from the one DemosScene gives the instancing example.
        go.AddComponent<MeshRenderer>().sharedMaterial = Kit.Mat("Instanced");
        return go;
    }

    /// <summary>The ball ForceShieldShootBall fires: a body that flies straight and removes itself after its lifetime.</summary>
    static GameObject ShieldBullet()
    {
        GameObject go = new GameObject("Shield_Bullet");
        Rigidbody rb = go.AddComponent<Rigidbody>();
        // Not kinematic but without gravity, the bullet keeps the velocity it is given and flies
        // straight.
        rb.useGravity = false;
        go.AddComponent<SphereCollider>().radius = 0.2f;
        go.AddComponent<MeshRenderer>().sharedMaterial = Kit.Mat("Bullet");
        // The lifetime of 5 is how long ForceShieldDestroyBall leaves the bullet before removing
        // it.
        go.AddComponent<ValraTix.ForceShieldDestroyBall>().lifetime = 5f;
        return go;
    }
}
