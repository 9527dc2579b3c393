/*
 * Creates the input scheme on Awake and hands its mouse-rotate action to the CameraRotate
 * component, which enables it and reads it in its own Update.
 */
using UnityEngine;
using WeldeTra;



namespace WeldeTra
{
    public class CameraHandler : MonoBehaviour
    {

        [SerializeField] private CameraRotate MouseController;

        

        private Rotation inputScheme;

        private void Awake()
        {       
            inputScheme = new Rotation();
            MouseController.Initialize(inputScheme.Camera.MouseRotate);
        }
        private void OnEnable()
        {
            
        }
    }
}
