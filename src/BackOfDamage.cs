/*
 * Temporarily takes over the camera after a hit. StartAnimate switches off CameraControl and
 * switches this on. Each frame it eases the shared percentage toward targetPercentage and sets
 * position, field of view, orbit speed and player offset from it, the same way CameraControl does.
 * Within 0.01 of the target it hands control back and releases the gameplay blocks.
 */
using UnityEngine;

[RequireComponent(typeof(Camera))]
public class BackOfDamage : MonoBehaviour {
    CameraControl cam;
    public float targetPercentage;
    public float FOVMultiplier = 1;
    // Use this for initialization
    void Awake() {
        cam = GetComponent<CameraControl>();
        // Starts disabled so that Update only runs between StartAnimate and reaching the target.
        enabled = false;
    }

    // Update is called once per frame
    void Update() {
        // Each frame closes 10% of the remaining gap, so the speed depends on frame rate. For
        // example, 0.25 toward 1 becomes 0.325.
        cam.percentage = Mathf.Lerp(cam.percentage, targetPercentage, 0.1f);
        cam.percentage = Mathf.Clamp(cam.percentage, 0, 1);

        Vector3 o = transform.localPosition;
        o.y = Mathf.Lerp(cam.minY, cam.maxY, cam.percentage);
        o.z = Mathf.Lerp(cam.minZ, cam.maxZ, cam.percentage);
        transform.localPosition = o;

        // The field-of-view bounds ease 20% per frame toward limits scaled by FOVMultiplier. The
        // view itself then picks a point between them by percentage.
        cam.currentMFOV = Mathf.Lerp(cam.currentMFOV, cam.maxFOV * FOVMultiplier, 0.2f);
        cam.currentMiFOV = Mathf.Lerp(cam.currentMiFOV, cam.minFOV * FOVMultiplier, 0.2f);

        camera.fov = Mathf.Lerp(cam.currentMiFOV, cam.currentMFOV, cam.percentage);

        CameraOrbitate.yRotSpeedProx = Mathf.Lerp(cam.mmaxRotVel, cam.minRotVel, cam.percentage);

        o = cam.player.localPosition;
        // The player's z runs from minDistZ at percentage 0 to three times minDistZ at 1.
        o.z = Mathf.Lerp(cam.minDistZ, cam.minDistZ * 3, cam.percentage);
        cam.player.localPosition = o;

        // CameraControl is re-enabled before the damage release is sent, so player control and
        // camera control come back in the same frame.
        if (Mathf.Abs(cam.percentage - targetPercentage) < 0.01f) {
            enabled = false;
            cam.enabled = true;
            PlayerAnimations.PlayAnimation(PlayerAnimations.AnimationList.Foward);
            Gameplay.releaseDamage();
            Gameplay.blokAttack01(false);
        }
    }

    void LateUpdate() {
        if (cam.target != null) {
            transform.LookAt(cam.target);
        }
    }

    public void StartAnimate() {
        if (cam.enabled) {
            cam.enabled = false;
        }
        if (!enabled) {
            enabled = true;
        }
        Gameplay.blokAttack01(true);
    }
}
