/*
 * Sorts the angle of a CameraAlternativeControl into up, middle or down zones using the up and
 * down thresholds. It counts the seconds spent in the current zone, and the timer restarts on a
 * zone change or a resetTime call.
 */
using UnityEngine;

public class HeightTarget : MonoBehaviour
{
    public Transform target;
    public float up;
    public float down;

    public CameraAlternativeControl cam;

    public enum Height { up, middle, down };

    Height currentHeight = Height.middle;
    Height lastHeight;
    float timeInHeight = 0;

    void Start()
    {
        // Thresholds are clamped to the camera's angle range once, in Start.
        up = Mathf.Clamp(up, cam.min, cam.max);
        down = Mathf.Clamp(down, cam.min, cam.max);
    }

    void Update()
    {
        verifyHeightChange();
        verifyResetTime();
        // Added after any reset, so a new zone's timer starts at this frame's deltaTime.
        timeInHeight += Time.deltaTime;
    }

    void verifyHeightChange()
    {
        // Smaller angles sit higher on the circle, so below up counts as up. With up 30 and down
        // 60, 45 is middle. If up exceeds down, this first test wins.
        if (cam.percentage < up)
        {
            currentHeight = Height.up;
        }
        else if (cam.percentage > down)
        {
            currentHeight = Height.down;
        }
        else
        {
            currentHeight = Height.middle;
        }
    }

    void verifyResetTime()
    {
        if (currentHeight != lastHeight)
        {
            lastHeight = currentHeight;
            timeInHeight = 0;
        }
    }

    public void resetTime()
    {
        timeInHeight = 0;
    }


    public Height height
    {
        get { return currentHeight; }
    }

    public float time
    {
        get { return timeInHeight; }
    }
}
