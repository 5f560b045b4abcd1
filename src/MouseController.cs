/*
 * Controls the player mouse: each frame it reads input to move relative to the camera, jumps,
 * keeps itself upright and flickers its lantern. Movement writes the transform directly along the
 * camera's forward and right vectors flattened to the ground plane. Jumping applies a Rigidbody
 * force that is allowed again only after touching a Ground-tagged collider. A static instance lets
 * other scripts, such as the fireflies, find it, and Start needs a Rigidbody and an object tagged
 * PlayerCamera.
 */
using UnityEngine;

public class MouseController : MonoBehaviour
{
    private static MouseController rInstance;

    [Header("Movement")]

    public float movementSpeed;
    public float jumpForce;

    public float rotateSpeed;

    [Header("Lantern")]

    public Light lantern;

    Rigidbody mouseBody;

    bool jumped;

    Transform playerCamera;

    public static MouseController instance
    {
        get
        {
            return rInstance;
        }
    }

    private void Awake()
    {
        if (rInstance != null)
        {
            DestroyImmediate(this);
            return;
        }

        rInstance = this;
    }

    private void OnDestroy()
    {
        if (rInstance == this)
            rInstance = null;
    }

    const string hor = "Horizontal";
    const string vert = "Vertical";
    const string jump = "Jump";
    // Start is called before the first frame update
    void Start()
    {
        mouseBody = GetComponent<Rigidbody>();
        playerCamera = GameObject.FindGameObjectWithTag("PlayerCamera").transform;
    }

    // Update is called once per frame
    void Update()
    {
        CheckControls();
        BalanceBoy();
        FlickerLight();
    }

    #region Movement controls
    void CheckControls()
    {

        CheckMovement();

        if (Input.GetButton(jump) && !jumped)
        {
            mouseBody.AddForce(transform.up * jumpForce);
            jumped = true;
        }
    }

    void CheckMovement()
    {
        Vector3 mousePos = transform.position;

        #region Vertical
        Vector3 vertDir = playerCamera.forward;

        // Dropping Y and renormalising keeps the speed the same however far the camera pitches.
        vertDir.y = 0;
        vertDir = vertDir.normalized;
        vertDir *= movementSpeed * Input.GetAxis(vert) * Time.deltaTime;

        if (Input.GetAxis(vert) > 0 || Input.GetAxis(vert) < 0)
            RotateTowardsFront();

        mousePos += vertDir;
        #endregion

        #region Horizontal
        Vector3 horDir = playerCamera.right;

        horDir.y = 0;
        horDir = horDir.normalized;
        horDir *= movementSpeed * Input.GetAxis(hor) * Time.deltaTime;

        mousePos += horDir;
        #endregion

        transform.position = mousePos;

        if (Input.GetAxis(vert) != 0 || Input.GetAxis(hor) != 0)
            RotateTowardsFront();

        // Squash and stretch

        float squashPlaceholder = 1 - (Mathf.Sin(Time.timeSinceLevelLoad * 10) / 2 + .6f) * .1f;

        // Y swings between 0.89 and 0.99 as sin/2+0.6 spans 0.1 to 1.1, and X and Z get 1/sqrt(Y)
        // so the product of the three stays 1, keeping the volume.
        float invsqrt = 1 / Mathf.Sqrt(squashPlaceholder);
        Vector3 animationScale = new Vector3(invsqrt, squashPlaceholder, invsqrt);

        // An input of 0 gives unit scale and full forward input gives the full animation; at input
        // 0.5 with Y at 0.89 the Y scale is 0.945.
        transform.localScale = new Vector3(1, 1, 1) * (1 - Input.GetAxis(vert)) + animationScale * Input.GetAxis(vert);
    }

    private void OnCollisionEnter(Collision collision)
    {
        if (collision.collider.tag == "Ground")
            jumped = false;
    }

    private void RotateTowardsFront()
    {
        Vector3 camEulerAngles = playerCamera.eulerAngles;

        Vector3 currentEulerAngles = transform.eulerAngles;

        // DeltaAngle gives the signed shortest yaw difference, so the mouse turns by rotateSpeed
        // degrees per second the short way toward the camera's heading.
        float angle = Mathf.DeltaAngle(camEulerAngles.y, currentEulerAngles.y);

        if (angle < 0)
            currentEulerAngles.y += rotateSpeed * Time.deltaTime;
        else if (angle > 0)
            currentEulerAngles.y -= rotateSpeed * Time.deltaTime;

        transform.eulerAngles = currentEulerAngles;
    }
    #endregion

    void BalanceBoy()
    {
        Vector3 currentEulerAngles = transform.eulerAngles;
        //lock some axises so the boy doesnt fall over
        currentEulerAngles.x = 0;
        currentEulerAngles.z = 0;
        transform.eulerAngles = currentEulerAngles;
    }

    private void FlickerLight()
    {
        float flicker = Mathf.PerlinNoise(Time.timeSinceLevelLoad, Time.timeSinceLevelLoad + 100);
        // Perlin noise, roughly in 0 to 1, gives an intensity of about 1 to 2, and the +100 offset
        // makes the second sample coordinate differ from the first.
        lantern.intensity = flicker + 1;
    }
}
