/*
 * Turns the object to face the same way as the main camera, once when it starts and again every
 * frame.
 */
using UnityEngine;

public class Billboard : MonoBehaviour
{
    private Camera m_Camera;
    public bool holdPosition = false;
    private RectTransform _Snapshot;

    void Start()
    {
        m_Camera = Camera.main;
        // This looks at a point one unit along the camera's forward, with the camera's up. That
        // copies the camera's rotation rather than aiming at the camera's position.
        transform.LookAt(transform.position + m_Camera.transform.rotation * Vector3.forward, m_Camera.transform.rotation * Vector3.up);
        _Snapshot = gameObject.GetComponent<RectTransform>();
    }

    void Update()
    {
        transform.LookAt(transform.position + m_Camera.transform.rotation * Vector3.forward, m_Camera.transform.rotation * Vector3.up);

        if (holdPosition)
        {
            gameObject.GetComponent<RectTransform>().localRotation = _Snapshot.localRotation;
            gameObject.GetComponent<RectTransform>().localPosition = _Snapshot.localPosition;
        }
    }
}
