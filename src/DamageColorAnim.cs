using UnityEngine;

/// <summary>
/// Tints the first material of the mesh on each boss hit, then fades it back to its original color
/// over damageTime.
/// </summary>
public class DamageColorAnim : MonoBehaviour {
    public Renderer mesh;
    public float damageTime = 1;
    public Color damageColor = Color.red;

    Color oColor;
    float dCount;

    void Start() {

        oColor = mesh.materials[0].GetColor("_Color");
        Gameplay.bossDamageEvent += new Gameplay.BossDamage(checkDamage);
    }

    void OnDestroy() {
        Gameplay.bossDamageEvent -= new Gameplay.BossDamage(checkDamage);
    }

    // Update is called once per frame
    void Update() {
        if (dCount > 0) {
            // The ratio goes from 1 down to 0, so the color moves from damageColor back to the
            // original; Lerp clamps the last frame's negative ratio to the original itself.
            dCount -= Time.deltaTime;
            mesh.materials[0].SetColor("_Color", Color.Lerp(oColor, damageColor, dCount / damageTime));
        }
    }

    void checkDamage(Boss.DamageType type, ushort gravity) {
        dCount = damageTime;
    }
}
