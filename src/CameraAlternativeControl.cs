/*
 * Moves the camera on a circle of radius distance in the local y-z plane. percentage is an angle
 * in degrees: 0 puts it straight above on +y, 90 puts it at +z. The Vertical axis changes the
 * angle within min..max, and the shown angle smooths toward it. A hit pauses input briefly.
 * Climate stages above 0 and captures disable the component, and the matching end events re-enable
 * it. Winning or losing stops input, restores the starting angle and drops the look target.
 */
using UnityEngine;
using System.Collections;

public class CameraAlternativeControl : MonoBehaviour {
    [HideInInspector]
    public Transform target;

    public float speed = 1;

    /// <summary>
    /// A target angle in degrees, not a 0..1 fraction; HeightTarget compares against this value.
    /// </summary>
    public float percentage = 0;

    public float max = 360;
    public float min = 0;

    public float distance = 1f;

    float currPercentage;

    float percentageReference = 0;

    bool inDamage = false;

    /// <summary>
    /// Starting angle, restored on win or loss.
    /// </summary>
    float oPercentage;

    bool useInput = true;
    // Use this for initialization
    void Awake() {
        Gameplay.takeDamageEvent += new Gameplay.TakeDamage(takeDamage);
        Gameplay.climateChangeEvent += new Gameplay.ClimateChange(DisableClimate);
        Gameplay.climateEndAnimationEvent += new Gameplay.ClimateEndAnimation(Enable);
        Gameplay.gameWonEvent += new Gameplay.GameWon(GameWon);
        Gameplay.gameLoseEvent += new Gameplay.GameLose(GameLose);

        oPercentage = percentage;

        Gameplay.captureGotEvent+= new Gameplay.CaptureGot(Disable);
        Gameplay.captureEndEvent += new Gameplay.CaptureEnd(Enable);
    }

    void OnDestroy() {
        Gameplay.takeDamageEvent -= new Gameplay.TakeDamage(takeDamage);
        Gameplay.climateChangeEvent -= new Gameplay.ClimateChange(DisableClimate);
        Gameplay.climateEndAnimationEvent -= new Gameplay.ClimateEndAnimation(Enable);
        Gameplay.gameWonEvent -= new Gameplay.GameWon(GameWon);
        Gameplay.gameLoseEvent -= new Gameplay.GameLose(GameLose);

        Gameplay.captureGotEvent -= new Gameplay.CaptureGot(Disable);
        Gameplay.captureEndEvent -= new Gameplay.CaptureEnd(Enable);
    }

    // Update is called once per frame
    void Update() {
        if (!inDamage && useInput) {
            // A positive axis lowers the angle, moving the camera toward the top of the circle.
            percentage -= Input.GetAxis("Vertical") * speed * Time.deltaTime;
            percentage = Mathf.Clamp(percentage, min, max);
        }

        // currPercentage starts at 0, not at percentage. On the first frames the camera therefore
        // swings down from the top to the starting angle over roughly 0.4 s.
        currPercentage = Mathf.SmoothDamp(currPercentage, percentage, ref percentageReference, 0.4f);

        // Example: at 30° with distance 10, z = 5 and y ≈ 8.66.
        float z = Mathf.Sin(currPercentage * Mathf.Deg2Rad);
        float y = Mathf.Cos(currPercentage * Mathf.Deg2Rad);

        Vector3 pos = transform.localPosition;
        pos.z = z * distance;
        pos.y = y * distance;
        transform.localPosition = pos;
    }

    void LateUpdate() {
        if (target != null) {
            transform.LookAt(target);
        }
    }

    void takeDamage(Damage.Type type) {
        inDamage = true;
        // Restarting means a new hit gets a full pause, so an older coroutine cannot clear
        // inDamage early.
        StopAllCoroutines();
        StartCoroutine(animateDamage(type));
    }

    IEnumerator animateDamage(Damage.Type type) {
        // Other types skip the wait. inDamage is then cleared inside StartCoroutine itself, and
        // input is never paused.
        switch (type) {
            case Damage.Type.hight:
                yield return new WaitForSeconds(1);
                break;
            case Damage.Type.mid:
                yield return new WaitForSeconds(0.5f);
                break;
        }
        inDamage = false;
    }

    void Enable() {
        enabled = true;
    }

    void Disable() {
        enabled = false;
    }

    void DisableClimate(int climateStage) {
        // Stage 0 leaves the camera running.
        if (climateStage > 0) {
            enabled = false;
        }
    }

    void GameWon() {
        useInput = false;
        percentage = oPercentage;
        // Without a target, LateUpdate stops aiming, so the camera keeps its last facing as it
        // slides back.
        target = null;
    }

    void GameLose() {
        useInput = false;

        percentage = oPercentage;
        target = null;
    }
}
