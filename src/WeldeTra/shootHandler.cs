using UnityEngine.InputSystem;
using UnityEngine;
using UnityEngine.UI;


namespace WeldeTra
{
    public class shootHandler : MonoBehaviour
    {
        [SerializeField]
        private shooting shootController;
        void Awake()
        {

            inputScheme = new Rotation();
        }

        private void OnEnable()
        {
           // Subscribes the fire handler to the Shoot action once, on the first enable.
           if (shoot1 is null) shoot1=new shooting(inputScheme.Camera.Shoot,shootController);
        }

        private Rotation inputScheme;
        private shooting shoot1;
    }

    public class shooting:MonoBehaviour
    {
        InputAction ability;
        int status;
        /// <summary>
        /// This is the muzzle flash length in seconds. It is reset to the same value after each
        /// flash.
        /// </summary>
        float Countdown=0.15f;
        [SerializeField]
        private Transform playerCam;
        [SerializeField]
        private Transform player;
        shooting shoot;
        private int score;
        bool fire1;
        Ray raser;
        bool hit1=false;
        public shooting(InputAction ability,shooting shoot)
        {
            this.ability=ability;
            ability.performed+=fire;
            ability.Enable();
            this.shoot=shoot;

        }
        void Start()
        {
           
        }
        void Update()
        {
            raser=new Ray(transform.position, transform.forward);
            // While the left button is held, fire1 stays set, so the flash restarts every 0.15 s.
            if (Mouse.current.leftButton.isPressed)
            {
                fire1=true;
                Debug.Log("pressed");
            }
            if (fire1==true)
            {
                Countdown-=Time.deltaTime;

           
                // The light stays on while the countdown is not negative, which is about 9 frames
                // at 60 fps.
                if (Countdown>=0)
                {
                    GameObject.Find("gunFire").GetComponent<Light>().enabled=true;

                }
                else
                {
                    GameObject.Find("gunFire").GetComponent<Light>().enabled=false;
                    Countdown=0.15f;
                    fire1=false;

                }
            }
            Debug.Log(hit1);
            Debug.DrawRay(transform.position, transform.forward*18, Color.green);
        }
        private void fire(InputAction.CallbackContext obj)
        {
            GameObject cube2=GameObject.Find("Capsule");
            // The shot is aimed from the object named "Capsule", not from this component's
            // transform.
            Ray ray=new Ray(cube2.transform.position, cube2.transform.forward);
            fire1=true;
           
            // Only the first collider within 50 units along the ray is considered.
            if (Physics.Raycast(ray, out RaycastHit hitted, 50))
            {
                // Only instantiated enemy copies add to the score.
                if (hitted.transform.gameObject.name == ("enemy(Clone)"))
                                {
                                    this.score++;
                                    Destroy(hitted.transform.gameObject);
                                    GameObject.Find("score").GetComponent<Text>().text=("Score:"+this.score.ToString());
                                    
                                }
                // A hit ColaMachine is destroyed without changing the score.
                if (hitted.transform.gameObject.name=="ColaMachine")
                {
                    Destroy(hitted.transform.gameObject);
                }
            }
        }
    }
}
