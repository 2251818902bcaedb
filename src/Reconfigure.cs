using UnityEngine;

/// <summary>
/// Moves this object along positionDirection by how far the screen aspect differs from 1.7181818.
/// </summary>
public class Reconfigure : MonoBehaviour {

    
    public Vector3 positionDirection = Vector3.zero;

	void Awake () {
       
        Gameplay.screenSizeChangeEvent += ScreenChange; 
        ScreenChange();

	}

    void OnDestroy() {

        Gameplay.screenSizeChangeEvent -= ScreenChange;

    }

    void ScreenChange() {
    // The offset is added, not set, so every screen-size event moves the object again, e.g. a 4:3
    // screen gives 1.7181818 - 1.333 = 0.385 units.
    gameObject.transform.position += positionDirection * (1.7181818f - (float)Screen.width / Screen.height  );
    }
}
