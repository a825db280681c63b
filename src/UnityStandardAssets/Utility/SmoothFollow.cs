using System;

namespace UnityStandardAssets.Utility
{
    public class SmoothFollow : UnityEngine.MonoBehaviour
    {
        [UnityEngine.SerializeField] private UnityEngine.Transform target;

        [UnityEngine.SerializeField] private float rotationDamping;
        [UnityEngine.SerializeField] private float heightDamping;
        [UnityEngine.SerializeField] private float distance = 10.0f;
        [UnityEngine.SerializeField] private float height = 5.0f;

        private void Start()
        {
        }

        /// <summary>
        /// LateUpdate runs after every Update, so the camera uses the position the target reached
        /// this frame.
        /// </summary>
        private void LateUpdate()
        {
            if (!target)
                return;
            // Calculate the current rotation angles
            var wantedRotationAngle = target.eulerAngles.y;
            var wantedHeight = target.position.y + height;
            var currentRotationAngle = transform.eulerAngles.y;
            var currentHeight = transform.position.y;

            // Damping times deltaTime is the share of the remaining gap closed per frame. For
            // example, 2 × 0.02 s closes 4% of it. Zero damping never moves the camera, and a
            // product of 1 or more snaps it straight to the target.
            currentRotationAngle = UnityEngine.Mathf.LerpAngle
                (currentRotationAngle, wantedRotationAngle, rotationDamping * UnityEngine.Time.deltaTime);

            currentHeight = UnityEngine.Mathf.Lerp(currentHeight, wantedHeight, heightDamping * UnityEngine.Time.deltaTime);

            // Convert the angle into a rotation
            var currentRotation = UnityEngine.Quaternion.Euler(0, currentRotationAngle, 0);

            // Set the position of the camera on the x-z plane to:
            // distance meters behind the target
            transform.position = target.position;
            // Only yaw is kept, so the camera stays level behind the target when the target
            // pitches or rolls.
            transform.position -= currentRotation * UnityEngine.Vector3.forward * distance;

            // Set the height of the camera
            transform.position = new UnityEngine.Vector3(transform.position.x, currentHeight, transform.position.z);

            // Always look at the target
            transform.LookAt(target);
        }
    }
}
