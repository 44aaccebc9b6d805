/*
 * Scrolls the material's main texture horizontally at scrollSpeed, keeping its original vertical
 * offset, and restores the saved offset when disabled.
 */
using UnityEngine;

public class OffsetScroller : MonoBehaviour
{
    public float scrollSpeed;

    private Vector2 savedOffset;

    Renderer objRend;

    void Start()
    {
        objRend = GetComponent<Renderer>();
        savedOffset = objRend.material.GetTextureOffset("_MainTex");
    }

    void Update()
    {
        // Repeat wraps the offset into 0 to 1; time 7 at speed 0.3 gives 0.1.
        float x = Mathf.Repeat(Time.time * scrollSpeed, 1);
        Vector2 offset = new Vector2(x, savedOffset.y);
        objRend.material.SetTextureOffset("_MainTex", offset);
    }

    void OnDisable()
    {
        objRend.material.SetTextureOffset("_MainTex", savedOffset);
    }
}
