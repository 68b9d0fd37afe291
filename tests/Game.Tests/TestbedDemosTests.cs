using System;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>The locomotion test bed and the vendor example scripts.</summary>
public class TestbedDemosTests
{
    /// <summary>
    /// Keys 1/2/3 pick the human player: F, 7 and K act on the chosen player's Animator only (`call Animator` reads
    /// Player_1's), and the stick moves the chosen player (the read-out shows Player_3's values).
    /// </summary>
    [Fact]
    public void Testbed_KeysDriveTheChosenPlayer()
    {
        using (var p = new Player())
        {
            string o = p.Run("testbed", "frames 2", "key Alpha2", "frames 1", "key F", "key Alpha7", "frames 1",
                "call Animator.GetBool Shoot45", "call Animator.GetInteger StickProtection",
                "key Alpha1", "frames 1", "key F", "key Alpha7", "key K", "frames 1",
                "call Animator.GetBool Shoot45", "call Animator.GetInteger StickProtection", "call Animator.GetFloat LeftRightHandedNormalised",
                "key H", "frames 1", "call Animator.GetBool TurningStateActive", "frames 20", "call Animator.GetBool TurningStateActive",
                "stick L_Joystick 0 1", "frames 30", "show", "key Alpha3", "frames 30", "show");
            Player.NoErrors(o);
            // H: the hard cut state's behaviour (AnimatorStateBehaveHardCut) holds TurningStateActive while the state runs.
            Assert.Equal(new[] { "False", "0", "True", "7", "1", "True", "False" }, Player.Results(o));
            Assert.Equal("Velocity: 1.00", Player.Shown(o, "Off_Velocity_Text"));
            Assert.Equal("Ball Direction: 158.3", Player.Shown(o, "Ball_Direction_Text"));   // Player_3 ran 14 units up the stick
        }
    }

    /// <summary>
    /// In-process (the materials are not reachable by `call`): a ball shot with Fire1 hits the force shield, whose hit
    /// time then counts down; the highlight follows the mouse; the wheel spins up on the up arrow; a card dissolves.
    /// </summary>
    [Fact]
    public void Demos_ExamplesReactOverFramesAndKeys()
    {
        string oldDir = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
        TextWriter oldOut = Console.Out;
        Vector3 oldMouse = Input.mousePosition;
        Environment.SetEnvironmentVariable("GAME_DATA_DIR", Path.Combine(Path.GetTempPath(), "game-j21-" + Guid.NewGuid().ToString("N")));
        Console.SetOut(new StringWriter());
        try
        {
            Program.Start(3);
            Material shield = GameObject.Find("ForceShield").GetComponent<Renderer>().material;
            Material highlight = GameObject.Find("Highlight").GetComponent<Renderer>().material;
            Vector3 over = Camera.main.WorldToScreenPoint(GameObject.Find("Highlight").transform.position);
            Run("key LeftControl", "frames 10");
            float hit = shield.GetFloat("_HitTime");
            Assert.InRange(hit, 1f, 499f);
            Run("frames 20");
            Assert.Equal(0f, shield.GetFloat("_HitTime"));

            Run(FormattableString.Invariant($"mouse {over.x} {over.y}"), "frames 1");
            Assert.Equal(1f, highlight.GetFloat("_Highlighted"));
            Run("mouse 960 540", "frames 1");
            Assert.Equal(0f, highlight.GetFloat("_Highlighted"));

            for (int i = 0; i < 10; i++) Run("key UpArrow", "frames 1");
            Assert.True(GameObject.Find("Wheel").GetComponent<Renderer>().material.GetFloat("_MotionAmount") > 0.02f);

            Run("call doCardEffects.Begin", "frames 110");
            Assert.True(GameObject.Find("Card").GetComponent<UnityEngine.UI.Image>().material.GetFloat("_DissolveAmount") >= 1f);
        }
        finally
        {
            Console.SetOut(oldOut);
            Environment.SetEnvironmentVariable("GAME_DATA_DIR", oldDir);
            Input.mousePosition = oldMouse;
        }
    }

    static void Run(params string[] commands) { foreach (string c in commands) Program.Command(c); }
}
