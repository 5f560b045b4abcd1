/*
 * Spins its rigidbody around local X with the arrow keys and passes the resulting spin rate to an
 * optional renderer's material as a clamped motion amount.
 */
using UnityEngine;

[RequireComponent(typeof(Rigidbody))]
public class ExampleWheelController : MonoBehaviour
{
    public float acceleration;
    public Renderer motionVectorRenderer;

    static class Uniforms
    {
        internal static readonly int _MotionAmount = Shader.PropertyToID("_MotionAmount");
    }

    Rigidbody m_Rigidbody;

    void Start()
    {
        m_Rigidbody = GetComponent<Rigidbody>();
        // Raised spin cap; the motion scaling below divides by this same 100.
        m_Rigidbody.maxAngularVelocity = 100.0f;
    }

    void Update()
    {
        if (Input.GetKey(KeyCode.UpArrow))
            m_Rigidbody.AddRelativeTorque(new Vector3(-1.0f * acceleration, 0, 0), ForceMode.Acceleration);
        else if (Input.GetKey(KeyCode.DownArrow))
            m_Rigidbody.AddRelativeTorque(new Vector3(1.0f * acceleration, 0, 0), ForceMode.Acceleration);

        // Example: an angular velocity x of -40 gives 0.4, which the clamp below cuts to 0.25.
        var motionAmount = -m_Rigidbody.angularVelocity.x / 100.0f;

        if (motionVectorRenderer)
            motionVectorRenderer.material.SetFloat(Uniforms._MotionAmount, Mathf.Clamp(motionAmount, -0.25f, 0.25f));
    }
}
