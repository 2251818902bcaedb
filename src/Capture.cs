/*
 * Runs the boss capture sequence when Gameplay raises its capture event. It plays the Capture
 * animation and reports captureGot, then on the next Update plays the hand win animation and
 * reports captureEnd before switching itself off.
 */
using UnityEngine;
using System.Collections;

public class Capture : MonoBehaviour 
{
	public GameObject stin;
	public GameObject way;

	private bool canPlay = false;

	void Awake (){
		Gameplay.captureEvent += startCaptureAnimation;

		// Starts disabled so Update does nothing until a capture begins.
		enabled = false;
	}

	void OnDestroy ()
	{
		Gameplay.captureEvent -= startCaptureAnimation;
	}

	void Update () 
	{
		if (canPlay) {
			Debug.Log("Capture");
			canPlay = false;
			StopAllCoroutines();
			StartCoroutine(animateEnd(true));
		}
	}

	void startCaptureAnimation ()
	{
		enabled = true;
		
		StartCoroutine(animateStart());
	}

	IEnumerator animateStart (){
		yield return new WaitForSeconds(BossAnimations.PlayAnimation (BossAnimations.AnimationList.Capture, false));
		
		Gameplay.captureGot ();
		canPlay = true;
	}

	IEnumerator animateEnd (bool stinflyWon){
		yield return new WaitForSeconds(BossAnimations.PlayAnimation ((stinflyWon)? BossAnimations.AnimationList.HandStinflyWin : BossAnimations.AnimationList.HandStinflyLose, false));
	
		Gameplay.captureEnd ();
		enabled = false;

	}
}
