/*
 * Moves the player each physics tick across the horizontal plane relative to a camera-orientation
 * transform, with a hold-to-sprint speed, and tracks health from collisions. Initialize must run
 * before FixedUpdate, because it stores and enables the three input actions and fixes the normal
 * and fast speeds. Touching an enemy clone costs one health point and updates the "hp" text, with
 * a respawn at zero. A "med" object restores full health and is consumed.
 */
using UnityEngine.InputSystem;
using UnityEngine;
using UnityEngine.UI;

namespace WeldeTra
{
public class PlayerMove : MonoBehaviour
    {
        private Vector3 movement;
        [SerializeField]
        private Transform playerToMove;
        [SerializeField]
        private Transform CamOri;
        [SerializeField]
        private float speed = 5;
        private Rigidbody rb;
        private InputAction moveAction;
        private InputAction rotateAction;
        private InputAction SpeedUp;
        private float originalSpeed;
        private float fastSpeed;
    
        private int health = 100;
        void Awake()
{

}
        public void OnEnable()
        {

        }

        public void Initialize(InputAction moveAction, InputAction rotateAction,InputAction SpeedUp)
        {
            // Sprint speed is 1.5 times the serialized speed, so the default 5 gives 7.5. It is
            // computed once here.
            fastSpeed = 1.5f*speed;
            rb = GetComponent<Rigidbody>();
            this.moveAction = moveAction;
            this.rotateAction = rotateAction;
            this.SpeedUp = SpeedUp;
            this.moveAction.Enable();
            this.rotateAction.Enable();
            this.SpeedUp.Enable();
            // Captured before FixedUpdate starts overwriting speed, so releasing sprint can
            // restore the base value.
            originalSpeed = this.speed;
            // This sets gravity for every rigidbody in the scene, not only the player's.
            Physics.gravity = new Vector3(0f, -9f, 0f);
        }
        void FixedUpdate()
        {
                if (SpeedUp.IsPressed())
                    {
                        speed = fastSpeed;
                    }
                    else
                    {
                        speed = originalSpeed;
                    }
            // Camera right and forward are scaled by the stick's x and y. For example, input (1,
            // 0) at speed 5 gives a vector of length 5 along CamOri.right.
            movement = CamOri.right * moveAction.ReadValue<Vector2>().x * speed
                        + CamOri.forward * moveAction.ReadValue<Vector2>().y * speed;
            // Dropping y keeps a pitched camera from pushing the player into the air or the
            // ground.
            movement.y = 0;
            
            float step = speed * Time.deltaTime;
            // Each tick moves at most speed * deltaTime, so movement only sets the direction. At
            // speed 5 with a 0.02 s step, that is 0.1 units.
            transform.position = Vector3.MoveTowards(transform.position, transform.position + movement, step);
            
            // The player copies the camera's full rotation each tick.
            transform.rotation = CamOri.rotation;
            
        }
        private void OnCollisionEnter(Collision collision)
        {
            // Instantiate appends "(Clone)" to the copy's name, so only spawned enemies match this
            // check.
            if (collision.gameObject.name == "enemy(Clone)")
            {
                Debug.Log("hithit");
                health -= 1;
                Text hpText = GameObject.Find("hp").GetComponent<Text>();
                hpText.text = "Health:" + health.ToString();

                // With one point lost per contact, the 100th enemy hit triggers a teleport to the
                // fixed spawn point and a reset to full health.
                if (health <= 0)
                    {
                      transform.position = new Vector3(-188f, 8.6f, -4f);
                      health = 100;
                        hpText.text = "Health:" + health.ToString();
                    }
                
            }
            if (collision.gameObject.name == "med")
            {
                health = 100;
                Text hpText = GameObject.Find("hp").GetComponent<Text>();
                hpText.text = "Health:" + health.ToString();
                Destroy(collision.gameObject);
            }
            
        }
    }
}
