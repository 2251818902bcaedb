/*
 * Rig that follows target smoothly and turns about y. The Horizontal input changes yRotation,
 * scaled by yRotSpeedProx, which the camera scripts set, and by 1.5× while Jump is held. A hit
 * disables the rig until the release-damage event. Climate stages above 0 disable it until the
 * climate end event. Captures suspend input only. Winning aims the rig along the boss's yaw and
 * moves it; losing resets the yaw to 0. Awake hands both camera controllers lookAtTarget.
 */
using UnityEngine;

public class CameraOrbitate : MonoBehaviour {
    public CameraControl cam;
    public CameraAlternativeControl cam2;
    public Transform target;
    public Transform lookAtTarget;

    public float followMaxSpeed = 10f;
    public float yRotationSpeed = 10f;
    public float yRotSmoothTime = 1;
    /// <summary>
    /// Static, so CameraControl and BackOfDamage set it without a reference; every instance shares
    /// it.
    /// </summary>
    public static float yRotSpeedProx = 1;

    float yRotation = 0;
    float yRotRef = 0;
    Vector3 velRef;

    bool useInput = true;

    void Awake() {
        // cam and cam2 must both be assigned before Awake.
        cam.target = lookAtTarget;
        cam2.target = lookAtTarget;

        Gameplay.takeDamageEvent += new Gameplay.TakeDamage(takeDamage);
        Gameplay.releaseDamageEvent += new Gameplay.ReleaseDamge(Enable);

        Gameplay.gameWonEvent += new Gameplay.GameWon(GameWon);
        Gameplay.gameLoseEvent += new Gameplay.GameLose(GameLose);

        Gameplay.climateChangeEvent += new Gameplay.ClimateChange(DisableClimate);
        Gameplay.climateEndAnimationEvent += new Gameplay.ClimateEndAnimation(Enable);

        Gameplay.captureGotEvent += new Gameplay.CaptureGot(DisableInput);
        Gameplay.captureEndEvent += new Gameplay.CaptureEnd(EnableInput);
    }

    void OnDestroy() {
        Gameplay.takeDamageEvent -= new Gameplay.TakeDamage(takeDamage);
        Gameplay.releaseDamageEvent -= new Gameplay.ReleaseDamge(Enable);

        Gameplay.gameWonEvent -= new Gameplay.GameWon(GameWon);
        Gameplay.gameLoseEvent -= new Gameplay.GameLose(GameLose);

        Gameplay.climateChangeEvent -= new Gameplay.ClimateChange(DisableClimate);
        Gameplay.climateEndAnimationEvent -= new Gameplay.ClimateEndAnimation(Enable);

        Gameplay.captureGotEvent -= new Gameplay.CaptureGot(DisableInput);
        Gameplay.captureEndEvent -= new Gameplay.CaptureEnd(EnableInput);
    }

    // Update is called once per frame
    void Update() {
        if (target != null) {
            // followMaxSpeed is passed as SmoothDamp's smooth time in seconds, so a larger value
            // follows more slowly.
            transform.position = Vector3.SmoothDamp(transform.position, target.position, ref velRef, followMaxSpeed);
        }
        if (useInput) {
            // Degrees per second are yRotationSpeed × yRotSpeedProx. With the defaults and prox 2
            // that is 20°/s, or 30°/s while Jump is held.
            yRotation -= Input.GetAxis("Horizontal") * Time.deltaTime * (Input.GetButton("Jump") ? yRotationSpeed * yRotSpeedProx * 1.5f : yRotationSpeed * yRotSpeedProx);
        }
        Vector3 o = transform.eulerAngles;
        // yRotation grows without wrapping; SmoothDampAngle still takes the shortest way. Holding
        // Jump cuts the smoothing time by 25%.
        o.y = Mathf.SmoothDampAngle(o.y, yRotation, ref yRotRef, Input.GetButton("Jump") ? yRotSmoothTime * 0.75f : yRotSmoothTime);
        transform.eulerAngles = o;
    }

    void takeDamage(Damage.Type type) {
        // Stops following and turning altogether, not just input.
        enabled = false;
    }

    void Enable() {
        enabled = true;
    }

    void Disable() {
        enabled = false;
    }

    void EnableInput() {
        useInput = true;
    }

    void DisableInput() {
        useInput = false;
    }

    void DisableClimate(int climateStage) {
        if (climateStage > 0) {
            enabled = false;
        }
    }

    void GameLose() {
        useInput = false;

        yRotation = 0;

        target = null;
    }

    void GameWon() {
        useInput = false;
        // Boss.trans must be set when the win event fires.
        yRotation = Boss.trans.rotation.eulerAngles.y;

        target = null;

        // Moves to world x 0, 12 units below the current height, z -14, with iTween's default
        // timing.
        iTween.MoveTo(gameObject, iTween.Hash("position", new Vector3(0, transform.position.y - 12, -14)));
    }
}
