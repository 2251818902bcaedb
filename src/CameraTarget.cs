/*
 * Moves this object smoothly to target's position each frame, and can snap there in Start.
 * SetTarget changes what it follows; null pauses following.
 */
using UnityEngine;

public class CameraTarget : MonoBehaviour {
    public Transform target;
    public bool setiniticalPosition;
    public float maxSpeed = 10f;

    static CameraTarget instance;
    Vector3 velRef;

    void Start() {
        if (setiniticalPosition) {
            transform.position = target.position;
        }
    }

    // Update is called once per frame
    void Update() {
        if (target == null) {

            return;
        }

        // maxSpeed is SmoothDamp's smooth time in seconds, so larger values follow more slowly.
        transform.position = Vector3.SmoothDamp(transform.position, target.position, ref velRef, maxSpeed);
    }

    public void SetTarget(Transform newTarget) {
        target = newTarget;
    }

}
