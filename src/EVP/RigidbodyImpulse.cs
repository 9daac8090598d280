/*
 * Each frame in which the configured key goes down, this adds an instant velocity change of
 * `velocity` units along `direction` to the attached Rigidbody.
 */
using UnityEngine;

namespace EVP
{
    [RequireComponent(typeof(Rigidbody))]
    public class RigidbodyImpulse : MonoBehaviour
    {
        private Rigidbody m_rigidbody;
        public float velocity = 6;
        public Vector3 direction = Vector3.up;
        public KeyCode key = KeyCode.E;

        private void OnEnable()
        {
            m_rigidbody = GetComponent<Rigidbody>();
        }

        private void Update()
        {
            if (Input.GetKeyDown(key))
            {
                // VelocityChange ignores mass, and normalizing keeps the direction's length from
                // scaling the push. Example: direction (0,2,0) with velocity 6 adds +6 upward.
                m_rigidbody.AddForce(direction.normalized * velocity, ForceMode.VelocityChange);
            }
        }
    }
}
