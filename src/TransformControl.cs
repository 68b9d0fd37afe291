using UnityEngine;

/// <summary>
/// Shared stick offsets: the local position and rotation a stick takes under each hand, while
/// cradling and without cradling.
/// </summary>
public class TransformControl : MonoBehaviour
{
    public static TransformControl instance;

    public GameObject StickTransformLeftHand;
    public GameObject StickTransformRightHand;
    public GameObject StickTransformNoCradleLeft;
    public GameObject StickTransformNoCradleRight;

    void Awake()
    {
        instance = this;
    }
}
