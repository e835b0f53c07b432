/*
 * Spins a wheel Rigidbody about its local x axis with the up and down arrow keys and passes its
 * spin rate to a motion-vector material.
 */
using UnityEngine;

public class ExampleWheelController : MonoBehaviour
{
    public float acceleration;
    public Renderer motionVectorRenderer;
    Rigidbody m_Rigidbody;

    private void Start()
    {
        m_Rigidbody = GetComponent<Rigidbody>();
        // Raised above Unity's default cap so the wheel can spin faster.
        m_Rigidbody.maxAngularVelocity = 100;
    }

    private void Update()
    {
        if (Input.GetKey(KeyCode.UpArrow))
        {
            m_Rigidbody.AddRelativeTorque(new Vector3(-1 * acceleration, 0, 0), ForceMode.Acceleration);
        }
        else if (Input.GetKey(KeyCode.DownArrow))
        {
            m_Rigidbody.AddRelativeTorque(new Vector3(1 * acceleration, 0, 0), ForceMode.Acceleration);
        }

        // For example, an angular velocity x of -20 gives 0.2, and -50 gives 0.5, which the clamp
        // below limits to 0.25.
        float motionAmount = -m_Rigidbody.angularVelocity.x / 100;

        if (motionVectorRenderer)
        {
            motionVectorRenderer.material.SetFloat(Uniforms._MotionAmount, Mathf.Clamp(motionAmount, -0.25f, 0.25f));
        }
    }

    private static class Uniforms
    {
        /// <summary>
        /// The property ID is looked up once and reused each frame.
        /// </summary>
        internal static readonly int _MotionAmount = Shader.PropertyToID("_MotionAmount");
    }
}
