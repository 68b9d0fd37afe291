/*
 * Exposes the two on-screen joysticks through a static instance. Game code asks it for the left
 * stick's input and distance, and for the right stick's input, position, half size, distance,
 * press and release state. Each request is passed straight to the matching mJoystick. The class
 * also resets the reference knob images to their centers and recolors their backgrounds.
 */
using UnityEngine;

using UnityEngine.UI;

/// <summary>
/// Description: This Hooks up The Input Controller UI.
/// </summary>
public class mUIInputController : MonoBehaviour
{

    public static mUIInputController instance;
    public mJoystick left_Stick;
    public mJoystick right_Stick;


    public Image Left_Stick_Ref_Background;
    public Image Left_Stick_Ref_Knob;

    public Image Right_Stick_Ref_Background;
    public Image Right_Stick_Ref_Knob;
  
    public UltimateJoystick _L_Stick;
    public UltimateJoystick _R_Stick;

    void Awake()
    {
        // Assigned in Awake so that scripts running Start or later can read the sticks through the
        // static field.
        instance = this;
    }

	void Start () {

	}
	
	void Update () {

	}

    public Vector3 GetLeftStickInput()
    {
        return left_Stick.GetInput();
    }

    public Vector3 GetRightStickInput()
    {
        return right_Stick.GetInput();
    }

    public Vector3 GetRightStickPosition()
    {
        return right_Stick.GetStickPosition();
    }

    public float GetRightStickHalfSize()
    {
        return right_Stick.GetHalfSize();
    }

    public float GetRightDistanceFromCenter()
    {
        return right_Stick.GetDistanceFromCenter();
    }

    public float GetLeftDistanceFromCenter()
    {
        return left_Stick.GetDistanceFromCenter();
    }

    /// <summary>
    /// Release state of the right stick, read fresh from mJoystick on every call.
    /// </summary>
    public bool GetRightReleased()
    {
        return right_Stick.GetRightReleased();
    }

    public void ResetLeftStickKnobRef()
    {
        // A zero local position puts the knob image back at the center of its parent.
        Left_Stick_Ref_Knob.gameObject.transform.localPosition = Vector3.zero;
    }

    public void ResetRightStickKnobRef()
    {
        Right_Stick_Ref_Knob.gameObject.transform.localPosition = Vector3.zero;
    }
    

    public void UpdateLeftStickBackgroundColor(Color color)
    {
        Left_Stick_Ref_Background.color = color;
    }

    public void UpdateRightStickBackgroundColor(Color color)
    {
        Right_Stick_Ref_Background.color = color;
    }
    
    public bool isRightPressed()
    {
        return right_Stick.IsPressed();
    }
    
    /// <summary>
    /// Distance recorded at release, kept separate from the live distance that
    /// GetRightDistanceFromCenter returns.
    /// </summary>
    public float GetRightReleaseDistanceFromCenter()
    {
        return right_Stick.GetReleaseDistanceFromCenter();
    }
}
