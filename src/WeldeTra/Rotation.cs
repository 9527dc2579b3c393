/*
 * Builds the "Camera" action set in code: one CameraActions instance holds five input actions
 * bound to mouse and keyboard controls, with WASD merged into one movement vector.
 */
using UnityEngine.InputSystem;

namespace WeldeTra
{
    /// <summary>
    /// The input actions of the project's action map "Camera", as Unity makes them from the
    /// input-actions asset.
    /// </summary>
    public class Rotation
    {
        /// <summary>
        /// The actions start disabled, so callers must enable them before reading values.
        /// </summary>
        public CameraActions Camera { get; } = new CameraActions();

        public class CameraActions
        {
            /// <summary>
            /// Reads mouse movement since the previous update as a Vector2.
            /// </summary>
            public InputAction MouseRotate { get; } = new InputAction("MouseRotate", binding: "<Mouse>/delta");
            public InputAction Movement { get; } = new InputAction("Movement");
            public InputAction SpeedUp { get; } = new InputAction("SpeedUp", binding: "<Keyboard>/leftShift");
            // The flashlight toggle.
            public InputAction Ability { get; } = new InputAction("Ability", binding: "<Keyboard>/f");
            public InputAction Shoot { get; } = new InputAction("Shoot", binding: "<Mouse>/leftButton");

            public CameraActions()
            {
                // W alone reads (0,1) and A alone reads (-1,0).
                Movement.AddCompositeBinding("2DVector")
                    .With("Up", "<Keyboard>/w")
                    .With("Down", "<Keyboard>/s")
                    .With("Left", "<Keyboard>/a")
                    .With("Right", "<Keyboard>/d");
            }
        }
    }
}
