/*
 * Per-player settings; KeyboardControl reads automaticSwitchHands to gate manual hand switching.
 */
using UnityEngine;

public class PlayerConfig : MonoBehaviour
{
    public bool automaticSwitchHands;
    public bool playersCanStrafe;
}
