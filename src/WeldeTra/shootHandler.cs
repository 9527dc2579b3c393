/*
 * Casts a ray from the object named "Capsule" whenever the Shoot action performs. An enemy clone
 * hit within 50 units is destroyed and counted into the "score" text, and a hit "ColaMachine" is
 * destroyed. shootHandler builds the Rotation input scheme and binds one shooting instance to its
 * Shoot action. Separately, each shooting component's Update turns the "gunFire" light on for 0.15
 * s whenever its firing flag is set, for example by holding the left mouse button.
 */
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

            // Awake runs before OnEnable, so the scheme exists when OnEnable reads its Shoot
            // action.
            inputScheme = new Rotation();
        }

        private void OnEnable()
        {
           // Subscribes the fire handler to the Shoot action once, on the first enable.
           if (shooter is null) shooter=new shooting(inputScheme.Camera.Shoot,shootController);
        }

        private Rotation inputScheme;
        /// <summary>
        /// Holds the instance bound to Shoot; it stays null until the first enable.
        /// </summary>
        private shooting shooter;
    }

    public class shooting:MonoBehaviour
    {
        InputAction ability;
        int status;
        /// <summary>
        /// Flash length in seconds, restored after each flash ends.
        /// </summary>
        float Countdown=0.15f;
        [SerializeField]
        private Transform playerCam;
        [SerializeField]
        private Transform player;
        shooting shoot;
        private int score;
        bool firing;
        Ray gunRay;
        bool hit1=false;
        public shooting(InputAction ability,shooting shoot)
        {
            this.ability=ability;
            // After this, fire runs every time the Shoot action performs.
            ability.performed+=fire;
            ability.Enable();
            this.shoot=shoot;

        }
        void Start()
        {
           
        }
        void Update()
        {
            gunRay=new Ray(transform.position, transform.forward);
            // While the left button is held, firing stays set, so the flash restarts every 0.15 s.
            if (Mouse.current.leftButton.isPressed)
            {
                firing=true;
                Debug.Log("pressed");
            }
            if (firing==true)
            {
                Countdown-=Time.deltaTime;

           
                // At 60 fps, Countdown drops by about 0.0167 per frame. The light therefore stays
                // lit for about nine frames, and then the else branch turns it off and clears
                // firing.
                if (Countdown>=0)
                {
                    GameObject.Find("gunFire").GetComponent<Light>().enabled=true;

                }
                else
                {
                    GameObject.Find("gunFire").GetComponent<Light>().enabled=false;
                    Countdown=0.15f;
                    firing=false;

                }
            }
            Debug.Log(hit1);
            // This green line, 18 units along forward, appears only in the Scene view.
            Debug.DrawRay(transform.position, transform.forward*18, Color.green);
        }
        private void fire(InputAction.CallbackContext obj)
        {
            GameObject capsule=GameObject.Find("Capsule");
            Ray ray=new Ray(capsule.transform.position, capsule.transform.forward);
            firing=true;
           
            // The ray starts at the capsule's position and is limited to 50 units.
            if (Physics.Raycast(ray, out RaycastHit hit, 50))
            {
                // Only enemy clones add to the score; a ColaMachine is destroyed without scoring.
                if (hit.transform.gameObject.name == "enemy(Clone)")
                                {
                                    this.score++;
                                    Destroy(hit.transform.gameObject);
                                    GameObject.Find("score").GetComponent<Text>().text="Score:"+this.score.ToString();
                                    
                                }
                if (hit.transform.gameObject.name=="ColaMachine")
                {
                    Destroy(hit.transform.gameObject);
                }
            }
        }
    }
}
