using UnityEngine;

/// <summary>
/// Test bed sticks, read once a frame: the left stick from the "L_Joystick" on-screen joystick or,
/// when a keyboard axis is held, from the Horizontal and Vertical axes (as MatchController does);
/// the right stick from "R_Joystick". L_Stick_Distance is the left stick's length, 0 to 1.
/// </summary>
public class sInputControl : MonoBehaviour
{
    public static sInputControl instance;

    public Vector2 L_Stick_Dir;
    public float L_Stick_Distance;
    public Vector2 R_Stick_Dir;

    void Awake()
    {
        instance = this;
    }

    void Update()
    {
        L_Stick_Dir = UltimateJoystick.GetPosition("L_Joystick");
        float horizontal = Input.GetAxis("Horizontal");
        float vertical = Input.GetAxis("Vertical");
        if (horizontal != 0f || vertical != 0f)
        {
            L_Stick_Dir = new Vector2(horizontal, vertical);
        }
        L_Stick_Dir = Vector2.ClampMagnitude(L_Stick_Dir, 1f);
        L_Stick_Distance = L_Stick_Dir.magnitude;

        R_Stick_Dir = UltimateJoystick.GetPosition("R_Joystick");
    }
}
