using UnityEngine;

namespace UnityStandardAssets.Utility
{
    public class TimedObjectDestructor : MonoBehaviour
    {
        [SerializeField] private bool m_DetachChildren; // whether the children should be detached before destruction
        [SerializeField] private float m_TimeOut = 1.0f; // the amount of time to wait before destroying this object


        /// <summary>
        /// Invoke finds the method by its name string, so renaming DestroyNow stops the destruction
        /// without an error.
        /// </summary>
        private void Awake()
        {
            // destroy object after given amount of seconds
            Invoke("DestroyNow", m_TimeOut);
        }


        private void DestroyNow()
        {
            // if needed, detach children before destroying self
            if (m_DetachChildren)
            {
                // Destroying a parent also destroys its children, so detaching them first lets
                // them survive.
                transform.DetachChildren();
            }
            DestroyObject(gameObject);
        }
    }
}
