/*
 * Drags the camera while mouse button 0 is held, moving it opposite to the mouse motion at 0.75 of
 * the axis value. Every frame it then clamps x to 12..44, y to at most -9, and z to -10.
 */
using UnityEngine;

public class ToolsMovableCamera : MonoBehaviour
{
    public Transform movableObject;

    private int maxX = 44;
    private int minX = 12;

    void Update()
    {
        try
        {
            if (Input.GetMouseButton(0))
            {
                float moveY = 0.75f * Input.GetAxis("Mouse Y"); //get the mouse Y axis inputs
                float moveX = 0.75f * Input.GetAxis("Mouse X"); //get the mouse X axis inputs
          
                transform.Translate(-moveX, -moveY, 0);
            }

            // check for bounds!!!
            float x = transform.position.x; 
            if (x > maxX) 
            {
                x = maxX;
            }
            if (x < minX)
            {
                x = minX;
            }

            float y = transform.position.y;
            if (y > -9f)
            {
                y = -9f;
            }

            // Example: a position of (50, -3) becomes (44, -9, -10).
            transform.position = new Vector3(x, y, -10f);
        }
        catch(System.Exception ex)
        {
            Debug.LogError(ex);
        }
    }
}
