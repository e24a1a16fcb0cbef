/*
 * Scrolls a renderer's main texture vertically by mouse drag. The press stores the cursor position
 * and the offset at that moment, and each drag frame sets the offset relative to that start.
 */
using UnityEngine;

public class SpriteDrug : MonoBehaviour
{
    private Vector3 screenPoint;
    private Vector3 offset;
    private Vector3 pressPosition;
    private Vector2 pressOffset;

    void OnMouseDown()
    {
        pressPosition = new Vector3(
        Input.mousePosition.x,
        Input.mousePosition.y,
        screenPoint.z
        );
        pressOffset = GetComponent<Renderer>().sharedMaterial.GetTextureOffset("_MainTex");
        Debug.Log(pressOffset);
    }

    void OnMouseDrag()
    {
        Vector3 current = new Vector3(
            Input.mousePosition.x,
            Input.mousePosition.y,
            screenPoint.z
            );
        // 0.0007 per pixel, wrapped into [0,1): from offset 0.9, dragging 200 px down gives 0.9 +
        // 0.14 = 1.04, stored as 0.04. X is reset to 0.
        float height = Mathf.Repeat((pressOffset.y + ((pressPosition.y - current.y) * 0.0007f)), 1f);
        Vector2 texOffset = new Vector2(
           0,
           height
        );

        // sharedMaterial is changed, so every renderer using that material scrolls too.
        GetComponent<Renderer>().sharedMaterial.SetTextureOffset("_MainTex", texOffset);
    }
}
