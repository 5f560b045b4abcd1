/*
 * Each frame, moves the camera onto playerMouse's position and turns it by mouse movement:
 * horizontal for yaw, vertical for pitch.
 */
using UnityEngine;

public class CameraController : MonoBehaviour
{
    [Header("References")]
    public Transform playerMouse;

    [Header("Camera Properties")]
    public float cameraSpeed;
    const string hor = "Mouse X";
    const string vert = "Mouse Y";

    void Start()
    {

    }

    void Update()
    {
        transform.position = playerMouse.position;
        CheckInput();
    }

    void CheckInput()
    {
        Vector3 angles = transform.eulerAngles;

        angles.y += cameraSpeed * Input.GetAxis(hor) * Time.deltaTime;

        // Subtracted so moving the mouse up tilts the view up.
        angles.x -= cameraSpeed * Input.GetAxis(vert) * Time.deltaTime;

        transform.eulerAngles = angles;
    }
}
