using UnityEngine;


namespace WeldeTra
{
    public class FlashLightHandler : MonoBehaviour
    {
        [SerializeField] FlashLight flashController;

        private Rotation inputScheme;
        private FlashLight toggle;

        private void Awake()
        {
            inputScheme = new Rotation();
            
        }
        private void OnEnable()
        {
            // Creates a FlashLight only to subscribe the toggle, once, on the first enable.
            if (toggle is null) toggle = new FlashLight(inputScheme.Camera.Ability,flashController);

        }
    }
}
