using UnityEngine;

public class Parachute : MonoBehaviour
{
    [SerializeField] private float boxMinSpeed;
    [SerializeField] private float boxMaxSpeed;
    float boxSpeed;

    // Start is called before the first frame update
    void Start()
    {
        boxSpeed = Random.Range(boxMinSpeed, boxMaxSpeed);
    }

    // Update is called once per frame
    void Update()
    {
        // Moves in local space, so a rotated parachute drifts along its own right axis.
        transform.Translate(Vector3.right * boxSpeed * Time.deltaTime);
    }

    /// <summary>
    /// Destroys the whole parachute once off screen, taking any unclicked box with it.
    /// </summary>
    private void OnBecameInvisible()
    {
        Destroy(this.gameObject);
    }

    void AnimEvent()
    {
        // Makes the canopy fully transparent; called from an animation event.
        GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0);
    }
}
