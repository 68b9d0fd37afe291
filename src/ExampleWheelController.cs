/*
 * Spins a Rigidbody around its local X axis from the arrow keys and feeds the resulting spin into
 * a material's _MotionAmount property. Start caches the Rigidbody and raises its angular speed cap
 * to 100, and Update applies torque before reading back and scaling the spin.
 */
using UnityEngine;

public class ExampleWheelController : MonoBehaviour
{
    public float acceleration;
    public Renderer motionVectorRenderer;

    private Rigidbody m_Rigidbody;

    static class Uniforms
    {
        internal static readonly int _MotionAmount = Shader.PropertyToID("_MotionAmount");
    }

    void Start()
    {
        m_Rigidbody = GetComponent<Rigidbody>();
        m_Rigidbody.maxAngularVelocity = 100f;
    }

    void Update()
    {
        if (Input.GetKey(KeyCode.UpArrow))
        {
            m_Rigidbody.AddRelativeTorque(new Vector3(-1f * acceleration, 0f, 0f), ForceMode.Acceleration);
        }
        else if (Input.GetKey(KeyCode.DownArrow))
        {
            m_Rigidbody.AddRelativeTorque(new Vector3(+1f * acceleration, 0f, 0f), ForceMode.Acceleration);
        }

        // The sign is flipped so that UpArrow torque (negative X) gives a positive value, and
        // dividing by the cap of 100 maps full spin to about ±1; for example, an X spin of -20
        // rad/s gives 0.2, while -40 gives 0.4 and is then clamped to 0.25.
        float speed = -m_Rigidbody.angularVelocity.x / 100;

        if (motionVectorRenderer)
        {
            motionVectorRenderer.material.SetFloat(Uniforms._MotionAmount, Mathf.Clamp(speed, -0.25f, 0.25f));
        }
    }
}
