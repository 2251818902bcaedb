/*
 * Turns this object about its y axis toward target while keeping its x and z angles. The Awake
 * value of speed is restored by resetSpeed and on every enable.
 */
using UnityEngine;

public class FaceTarget : MonoBehaviour {
    public Transform target;
    public float speed = 1;
    float backSpeed;
    // Use this for initialization
    void Awake() {
        backSpeed = speed;
    }

    // Update is called once per frame
    void Update() {
        Vector3 direction = target.position - transform.position;

        Vector3 o = transform.eulerAngles;
        // Each frame moves the fraction speed × deltaTime of the remaining turn; speed 1 at 60 fps
        // is 1/60. Only the y angle of the result is kept.
        o.y = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(direction.normalized, Vector3.up), speed * Time.deltaTime).eulerAngles.y;
        transform.eulerAngles = o;
    }

    public void resetSpeed() {
        speed = backSpeed;
    }

    void OnEnable() {
        resetSpeed();
    }

}
