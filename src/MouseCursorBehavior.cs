/*
 * Each frame, places the object at the mouse's world point offset 1000 units along world z.
 */
using UnityEngine;

namespace FreeCell
{
    public class MouseCursorBehavior : MonoBehaviour
    {
        void Update()
        {
            transform.position = Camera.main.ScreenToWorldPoint(Input.mousePosition) + new Vector3(0, 0, 1000);
        }
    }
}
