using UnityEngine;
using UnityEngine.InputSystem;

namespace WeldeTra
{
    /// <summary>
    /// Accumulates mouse deltas into yaw and pitch, snaps the target transform to that rotation,
    /// and turns this camera toward it while holding its position at the offset transform.
    /// </summary>
    class CameraRotate : MonoBehaviour
    {
        [SerializeField] Transform target;
        [SerializeField] Transform offset;
        /// <summary>
        /// This must be called before Update runs, because Update reads moveAction.
        /// </summary>
        public void Initialize(InputAction moveAction)
        {
            this.moveAction = moveAction;
            this.moveAction.Enable();
        }
        private InputAction moveAction;
        private float mouseX;
        private float mouseY;
        private void Update()
        {
            transform.position = offset.position;
            mouseX += moveAction.ReadValue<Vector2>().x;
            mouseY += moveAction.ReadValue<Vector2>().y;
            // Clamping pitch to ±89 keeps the view from flipping over the vertical.
            if (mouseY > 89)
            {
                mouseY = 89;
            }
            else if (mouseY < -89)
            {
                mouseY = -89;
            }
            target.rotation = Quaternion.Euler(-mouseY, mouseX, 0);
            float step = 1f * Time.deltaTime;
            // The step is in degrees, so the camera turns at most 1 degree per second; at
            // deltaTime 0.02 that is 0.02 degrees this frame.
            transform.rotation = Quaternion.RotateTowards(transform.rotation, target.rotation, step);
        }
        public float RotateX
        {
            get
            {
                // Returns only this frame's x delta, not the accumulated yaw, unlike RotateY.
                return moveAction.ReadValue<Vector2>().x;
            }
        }
        public float RotateY
        {
            get
            {
                return mouseY;
            }
        }
    }
}
