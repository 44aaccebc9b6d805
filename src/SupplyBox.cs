using UnityEngine;
using UnityEngine.UI;

public class SupplyBox : MonoBehaviour
{
    private Rigidbody2D boxRb;
    private bool landed;

    // Start is called before the first frame update
    void Start()
    {
        boxRb = GetComponent<Rigidbody2D>();
    }

    // Update is called once per frame
    void Update()
    {
        // Below -6 a box counts as missed even without hitting the trigger.
        if (transform.position.y <= -6)
        {
            BoxLost();
        }
    }

    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.CompareTag("Boat") && !landed)
        {
            landed = true;
            AddScore();
            // Destroy waits for the frame's end, so landed blocks a lost life.
            Destroy(gameObject);
        }

        if (col.gameObject.name == "BoxTrigger")
        {
            BoxLost();
        }
    }

    public void BoxLost()
    {
        if (landed)
            return;
        landed = true;
        GameManager.hp--;
        Destroy(gameObject);
    }

    void OnMouseDown()
    {
        // Clicking lets gravity pull the box down; until then it hangs without falling.
        boxRb.gravityScale = 1;
        // Plays on the parent, which holds the parachute animator.
        GetComponentInParent<Animator>().Play("ParaAnim");
    }

    void AddScore()
    {
        GetComponentInParent<AudioSource>().Play();
        GameManager.score++;
    }
}
