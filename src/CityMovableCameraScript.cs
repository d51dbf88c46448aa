using System;
using UnityEngine;

/// <summary>
/// Drags the city camera sideways with one finger while the city allows it, and scrolls it to a
/// given x on request. x stays within [minX, maxX].
/// </summary>
public class CityMovableCameraScript : MonoBehaviour
{
    public float minX = 0f;
    public float maxX = 40f;
    public float scrollSpeed = 20f;

    private float horizontalSpeed = 0.01f;
    private const float NO_ANCHOR = -9999f;
    private float startTouchX = NO_ANCHOR;

    private bool isScrolling = false;
    private float targetX = 0f;
    private AdsDelegateEndAds onScrollFinished = null;

    /// <summary>
    /// The camera glides to x (clamped) and then calls onDone; dragging is ignored meanwhile.
    /// </summary>
    public void scrollCameraTo(float x, AdsDelegateEndAds onDone)
    {
        targetX = clampX(x);
        onScrollFinished = onDone;
        isScrolling = true;
    }

    private float clampX(float x)
    {
        if (x > maxX)
        {
            return maxX;
        }
        if (x < minX)
        {
            return minX;
        }
        return x;
    }

    private void setX(float x)
    {
        Vector3 pos = transform.position;
        transform.position = new Vector3(clampX(x), pos.y, pos.z);
    }

    private void Update()
    {
        try
        {
            if (isScrolling)
            {
                updateScrolling();
                return;
            }

            if (CitySC.get() == null || !CitySC.get().canMoveCamera() || Input.touchCount <= 0)
            {
                startTouchX = NO_ANCHOR;
                return;
            }

            Touch touch = Input.GetTouch(0);
            if (touch.phase == TouchPhase.Began || (touch.phase == TouchPhase.Moved && startTouchX == NO_ANCHOR))
            {
                startTouchX = touch.position.x;
            }
            else if (touch.phase == TouchPhase.Moved)
            {
                // The camera moves opposite the finger so the city follows it.
                float deltaX = touch.position.x - startTouchX;
                startTouchX = touch.position.x;
                setX(transform.position.x - deltaX * horizontalSpeed);
            }
            else
            {
                startTouchX = NO_ANCHOR;
            }
        }
        catch (Exception e)
        {
            Debug.LogError(e);
        }
    }

    private void updateScrolling()
    {
        float x = transform.position.x;
        float step = scrollSpeed * Time.unscaledDeltaTime;
        if (Math.Abs(targetX - x) <= step)
        {
            setX(targetX);
            isScrolling = false;
            AdsDelegateEndAds done = onScrollFinished;
            onScrollFinished = null;
            if (done != null)
            {
                done();
            }
            return;
        }
        setX(x + (targetX > x ? step : -step));
    }
}
