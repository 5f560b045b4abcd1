/*
 * Builds a pool of ten inactive firefly instances under container, then activates the first
 * inactive one every spawnTime seconds.
 */
using System.Collections.Generic;
using UnityEngine;

public class SpawnFirefly : MonoBehaviour
{
    public GameObject firefly;
    public Transform container;

    public float spawnTime = 5;

    List<GameObject> flys = new List<GameObject>();
    // Start is called before the first frame update
    void Start()
    {
        for (int i = 0; i < 10; i++)
        {
            GameObject fly = Instantiate(firefly, container);
            fly.SetActive(false);
            flys.Add(fly);
        }

        // Spawn is looked up by its method name, so renaming it stops spawning.
        InvokeRepeating("Spawn", spawnTime, spawnTime);
    }

    void Spawn()
    {
        // Activates at most one fly per call; if all ten are active, nothing happens.
        foreach (GameObject fly in flys)
        {
            if (!fly.activeInHierarchy)
            {
                fly.SetActive(true);
                break;
            }
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
}
