/*
 * Moves a firefly along a wandering path around the player mouse and lets the player collect it.
 * On enable it places itself on a circle around the mouse and picks a random goal near the mouse.
 * Each frame it flies forward, turns toward the goal, and picks a new goal once it is close. It
 * deactivates itself when it strays beyond maxDistance or touches a Player-tagged collider, and a
 * touch also adds one light to the game pool.
 */
using UnityEngine;

public class FireFly : MonoBehaviour
{
    #region References
    GameObject mouse;
    #endregion

    [Header("Spawning")]
    public float maxDistance = 10f;

    public float spawnDistance = 1f;

    public float spawnHeight = 1f;

    [Header("Movement")]

    public float turnSpeed = 40f;
    public float speed = 2f;

    float goalDistance = 1f;
    Vector3 goal;

    #region Goal Functions
    void newGoal()
    {
        Vector3 randomSphere = Random.insideUnitSphere;

        // With goalDistance 1 the goal lies within 1 unit of the mouse on X and Z and within 2 ×
        // spawnHeight on Y, and it counts as reached at half that distance.
        randomSphere = new Vector3(
            randomSphere.x * goalDistance, // X only scales down according to distance
            randomSphere.y * spawnHeight * 2, // Y always within heightboundries
            randomSphere.z * goalDistance // Z only scales down according to distance
            );

        goal = randomSphere + mouse.transform.position;
    }
    #endregion

    #region Spawn
    private void OnEnable()
    {
        if (MouseController.instance)
            mouse = MouseController.instance.gameObject;
        else
            mouse = new GameObject("Firefly Origin");

        Vector3 spawnLocation = mouse.transform.position;

        Vector2 rand = Random.insideUnitCircle.normalized * spawnDistance;

        spawnLocation = new Vector3(rand.x, spawnHeight, rand.y) + spawnLocation;

        transform.position = spawnLocation;

        newGoal();
    }
    #endregion

    private void Update()
    {
        if ((transform.position - mouse.transform.position).magnitude > maxDistance)
        {
            gameObject.SetActive(false);
            return;
        }

        transform.position += transform.forward * Time.deltaTime * speed;

        Quaternion current = Quaternion.LookRotation(transform.forward, Vector3.up);
        Quaternion goalRot = Quaternion.LookRotation(goal - transform.position, Vector3.up);

        float angle = Quaternion.Angle(current, goalRot);

        // The lerp fraction is turnSpeed divided by the remaining angle, so the turn is roughly
        // turnSpeed degrees per second: with turnSpeed 40, an angle of 80 and a 0.02 s frame, t is
        // 0.01, about 0.8 degrees.
        transform.rotation = Quaternion.Lerp(current, goalRot, turnSpeed / angle * Time.deltaTime);

        if ((goal - transform.position).magnitude < goalDistance / 2)
        {
            newGoal();
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag("Player") )
        {
            if (GameController.instance)
                GameController.instance.poolLights += 1;
            gameObject.SetActive(false);
            Debug.Log("Collected Fly");
        }
    }
}
