using UnityEngine;

/// <summary>
/// The hand bones a player's stick is parented to, and the stick protection pose id (the same id
/// that goes to PlayerControl.TriggerStickProtectionChange).
/// </summary>
public class StickControl : MonoBehaviour
{
    public GameObject LeftHand;
    public GameObject RightHand;
    public int idStickProtection;
}
