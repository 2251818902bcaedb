/*
 * Sorts the distance to target into close, medium or far using two thresholds. It counts the
 * seconds spent in the current band, and the timer restarts on a change or a resetTime call.
 */
using UnityEngine;

public class RangeTarget : MonoBehaviour {
    public Transform target;
    public float closeRange = 1;
    public float farRange = 1;

    public enum Range { close, medium, far };

    Range currentRange = Range.medium;
    Range lastRange;
    float timeInRange = 0;

    void Update() {
        verifyRangeChange();
        verifyResetTime();
        timeInRange += Time.deltaTime;
    }

    void verifyRangeChange() {
        // Below closeRange is close and below farRange is medium. With the defaults of 1 and 1,
        // medium is never chosen.
        float dist = Vector3.Magnitude(transform.position - target.position);

        if (dist < closeRange) {
            currentRange = Range.close;
        } else if (dist < farRange) {
            currentRange = Range.medium;
        } else {
            currentRange = Range.far;
        }
    }

    void verifyResetTime() {
        if (currentRange != lastRange) {
            lastRange = currentRange;
            // A new band starts from 0; Update then adds this frame's deltaTime.
            timeInRange = 0;
        }
    }

    public void resetTime() {
        timeInRange = 0;
    }

    public Range range {
        get { return currentRange; }
    }

    public float time {
        get { return timeInRange; }
    }
}
