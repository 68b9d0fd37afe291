/*
 * Only exposes a public RectTransform for a joystick centre.
 */
using UnityEngine;

public class mJoystickHelper : MonoBehaviour
{
    public RectTransform _Joystick_Center;
}
