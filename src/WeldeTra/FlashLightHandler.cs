using UnityEngine;


namespace WeldeTra
{
    public class FlashLightHandler : MonoBehaviour
    {
        [SerializeField] FlashLight flashController;

        private Rotation inputScheme;

        private void Awake()
        {
            inputScheme = new Rotation();
            
        }
        private void OnEnable()
        {
            // Creates a throwaway FlashLight only to subscribe the toggle; it is never kept.
            new FlashLight(inputScheme.Camera.Ability,flashController);

        }
    }
}
