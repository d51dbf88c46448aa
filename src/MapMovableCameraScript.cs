/*
 * Lets the player drag the map camera with one finger while the map UI is active. It then pulls
 * the camera back to within MAP_MAX_DISTANCE of the player's start position and clamps it to a
 * fixed box, with z held at -10. Any exception in a frame is logged and the rest of that frame
 * skipped.
 */
using System;
using UnityEngine;

public class MapMovableCameraScript : MonoBehaviour
{
    public Transform movableObject;
    /// <summary>
    /// World units moved per screen pixel dragged.
    /// </summary>
    private float horizontalSpeed = 0.004f;
    private float verticalSpeed = 0.004f;
     
    /// <summary>
    /// (-9999, -9999) marks that no drag is in progress.
    /// </summary>
    private UnityEngine.Vector2 startPos = new UnityEngine.Vector2(-9999, -9999);

    private void Update()
    {
        if (MapSC.get() == null || 
            MapSC.get().getMapUI() == null ||
            !MapSC.get().getMapUI().isActiveAndEnabled)
        {
            return;
        }

        try
        {
            if (UnityEngine.Input.touchCount > 0)
            {
                if (UnityEngine.Input.GetTouch(0).phase == TouchPhase.Began)
                {
                    startPos = UnityEngine.Input.GetTouch(0).position;
                }
                else if (UnityEngine.Input.GetTouch(0).phase == TouchPhase.Moved)
                {
                    // A move with no recorded start begins from the current point, so that frame
                    // moves nothing.
                    if(startPos.x == -9999 && startPos.y == -9999)
                    {
                        startPos = UnityEngine.Input.GetTouch(0).position;
                    }
                  
                        float deltaY,deltaX;
                        deltaY = UnityEngine.Input.GetTouch(0).position.y - startPos.y;
                        deltaX = UnityEngine.Input.GetTouch(0).position.x - startPos.x;
                        startPos = UnityEngine.Input.GetTouch(0).position;
                        // The camera moves against the finger so the map follows it: a 100 pixel
                        // drag to the right moves it 0.4 to the left.
                        transform.Translate(deltaX * -horizontalSpeed, deltaY * -verticalSpeed, 0);
                   
                }
                else
                {
                    // Any other phase, stationary included, ends the drag.
                    startPos = new UnityEngine.Vector2(-9999, -9999);
                }
            }

            //moving limit

            UnityEngine.Vector3 centerOfLimit = MapSC.get().getMapUI().getPlayerStartPos();

            float distanceBetweenPoints = UnityEngine.Vector2.Distance(centerOfLimit, transform.position);

            // Past the limit, the camera is pulled straight toward the centre by the overshoot. At
            // distance 12 with a limit of 10, it moves 2 units inward. z is left out of both the
            // distance and the pull.
            if (distanceBetweenPoints > MapSC.get().MAP_MAX_DISTANCE)
            {
                UnityEngine.Vector3 targetVector = (centerOfLimit - transform.position);
                targetVector.z = 0f;
                targetVector = targetVector.normalized;
                targetVector *= distanceBetweenPoints - MapSC.get().MAP_MAX_DISTANCE;
                transform.position += targetVector;
            }

            //Clamper

            float x = transform.position.x;
            // After the distance pull, x is kept within 2 to 120 and y at no more than 2.
            if (x > 120f)
            {
                x = 120f;
            }

            if (x < 2)
            {
                x = 2;
            }
            float y = transform.position.y;
            if (y > 2)
            {
                y = 2;
            }
            transform.position = new UnityEngine.Vector3(x, y, -10f);

        }
        catch (Exception e)
        {
            UnityEngine.Debug.LogError(e);
        }
    }
}
