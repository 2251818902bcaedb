/*
 * Animates the camera during a swing attack by taking over from CameraControl. StartAnimate
 * disables CameraControl and plays Attack02; when that clip ends, this component is enabled and
 * its Update eases the shared percentage toward targetPercentage, deriving position, field of
 * view, rotation speed and player offset from it. When percentage comes within 0.01 of the target,
 * or damage arrives mid-swing, control returns to CameraControl and specials are allowed again.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(Camera))]
public class SwingManager : MonoBehaviour 
{
	private CameraControl cam;

	public float targetPercentage = 0f;

	public float FOVMultiplier = 1f;

	void Awake (){
		cam = GetComponent<CameraControl> ();

		enabled = false;
	}

	void Start () 
	{
		Gameplay.takeDamageEvent += takeDamage;
	}

	void OnDestroy ()
	{
		Gameplay.takeDamageEvent -= takeDamage;
	}

	void Update () 
	{
		// Each frame closes a tenth of the remaining gap, so going from 0 toward 1 gives 0.1 and
		// then 0.19.
		cam.percentage = Mathf.Lerp (cam.percentage, targetPercentage, 0.1f);

		cam.percentage = Mathf.Clamp(cam.percentage, 0, 1);

		Vector3 nPos = transform.localPosition;

		nPos.y = Mathf.Lerp (cam.minY, cam.maxY, cam.percentage);
		nPos.z = Mathf.Lerp (cam.minZ, cam.maxZ, cam.percentage);

		transform.localPosition = nPos;

		cam.currentMFOV = Mathf.Lerp (cam.currentMFOV, cam.maxFOV * FOVMultiplier, 0.2f);
		cam.currentMiFOV = Mathf.Lerp (cam.currentMiFOV, cam.minFOV * FOVMultiplier, 0.2f);
		camera.fov = Mathf.Lerp (cam.currentMiFOV, cam.currentMFOV, cam.percentage);

		CameraOrbitate.yRotSpeedProx = Mathf.Lerp (cam.mmaxRotVel, cam.minRotVel, cam.percentage);

		nPos = cam.player.localPosition;

		// The player's z offset runs from minDistZ at percentage 0 to three times minDistZ at
		// percentage 1.
		nPos.z = Mathf.Lerp (cam.minDistZ, cam.minDistZ * 3, cam.percentage);

		cam.player.localPosition = nPos;

		if (Mathf.Abs(cam.percentage - targetPercentage) < 0.01f){

			enabled = false;
			cam.enabled = true;		

			PlayerAnimations.PlayAnimation (PlayerAnimations.AnimationList.Backward);

			Gameplay.canPerfromSpecial(true);
		}
	}

	void LateUpdate ()
	{
		if (cam.target != null)
		transform.LookAt (cam.target);
	}

	public void StartAnimate (){

		cam.enabled = false;

		StartCoroutine (waitAnim (PlayerAnimations.PlayAnimation (PlayerAnimations.AnimationList.Attack02, false, false)));

		Gameplay.blokAttack01 (true);
	}

	IEnumerator waitAnim (float time){

		yield return new WaitForSeconds(time);

		enabled = true;

		PlayerAnimations.PlayAnimation (PlayerAnimations.AnimationList.Foward, false, false);
	}

	void takeDamage (Damage.Type type)
	{
		if (enabled){
			enabled = false;
			cam.enabled = true;
			
			PlayerAnimations.PlayAnimation (PlayerAnimations.AnimationList.Backward);
			
			Gameplay.canPerfromSpecial(true);
		}
	}
}
