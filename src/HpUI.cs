using UnityEngine;

public class HpUI : MonoBehaviour
{
    [SerializeField] private int hpSlot;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Each heart icon hides itself once hp falls below its slot number; it never reactivates.
        if (GameManager.hp < hpSlot)
        {
            gameObject.SetActive(false);
        }
    }
}
