/*
 * Main player camera. The Vertical input moves percentage within 0..1, and that value sets local
 * height and depth, field of view, CameraOrbitate's turn speed and the player's z offset. Holding
 * Jump widens the field-of-view bounds by 1.5×. Fire2 starts SwingManager. A hit hands control to
 * BackOfDamage, which disables this component and writes the same fields until it re-enables it.
 * Winning or losing disables it for good.
 */
using UnityEngine;

[RequireComponent(typeof(Camera), typeof(SwingManager), typeof(BackOfDamage))]
public class CameraControl : MonoBehaviour {
    [HideInInspector]
    public Transform target;
    public Transform player;
    public float speed = 1;

    public float minY = -2;
    public float maxY = 12;

    public float minZ = 8.5f;
    public float maxZ = 11;

    public float minFOV = 40;
    public float maxFOV = 75;

    public float minRotVel = 0.5f;
    public float mmaxRotVel = 2;
    /// <summary>
    /// Shared with BackOfDamage: 0 is low and close (y -2, z 8.5), 1 is high and far.
    /// </summary>
    [HideInInspector]
    public float percentage = 0.25f;

    /// <summary>
    /// Field-of-view bounds eased each frame by Update, and by BackOfDamage while it has control.
    /// </summary>
    [HideInInspector]
    public float currentMFOV;
    [HideInInspector]
    public float currentMiFOV;

    [HideInInspector]
    public float minDistZ;
    
    SwingManager swing;
    BackOfDamage back;

    // Use this for initialization
    void Awake() {
        swing = GetComponent<SwingManager>();
        back = GetComponent<BackOfDamage>();

        Vector3 o = transform.localPosition;
        o.y = Mathf.Lerp(minY, maxY, percentage);
        o.z = Mathf.Lerp(minZ, maxZ, percentage);
        transform.localPosition = o;

        // Applies the starting 0.25 at once, so the first frame already matches. With the defaults
        // the field of view is 40 + 0.25 × 35 = 48.75.
        camera.fov = Mathf.Lerp(minFOV, maxFOV, percentage);
        currentMFOV = maxFOV;
        currentMiFOV = minFOV;

        // Needs player assigned before Awake.
        minDistZ = player.localPosition.z;
    }

    void Start() {
        // Removing in OnDestroy works with a new delegate because delegates compare equal by
        // target and method.
        Gameplay.takeDamageEvent += new Gameplay.TakeDamage(takeDamage);
        Gameplay.gameWonEvent += new Gameplay.GameWon(StopControl);
        Gameplay.gameLoseEvent += new Gameplay.GameLose(StopControl);
    }

    void OnDestroy() {
        Gameplay.takeDamageEvent -= new Gameplay.TakeDamage(takeDamage);
        Gameplay.gameWonEvent -= new Gameplay.GameWon(StopControl);
        Gameplay.gameLoseEvent -= new Gameplay.GameLose(StopControl);
    }

    // Update is called once per frame
    void Update() {
        if (Input.GetButtonDown("Fire2")) {
            swing.StartAnimate();
        }

        // A positive axis lowers the camera toward percentage 0.
        percentage -= Input.GetAxis("Vertical") * speed * Time.deltaTime;
        percentage = Mathf.Clamp(percentage, 0, 1);

        Vector3 o = transform.localPosition;
        o.y = Mathf.Lerp(minY, maxY, percentage);
        o.z = Mathf.Lerp(minZ, maxZ, percentage);
        transform.localPosition = o;

        if (Input.GetButton("Jump")) {
            // Approaches 1.5× bounds (60 to 112.5 with the defaults) by 10% of the gap per frame.
            currentMFOV = Mathf.Lerp(currentMFOV, maxFOV * 1.5f, 0.1f);
            currentMiFOV = Mathf.Lerp(currentMiFOV, minFOV * 1.5f, 0.1f);
        } else {
            currentMFOV = Mathf.Lerp(currentMFOV, maxFOV, 0.1f);
            currentMiFOV = Mathf.Lerp(currentMiFOV, minFOV, 0.1f);
        }

        camera.fov = Mathf.Lerp(currentMiFOV, currentMFOV, percentage);

        // At 0 the orbit turns fastest (mmaxRotVel, 2); at 1 it turns slowest (minRotVel, 0.5).
        CameraOrbitate.yRotSpeedProx = Mathf.Lerp(mmaxRotVel, minRotVel, percentage);

        o = player.localPosition;
        // Example: minDistZ 2 at percentage 0.5 gives z = 4.
        o.z = Mathf.Lerp(minDistZ, minDistZ * 3, percentage);
        player.localPosition = o;
    }

    void LateUpdate() {
        if (target != null) {
            transform.LookAt(target);
        }
    }

    void takeDamage(Damage.Type type) {
        // The handover: BackOfDamage disables this component and takes over until its target is
        // reached.
        back.StartAnimate();
    }

    void StopControl() {
        enabled = false;
    }
}
