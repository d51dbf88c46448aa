using UnityEngine;

/// <summary>
/// Shakes the camera for a given game time by moving it a random small offset each frame; the
/// offset is taken back each frame and at the end.
/// </summary>
public class TORVOROCameraShakeScript : MonoBehaviour
{
    public float shakeAmount = 0.1f;
    private float shakeTimeLeft = 0;
    private Vector3 appliedOffset = Vector3.zero;

    public void startShaking(float time)
    {
        shakeTimeLeft = Mathf.Max(shakeTimeLeft, time);
    }

    void Update()
    {
        transform.position = transform.position - appliedOffset;
        appliedOffset = Vector3.zero;
        if (shakeTimeLeft <= 0)
        {
            return;
        }
        shakeTimeLeft -= Time.deltaTime;
        appliedOffset = new Vector3(Random.Range(-shakeAmount, shakeAmount), Random.Range(-shakeAmount, shakeAmount), 0);
        transform.position = transform.position + appliedOffset;
    }
}
