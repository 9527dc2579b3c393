/*
 * Rotates the gun about its y axis each frame by the camera's horizontal input for that frame.
 */
using UnityEngine;

public class GunBehavior : MonoBehaviour

{
    [SerializeField] Transform playerCam;
    [SerializeField] Transform player;
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        WeldeTra.CameraRotate cameraRotation = GameObject.Find("FpsCam").GetComponent<WeldeTra.CameraRotate>();
        // RotateX is this frame's raw mouse delta, so the gun turns by the delta rather than to an
        // absolute angle.
        transform.Rotate(new Vector3(0, cameraRotation.RotateX,0));
    }
}
