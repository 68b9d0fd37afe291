/*
 * Virtual touch joystick driven by pointer events. TouchStart and TouchDrag record the normalized
 * direction, raw offset and distance from the centre and move the knob image, held at centre
 * inside a dead zone and pinned to the base edge beyond a maximum. TouchEnd recentres the knob and
 * raises a release flag, plus a tap flag when the touch lasted at most TIME_FOR_TAP. LateUpdate
 * clears both flags at the end of the frame, so readers must poll them during that frame's Update.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class mJoystick : MonoBehaviour
{
    public string stick_ID = string.Empty;
    /// <summary>
    /// Seconds; a press released within 0.3 s counts as a tap.
    /// </summary>
    public static float TIME_FOR_TAP = 0.3f;
    public float Press_Time_Start;

    private RectTransform rectTransform;
    private RectTransform stick_RectTransform;
    public Image joystick_Ref;

    /// <summary>
    /// Pointer distances from the centre: below Min the knob stays centred, below Max it follows
    /// the pointer, beyond that it is pinned to the edge offsets.
    /// </summary>
    public float Min_Dist_To_Move = 5.0f;
    public float Max_Dist_To_Move = 40.0f;

    private float offset_Width;
    private float offset_Height;
    private float radius;
    private float last_Dist_From_Center;
    private float release_Distance_From_Center;

    private bool isDown;
    private bool isPressed;

    private Vector3 Joystick_Input = Vector3.zero;
    private Vector3 Joystick_Position = Vector3.zero;

    void Awake()
    {
        rectTransform = gameObject.GetComponent<RectTransform>();
        stick_RectTransform = joystick_Ref.gameObject.GetComponent<RectTransform>();
    }

    // Use this for initialization
    void Start()
    {
        radius = rectTransform.rect.width / 2.0f;
        // Knob travel per axis is half the base size minus the knob size; e.g. a 100-wide base and
        // a 40-wide knob give 30.
        offset_Width = (rectTransform.rect.width - stick_RectTransform.rect.width) / 2.0f;
        offset_Height = (rectTransform.rect.height - stick_RectTransform.rect.height) / 2.0f;

        Joystick_Position = stick_RectTransform.gameObject.transform.position - this.gameObject.transform.position;
    }

    private void LateUpdate()
    {
        // Both flags last one frame: a pointer event sets them, Update reads them, and they are
        // cleared here.
        if (isDown)
        {
            isDown = false;
        }

        if (isPressed)
        {
            isPressed = false;
        }
    }

    public void TouchStart(BaseEventData data)
    {
        PointerEventData _PointerData = (data as PointerEventData);

        UpdateJoystick(_PointerData);

        Press_Time_Start = Time.time;
    }

    public void TouchEnd(BaseEventData data)
    {

        // The tap copies the distance before it is zeroed below, so GetReleaseDistanceFromCenter
        // reports where the stick was on release.
        if (Time.time - Press_Time_Start <= TIME_FOR_TAP)
        {
            isPressed = true;
            release_Distance_From_Center = last_Dist_From_Center;
        }

        PointerEventData _PointerData = (data as PointerEventData);

        this.ResetJoystickCenter();

        last_Dist_From_Center = 0;
        isDown = true;
    }

    public void TouchDrag(BaseEventData data)
    {
        PointerEventData _PointerData = (data as PointerEventData);

        UpdateJoystick(_PointerData);
    }

    private void UpdateJoystick(PointerEventData pointerData)
    {
        Joystick_Input = (new Vector3(pointerData.position.x, pointerData.position.y, 0) - this.gameObject.transform.position).normalized;

        float value_for_offset = Vector3.Distance(pointerData.position, transform.position);

        // With the defaults, a pointer 3 away leaves the knob centred and input zero, 20 away puts
        // the knob 20 along the direction, and 60 away pins it at the direction times the offsets.
        if (value_for_offset < Min_Dist_To_Move)
        {
            this.ResetJoystickCenter();
        }
        else if (value_for_offset < Max_Dist_To_Move)
        {
            joystick_Ref.gameObject.transform.localPosition = new Vector3(Joystick_Input.x * value_for_offset, Joystick_Input.y * value_for_offset, 0);
        }
        else
        {
            joystick_Ref.gameObject.transform.localPosition = new Vector3(Joystick_Input.x * offset_Width, Joystick_Input.y * offset_Height, 0);
        }

        Joystick_Position = new Vector3(pointerData.position.x, pointerData.position.y, 0) - this.gameObject.transform.position;

        last_Dist_From_Center = Vector2.Distance(new Vector2(pointerData.position.x, pointerData.position.y), new Vector2(this.gameObject.transform.position.x, this.gameObject.transform.position.y));
    }

    private void ResetJoystickCenter()
    {
        Joystick_Input = Vector3.zero;
        joystick_Ref.gameObject.transform.localPosition = new Vector3(0, 0, 0);
    }

    public Vector3 GetInput()
    {
        // The stick's vertical axis goes into z; y is always 0.
        return new Vector3(Joystick_Input.x, 0, Joystick_Input.y);
    }

    public Vector3 GetStickPosition()
    {
        return Joystick_Position;
    }

    public float GetHalfSize()
    {
        return radius;
    }

    public float GetDistanceFromCenter()
    {
        return last_Dist_From_Center;
    }

    public bool GetRightReleased()
    {
        return isDown;
    }

    public bool IsPressed()
    {
        return isPressed;
    }

    public float GetReleaseDistanceFromCenter()
    {
        return release_Distance_From_Center;
    }
}
