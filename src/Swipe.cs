/*
 * Records the world points where a mouse press starts and where the cursor leaves the object, and
 * clears both on release.
 */
using UnityEngine;

public class Swipe : MonoBehaviour
{

    private Vector3 start_pos;
    private Vector3 end_pos;

    void OnMouseDown()
    {
        start_pos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
    }

    void OnMouseUp()
    {

        start_pos = new Vector3(0, 0, 0);
        end_pos = new Vector3(0, 0, 0);
    }

    void OnMouseExit()
    {
        end_pos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
    }

}
