// Stand-in for the UltimateJoystick asset (an on-screen stick, not rebuilt): a component found by its joystick name,
// whose position the player's `stick` command sets.
using System.Collections.Generic;
using UnityEngine;

public class UltimateJoystick : MonoBehaviour
{
    static readonly Dictionary<string, UltimateJoystick> s_Joysticks = new Dictionary<string, UltimateJoystick>();
    public string joystickName = "";
    Vector2 m_Position;
    Color m_Highlight = Color.white;
    bool m_ExtraHighlight;

    void Awake() { if (joystickName != "") s_Joysticks[joystickName] = this; }

    static UltimateJoystick Named(string name)
    {
        UltimateJoystick j;
        if (s_Joysticks.TryGetValue(name, out j) && j != null) return j;
        foreach (UltimateJoystick found in FindObjectsOfType<UltimateJoystick>())
            if (found.joystickName == name) return s_Joysticks[name] = found;
        return null;
    }

    // Held at (x, y), each within -1..1, until set again.
    public static void SetPosition(string name, float x, float y)
    {
        UltimateJoystick j = Named(name);
        if (j == null) { Debug.LogWarning("No joystick named " + name); return; }
        j.m_Position = Vector2.ClampMagnitude(new Vector2(x, y), 1f);
    }

    public static Vector2 GetPosition(string name) { UltimateJoystick j = Named(name); return j == null ? Vector2.zero : j.m_Position; }
    public static float GetDistance(string name) { return GetPosition(name).magnitude; }
    public static void ResetJoystick(string name) { UltimateJoystick j = Named(name); if (j != null) j.m_Position = Vector2.zero; }
    public static void UpdateHighlightColor(string name, Color color) { UltimateJoystick j = Named(name); if (j != null) j.m_Highlight = color; }
    public static void EnableExtraHighlight(string name, Color color) { UltimateJoystick j = Named(name); if (j != null) { j.m_Highlight = color; j.m_ExtraHighlight = true; } }
    public static void DisableExtraHighlight(string name) { UltimateJoystick j = Named(name); if (j != null) j.m_ExtraHighlight = false; }
}
