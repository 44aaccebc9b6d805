/*
 * Spawns a boat prefab each time the accumulated frame time reaches spawnInterval, at the
 * spawner's x with small random y and z offsets.
 */
using UnityEngine;

public class BoatSpawner : MonoBehaviour
{
    [SerializeField] private Transform boatPrefab;
    [SerializeField] private float spawnInterval;
    private float timer;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        timer += Time.deltaTime;

        if (timer >= spawnInterval)
        {
            SpawnBoats();
            timer = 0;
        }
    }

    void SpawnBoats()
    {
        Vector3 spawnPos = transform.position;

        // z lands 0 to 1 below the spawner's z; the checks below override it when it falls under
        // -8 or when y rises above 1.
        spawnPos = new Vector3(spawnPos.x, transform.position.y + Random.Range(-0.4f, 0.4f), transform.position.z - Random.value);

        if (spawnPos.z < -8)
            spawnPos.z = transform.position.z - 0.6f;
        if (spawnPos.y > 1)
            spawnPos.z = transform.position.z - Random.Range(0.2f, 0.6f);

        Instantiate(boatPrefab, spawnPos, Quaternion.identity);
    }
}
