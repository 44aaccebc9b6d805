/*
 * Drives a boat sideways at a random constant speed, leftward when spawned right of x 0. It plays
 * a particle effect when a SupplyBox-tagged collider enters its trigger, and destroys itself once
 * no camera renders it.
 */
using UnityEngine;

public class Boat : MonoBehaviour
{
    [SerializeField] private float boatMinSpeed;
    [SerializeField] private float boatMaxSpeed;
    float boatSpeed;
    [SerializeField] private ParticleSystem thanks;
    Vector3 spawnPosition;

    Rigidbody2D boatRb;
    // Start is called before the first frame update
    void Start()
    {
        boatRb = GetComponent<Rigidbody2D>();
        spawnPosition = transform.position;
        boatSpeed = Random.Range(boatMinSpeed, boatMaxSpeed);       
        // This runs before velocity is set because it only flips boatSpeed; spawn x 3 with speed 2
        // gives velocity -2.
        ChangeDirection();
        boatRb.velocity = new Vector2(boatSpeed, 0);
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void ChangeDirection()
    {
        if (spawnPosition.x > 0)
        {
            boatSpeed *= -1;
        }
    }

    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.CompareTag("SupplyBox"))
        {
            thanks.Play();
        }
    }

    private void OnBecameInvisible()
    {
        Destroy(gameObject);
    }
}
