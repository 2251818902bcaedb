/*
 * Plays a 10 s climate cutscene each time Gameplay raises a stage above 0. It switches off the
 * main camera, shows the animation object at zero rotation and turns it linearly to 160 degrees
 * about Y. It then restores the camera, hides the object and raises climateEndAnimation.
 * isAnimating drops further stage events during the cutscene instead of queuing them.
 */
using UnityEngine;
using System.Collections;

public class ClimateManager : MonoBehaviour {

    bool isAnimating;

    public GameObject climate01   = null;
    public GameObject climageAnim = null;
    public Camera mainCam         = null;


    void Awake() {
    Gameplay.climateChangeEvent += climateChangeCallback;
    climate01.SetActiveRecursively(true);
    climageAnim.SetActiveRecursively(false);
    }

    void OnDestroy() {
    Gameplay.climateChangeEvent -= climateChangeCallback;
    }

    void climateChangeCallback(int climateStage) {
         // Stage 0 or below never starts the cutscene.
         if(!isAnimating && climateStage > 0) {
         StartCoroutine( animateClimate(climateStage) );
         }
    }



	void Update () {
	
	}

    IEnumerator animateClimate( int climateStage) {

    isAnimating = true;

    mainCam.enabled = false;

    climageAnim.SetActiveRecursively(true);
    climageAnim.transform.localEulerAngles = Vector3.zero ;
    iTween.RotateTo(climageAnim, iTween.Hash("y", 160, "time", 10f , "easetype", iTween.EaseType.linear) );

    yield return new WaitForSeconds(10f);

    // Stops the tween in case it has not quite finished when the 10 s wait ends.
    iTween.Stop(climageAnim);

    mainCam.enabled = true;
    climageAnim.SetActiveRecursively(false);

    Gameplay.climateEndAnimation();

    isAnimating = false;
    }

}
