using UnityEngine;

/// <summary>
/// Keeps the object lying flat by resetting its local rotation to 90 degrees about X every frame.
/// </summary>
public class BillboardFloor : MonoBehaviour
{
    private Camera m_Camera;

    // Start is called before the first frame update
    void Start()
    {
        m_Camera = Camera.main;
        transform.localEulerAngles = new Vector3(90, 0, 0);
    }

    // Update is called once per frame
    void Update()
    {
        transform.localEulerAngles = new Vector3(90, 0, 0);
    }
}
