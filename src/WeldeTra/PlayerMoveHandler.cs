/*
 * Creates the Rotation input scheme on Awake and passes its Camera movement, rotate and speed-up
 * actions to the serialized PlayerMove. It then mirrors this component's enabled state onto that
 * controller.
 */
using UnityEngine.InputSystem;
using UnityEngine;

namespace WeldeTra
{
    public class PlayerMoveHandler : MonoBehaviour
    {
        [SerializeField]
        private PlayerMove movementController;
        void Awake()
        {

            inputScheme = new Rotation();

            movementController.Initialize(inputScheme.Camera.Movement,inputScheme.Camera.MouseRotate,inputScheme.Camera.SpeedUp);
        }
        void OnDisable()
        {
            movementController.enabled = false;
        }
        private void OnEnable()
        {
            movementController.enabled = true;
        }

        private Rotation inputScheme;
    }
}
