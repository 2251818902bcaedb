/*
 * Drives the sting charge by shrinking the distance of the CameraAlternativeControl on the same
 * object. When the cooldown is over and the player is not in damage, pressing Fire2 without Jump
 * starts a charge; half a second later it pulls the target distance to zero. Gameplay events end
 * the charge on a boss hit or on damage, and switch the component off during climate changes,
 * captures and game over.
 */
using UnityEngine;
using System.Collections;

public class DistanceCharge : MonoBehaviour 
{
	private CameraAlternativeControl cam;

	private float oDist;
	private float cDist;

	private bool charging = false;

	public float damage = 1;

	public float minSpeed;
	public float maxSpeed = 1f;
	public float cooldown = 1f;
	private float speed;
	private float coolCount = -1f;

	private bool inDamage = false;

	public TrailRenderer tail;

	public AudioSource stingAudio;

	void Start () 
	{
		cam = GetComponent<CameraAlternativeControl> ();

		cDist = oDist = cam.distance;

		speed = minSpeed;

		Gameplay.bossPlayerCollEvent += Hit;
		Gameplay.takeDamageEvent += takeDamage;
		Gameplay.releaseDamageEvent += release;
		Gameplay.climateChangeEvent += DisableClimate;
		Gameplay.climateEndAnimationEvent += Enable;
		Gameplay.gameLoseEvent += GameOver;
		Gameplay.gameWonEvent += GameOver;
		Gameplay.captureGotEvent += Disable;
		Gameplay.captureEndEvent += Enable;
	}
	void OnDestroy()
	{
		Gameplay.bossPlayerCollEvent -= Hit;
		Gameplay.takeDamageEvent -= takeDamage;
		Gameplay.releaseDamageEvent -= release;
		Gameplay.climateChangeEvent -= DisableClimate;
		Gameplay.climateEndAnimationEvent -= Enable;
		Gameplay.gameLoseEvent -= GameOver;
		Gameplay.gameWonEvent -= GameOver;
		Gameplay.captureGotEvent -= Disable;
		Gameplay.captureEndEvent -= Enable;
	}

	void Update () 
	{
		// Each frame eases the camera distance toward cDist at the current speed, and a charge
		// raises speed to maxSpeed so the dash closes faster.
		cam.distance = Mathf.Lerp (cam.distance, cDist, speed * Time.deltaTime);

		if (coolCount < 0) {
			if (!inDamage && (Input.GetButtonDown ("Fire2") && !Input.GetButton ("Jump"))) {
					StartCoroutine (animate ());

					charging = true;

					speed = maxSpeed;
					tail.time = 3f;

					PlayerAnimations.PlayAnimation (PlayerAnimations.AnimationList.Sting);

					Gameplay.charge ();

					coolCount = cooldown;
			}
		}
		else {
				coolCount -= Time.deltaTime;
		}

		// Once the distance nearly reaches zero the charge ends, restoring the rest distance and
		// minSpeed.
		if (cam.distance < 0.05f){
			Reset();
		}
	}

	void Hit ()
	{
		// Damage is sent only if the collision happens during a charge; Reset follows either way.
		if (charging){
			Gameplay.chargeDamage(damage);
		}

		Reset();
	}

	void takeDamage (Damage.Type type){
		Reset();
		inDamage = true;
	}

	void release (){
		inDamage = false;
	}

	void Reset ()
	{
		StopAllCoroutines ();

		if (charging) {
			charging = false;
			cDist = oDist;
			speed = minSpeed;
			tail.time = 0;
		}
	}

	void Enable ()
	{
		this.enabled = true;
	}

	void Disable ()
	{
		this.enabled = false;
	}

	void DisableClimate (int climateStage){
		if (climateStage > 0)
			this.enabled = false;
	}

	IEnumerator animate (){
		yield return new WaitForSeconds (0.5f);

		stingAudio.Play ();
		cDist = 0f;
	}

	void GameOver ()
	{
		enabled = false;
	}
}
