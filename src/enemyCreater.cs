/*
 * Every 10 seconds, clones the scene object named enemy and places it at one of two fixed spawn
 * points.
 */
using UnityEngine;

public class enemyCreater : MonoBehaviour
{
    float Countdown = 10;
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        Countdown -= Time.deltaTime;
        if(Countdown < 0)
        {
            GameObject enemy = Instantiate(GameObject.Find("enemy"));
            // The int overload returns -2, -1, 0 or 1, so each spawn point is picked half the
            // time.
            int pick = Random.Range(-2,2);
            Debug.Log(pick);
            if(pick < 0)
            {enemy.transform.position =new Vector3(-188, 8.5f, 130);}
            else if (pick >= 0)
            {enemy.transform.position =new Vector3(-188, 8.5f, -136);}
            // Resetting after spawning keeps one clone per 10-second period.
            Countdown = 10;
        }
    }
}
