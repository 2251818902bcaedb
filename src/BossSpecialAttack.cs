/*
 * Plays a one-shot beam effect. Awake keeps only the intro emitting and detaches the hidden end
 * object. Start shows the end object after 0.8 s at this pose, sends it forward and fires both
 * beams. After 1.5 s more it stops every emitter and destroys both objects 3 s later. Meanwhile
 * Update raises the light from 0 to 8 over 2 s and lowers it again once the effect is over.
 */
using UnityEngine;
using System.Collections;

public class BossSpecialAttack : MonoBehaviour {
    public ParticleEmitter inAnim;
    public ParticleEmitter emit01;
    public ParticleEmitter emit02;
    public ParticleEmitter beam01;
    public ParticleEmitter beam02;
    public GameObject end;
    public Light inLight;

    float time = 0;
    bool isOver = false;

    void Awake() {
        inAnim.emit = true;
        emit01.emit = false;
        emit02.emit = false;
        beam01.emit = false;
        beam02.emit = false;

        end.SetActiveRecursively(false);
        // Once detached, the end object moves by its own tween instead of following this
        // transform. That is why it is destroyed separately.
        end.transform.parent = null;
        inLight.intensity = 0;
    }

    // Use this for initialization
    IEnumerator Start() {
        emit01.emit = true;
        emit02.emit = true;

        yield return new WaitForSeconds(0.8f);
        end.SetActiveRecursively(true);
        end.transform.position = transform.position;
        end.transform.rotation = transform.rotation;

        // Sends the end piece from here along the forward direction, 300 units over 40 s. The object
        // is destroyed long before the tween ends.
        iTween.MoveTo(end, iTween.Hash("position", transform.position + transform.forward * 300, "time", 40, "islocal", true));

        beam01.emit = true;
        beam02.emit = true;

        yield return new WaitForSeconds(1.5f);
        isOver = true;
        // Resetting the clock restarts the ramp, so the light now falls from 8 to 0 over 2 s.
        time = 0;

        inAnim.emit = false;
        emit01.emit = false;
        emit02.emit = false;
        beam01.emit = false;
        beam02.emit = false;
        end.particleEmitter.emit = false;

        Destroy(gameObject, 3);
        Destroy(end, 3);
    }

    // Update is called once per frame
    void Update() {
        // time * 0.5 reaches 1 after 2 s, and Lerp clamps beyond that. At 1 s the intensity is 4.
        inLight.intensity = isOver ? Mathf.Lerp(8, 0, time * 0.5f) : Mathf.Lerp(0, 8, time * 0.5f);

        time += Time.deltaTime;
    }
}
