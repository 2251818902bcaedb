/*
 * Shrinks this object's x scale toward its starting width times Boss.life. Whenever the boss takes
 * damage, it flashes each blinkDamage object red and then back to the color it had at Start.
 */
using UnityEngine;

public class BossLife : MonoBehaviour {
    public float animationSpeed = 0.5f;
    public GameObject[] blinkDamage;

    float oScale = 1;
    /// <summary>
    /// One color per blinkDamage entry, captured once so that every flash returns to the original.
    /// </summary>
    Color[] blinkColor;

    float xRef;

    void Start() {
        oScale = transform.localScale.x;
        blinkColor = new Color[blinkDamage.Length];
        for (int i = 0; i < blinkDamage.Length; i++) {
            blinkColor[i] = blinkDamage[i].renderer.material.color;
        }

        Gameplay.bossDamageEvent += new Gameplay.BossDamage(damage);
    }

    void OnDestroy() {
        Gameplay.bossDamageEvent -= new Gameplay.BossDamage(damage);
    }

    // Update is called once per frame
    void Update() {
        Vector3 tScale = transform.localScale;
        // Lerp clamps Boss.life to 0..1, so the target width runs from 0 to oScale. SmoothDamp
        // gets there in about animationSpeed seconds.
        tScale.x = Mathf.SmoothDamp(transform.localScale.x, Mathf.Lerp(0, oScale, Boss.life), ref xRef, animationSpeed);
        transform.localScale = tScale;
    }

    void damage(Boss.DamageType type, ushort gravity) {
        for (int i = 0; i < blinkDamage.Length; i++) {
            iTween.ColorTo(blinkDamage[i], iTween.Hash("color", Color.red, "time", 0.05f));
            // The 0.5 s delay lets the 0.05 s red tween finish and hold before the 0.2 s fade
            // back.
            iTween.ColorTo(blinkDamage[i], iTween.Hash("color", blinkColor[i], "time", 0.2f, "delay", 0.5f));
        }
    }
}
