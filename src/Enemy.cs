/*
 * Drives an enemy each frame: a fan of raycasts looks for an object named Capsule and, on a hit,
 * turns to face it and steps toward it. With no such hit, shorter rays turn it away from nearby
 * objects while it wanders forward in three-second cycles, with random left turns between cycles.
 * The chasing flag is cleared at the start of every Update and set by the sight pass, so it only
 * chooses which branch runs in that frame. The rays drawn at the end are for display and do not
 * affect movement.
 */
using UnityEngine;

public class Enemy : MonoBehaviour
{
    [SerializeField]
    float speed = 5f;
    Vector3 orientation;
    private Vector3 objectPosition;
    private float cosVisionLimit;

    Vector3 hitPoint;
    Vector3 movement;
    bool chasing;
    bool temp4;
    float time;
    Rigidbody rb;
    Vector3 target;
    float turning = 0;
        void Start()
    {
       rb = GetComponent<Rigidbody>();
        time = 0;

    }
    void OnCollisionEnter(Collision collision)
    {
        // Update recomputes chasing from the rays every frame.
        if(collision.gameObject.name == "prey1")
        {
            chasing = false;
        }

    }
    // Update is called once per frame
    void Update()
    {
        movement.x = 0;
        movement.y = 0;
        movement.z = 0;
        time += Time.deltaTime;
        chasing = false;
        // below is the line of sight attempt
        for (float i = -0.8f; i <= 0.8; i += 0.2f)
        {
            RaycastHit hit;
            // The local direction (i, 0, 1) is not normalized; i starts at -0.8 and rises by 0.2,
            // fanning the rays across the front, with positive i tilting toward local +x.
            Ray ray = new Ray(transform.position, transform.TransformDirection(new Vector3 (Vector3.forward.x + i, 0 , Vector3.forward.z + 0)));
            if (Physics.Raycast(ray, out hit, 20))
            {
                GameObject hitObject = hit.transform.gameObject;
               if (hitObject.name == "Capsule")
                {
                    chasing = true;
                    target = hitObject.transform.position;
                    transform.LookAt(target);
                    movement = transform.forward*speed;
                    // Moves a fixed 0.01 units, not scaled by deltaTime, and does so once for each
                    // ray that hits the Capsule, so a target crossing several rays pulls the enemy
                    // further in that frame.
                    transform.position = Vector3.MoveTowards(transform.position, target, .01f);
                }
                hitPoint = hit.point;
            }
        }
       if(!chasing)
        {
            // The wandering speed replaces the serialized value from here on.
            speed = 6;
            for (float i = -0.8f; i <= 0.8; i += 0.2f)
            {
                RaycastHit hit;
                Ray ray = new Ray(transform.position, transform.TransformDirection(new Vector3 (Vector3.forward.x + i, 0 , Vector3.forward.z + 0)));
                if (Physics.Raycast(ray, out hit, 6))
                {
                    GameObject hitObject = hit.transform.gameObject;
                    if (hitObject.name != "Capsule")
                    {
                        // Turns 1 degree for each ray that hits something other than the Capsule
                        // within 6 units, so more blocked rays give a sharper turn in one frame.
                        transform.Rotate(new Vector3(0,-1f,0),Space.Self);
                    }
                }
            }
            if(time < 3)
            {
                movement.y = 0;
                float step = speed * Time.deltaTime;
                if(turning >0)
                {
                    turning--;
                    transform.Rotate(new Vector3(0,-1f,0),Space.Self);
                }
                movement = transform.forward * speed;
                // Moves step units along forward; for example, speed 6 at deltaTime 0.02 gives
                // 0.12 units this frame.
                transform.position = Vector3.MoveTowards(transform.position, transform.position + movement, step);
            }
            else{time = 0;  
                    if(turning == 0)
                    {
                        // The int overload gives 0 to 89; the turn then unwinds by 1 degree per
                        // wandering frame, so 30 gives a 30-degree left turn over 30 frames.
                        turning = Random.Range(0,90);
                    }
                }
        }
        //debug lines for better visions
        movement = Vector3.zero;
        // Ray lengths here are 20 or 12, independent of the 20 and 6 used for the actual raycasts.
        Vector3 forward = transform.TransformDirection(Vector3.forward) * 20;
        Vector3 right = transform.TransformDirection(new Vector3 (Vector3.forward.x-.4f , 0 , Vector3.forward.z-0)) *20;
        Vector3 right1 = transform.TransformDirection(new Vector3 (Vector3.forward.x-.2f , 0 , Vector3.forward.z-0)) *12;
        Vector3 right2 = transform.TransformDirection(new Vector3 (Vector3.forward.x-.6f , 0 , Vector3.forward.z-0)) *12;
        Vector3 right3 = transform.TransformDirection(new Vector3 (Vector3.forward.x-.8f , 0 , Vector3.forward.z-0)) *12;
        Vector3 left1 = transform.TransformDirection(new Vector3 (Vector3.forward.x+.2f , 0 , Vector3.forward.z+0)) *12;
        Vector3 left2 = transform.TransformDirection(new Vector3 (Vector3.forward.x+.4f , 0 , Vector3.forward.z+0)) *12;
        Vector3 left3 = transform.TransformDirection(new Vector3 (Vector3.forward.x+.6f , 0 , Vector3.forward.z+0)) *12;
        Vector3 left = transform.TransformDirection(new Vector3 (Vector3.forward.x+.8f , 0 , Vector3.forward.z+0)) *12;

       
        Debug.DrawRay(transform.position, forward, Color.green);
        Debug.DrawRay(transform.position, right, Color.blue);
        Debug.DrawRay(transform.position, right1, Color.blue);
        Debug.DrawRay(transform.position, right2, Color.green);
        Debug.DrawRay(transform.position, right3, Color.green);
        Debug.DrawRay(transform.position, left1, Color.green);
        Debug.DrawRay(transform.position, left2, Color.green);
        Debug.DrawRay(transform.position, left3, Color.green);
        Debug.DrawRay(transform.position, left, Color.green);
    }
}
