using UnityEngine;

/// <summary>
/// Moves this object along positionDirection by how far the screen aspect differs from 1.7181818.
/// </summary>
public class Reconfigure : MonoBehaviour {

    
    public Vector3 positionDirection = Vector3.zero;
    Vector3 offset;

	void Awake () {
       
        Gameplay.screenSizeChangeEvent += ScreenChange; 
        ScreenChange();

	}

    void OnDestroy() {

        Gameplay.screenSizeChangeEvent -= ScreenChange;

    }

    void ScreenChange() {
    // Only the change from the last offset is added, so the object sits at the current aspect's
    // offset, e.g. a 4:3 screen gives 1.7181818 - 1.333 = 0.385 units.
    Vector3 o = positionDirection * (1.7181818f - (float)Screen.width / Screen.height  );
    gameObject.transform.position += o - offset;
    offset = o;
    }
}
