// Host part: the demos scene: one object for each vendor example script, with the fields each needs, as the
// examples' own Unity scenes would hold them.
using UnityEngine;
using UnityEngine.UI;

public static class DemosScene
{
    public static void Build()
    {
        // Camera at z = -10 looking at the shield; the pixellation example sits on it (OnRenderImage needs a Camera).
        GameObject cam = Kit.Obj("Main Camera", null, new Vector3(0f, 1f, -10f));
        cam.tag = "MainCamera";
        cam.AddComponent<Camera>();
        cam.AddComponent<AudioListener>();
        Material pixel = Kit.Mat("Pixellate");
        pixel.mainTexture = new Texture2D(64, 64) { name = "Pixellate_Main" };
        cam.AddComponent<PostProcessExample>().PostProcessMat = pixel;

        Kit.Obj("SimpleMove", null, new Vector3(-6f, 1f, 0f)).AddComponent<SimpleMoveExample>();

        SimpleGPUInstancingExample instancing = Kit.Add<SimpleGPUInstancingExample>("GPUInstancing");
        instancing.transform.position = new Vector3(20f, 0f, 20f);
        instancing.Prefab = ((GameObject)Resources.Load("Demo_Instanced")).transform;
        instancing.InstancedMaterial = Kit.Mat("Instanced");

        GameObject wheel = Kit.Obj("Wheel", null, new Vector3(6f, 1f, 0f));
        Rigidbody wheelBody = wheel.AddComponent<Rigidbody>();
        wheelBody.useGravity = false;
        wheel.AddComponent<SphereCollider>();
        MeshRenderer motion = wheel.AddComponent<MeshRenderer>();
        motion.sharedMaterial = Kit.Mat("Wheel_Motion");
        ExampleWheelController wc = wheel.AddComponent<ExampleWheelController>();
        wc.acceleration = 10f;
        wc.motionVectorRenderer = motion;

        GameObject mask = Kit.Obj("SpriteMask", null, new Vector3(-3f, 3f, 0f));
        SpriteRenderer sr = mask.AddComponent<SpriteRenderer>();
        sr.sprite = Kit.Sprite("Mask");
        sr.sharedMaterial = Kit.Mat("Sprite_Mask");
        mask.AddComponent<SpriteMaskController>();

        // Force shield: a shooter at the camera fires at the mouse point ten units ahead, where the shield is.
        GameObject shield = Kit.Obj("ForceShield", null, new Vector3(0f, 1f, 0f));
        shield.AddComponent<MeshRenderer>().sharedMaterial = Kit.Mat("ForceShield");
        shield.AddComponent<SphereCollider>().radius = 2f;
        shield.AddComponent<ValraTix.ForceShieldImpactDetection>();
        Input.mousePosition = new Vector3(Screen.width / 2f, Screen.height / 2f, 0f);   // the pointer rests on the shield
        GameObject shooter = Kit.Obj("ShieldShooter", null, new Vector3(0f, 1f, -9f));
        ValraTix.ForceShieldShootBall shoot = shooter.AddComponent<ValraTix.ForceShieldShootBall>();
        shoot.bullet = ((GameObject)Resources.Load("Shield_Bullet")).GetComponent<Rigidbody>();
        shoot.origshoot = shooter.transform;
        shoot.speed = 1000f;

        GameObject highlight = Kit.Obj("Highlight", null, new Vector3(3f, 3f, 0f));
        highlight.AddComponent<MeshRenderer>().sharedMaterial = Kit.Mat("Highlight");
        highlight.AddComponent<BoxCollider>();
        highlight.AddComponent<TormeNia.highlightAnimated>();

        RectTransform board = Kit.Add<RectTransform>("Billboard");
        board.localPosition = new Vector3(0f, 4f, 2f);
        board.gameObject.AddComponent<Billboard>().holdPosition = true;
        Kit.Obj("BillboardFloor", null, new Vector3(0f, 0.05f, 2f)).AddComponent<BillboardFloor>();
        Kit.Obj("TextGizmo", null, new Vector3(0f, 2f, 4f)).AddComponent<TextGizmo>();

        // IK example: an animated figure that looks at a marker (hand IK needs an athlete's stick, so it is off).
        GameObject figure = Kit.Obj("IKFigure", null, new Vector3(-6f, 0f, 4f));
        IKControl ik = figure.AddComponent<IKControl>();
        ik.lookObj = Kit.Point("LookTarget", null, new Vector3(-6f, 1.7f, 0f));
        ik.ikActive = false;

        // Card dissolve: call doCardEffects.Begin, then frames.
        GameObject canvas = Kit.Obj("Canvas");
        canvas.AddComponent<Canvas>();
        GameObject card = Kit.Obj("Card", canvas.transform);
        card.AddComponent<Image>();
        doCardEffects fx = card.AddComponent<doCardEffects>();
        fx._Base = Kit.Mat("Card_Dissolve");
        fx.childObj = Kit.Obj("Card_Face", card.transform);
    }
}
