/*
 * Keeps this object on the player camera's position and rotation, and flips the light on the
 * object named FlashLight between range 0 and range 42 each time the bound input action fires.
 */
using UnityEngine;
using UnityEngine.InputSystem;


public class FlashLight : MonoBehaviour
{
    private InputAction ability;
    int status = 0;
    [SerializeField] Transform playerCam;
    FlashLight flash;
    int battery;
    public FlashLight(InputAction ability, FlashLight flash)
    {
        this.ability = ability;
        // Subscribes before enabling so the first press is handled.
        ability.performed += turnFlash;
        ability.Enable();
        this.flash = flash;
    }
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        transform.position = playerCam.position;
        transform.rotation = playerCam.rotation;
    }
    private void turnFlash(InputAction.CallbackContext obj)
    {
        status = status + 1;
        // Odd presses set range 0, turning the light off; even presses restore range 42.
        if(status%2 == 1)
        {GameObject.Find("FlashLight").GetComponent<Light>().range=0; }
        else
        {GameObject.Find("FlashLight").GetComponent<Light>().range=42;}
    }
}
