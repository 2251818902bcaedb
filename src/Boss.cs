/*
 * Runs the boss as a state machine keyed on the static state. changeState records a state and
 * raises stateChange, and the next Update runs that state's entry work once: it toggles the facing
 * and head-look components and starts a coroutine that mostly ends by going back to idle. Idle and
 * turning poll the facing angle and an attack cooldown, and attacks are picked from the stage and
 * the target's height. Gameplay events subscribed in Awake feed defense rolls, damage and capture
 * end, and life dropping below zero advances the stage until maxStages calls Gameplay.gameWon.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Awake also fetches FaceTarget and HeightTarget, and Update uses them in every state, so the
/// object needs those as well.
/// </summary>
[RequireComponent (typeof (RangeTarget), typeof (AngleTarget), typeof (HeadLookController))]
public class Boss : MonoBehaviour {
	public enum DamageType{
		projectile01, charge01
	}
	
	public enum State{
		idle = 0, turning, smash, attack, punch, capture, specialAttack, defense,
		damage, stunned, defeated, won, jump
	}

	/// <summary>
	/// Static, so it is shared by every Boss instance and readable from other classes.
	/// </summary>
	public static State state;
	
	/// <summary>
	/// Set by changeState and cleared by the matching case in Update, so each state's entry work
	/// runs exactly once, one frame after the change.
	/// </summary>
	bool stateChange;
	
	AngleTarget angle;
	HeightTarget height;
	HeadLookController look;
	FaceTarget face;
	
	/// <summary>
	/// Seconds left until the next checkAttack. Defense and damage set it to -1, so the first idle
	/// frame after the entry frame attacks at once.
	/// </summary>
	float attackTime;

	public GameObject specialAttack;
	
	/// <summary>
	/// Animation that the next state's coroutine plays. It is chosen by checkAttack, the damage
	/// handlers or executeDefense. Setting it after changeState in the same call still works,
	/// because the coroutine only starts on the next Update.
	/// </summary>
	BossAnimations.AnimationList anim;
	
	int stage;
	public int maxStages = 3;
	
	public float defenseChance;
	public AudioSource defenseSound;
	
	public AudioSource punchRight, punchLeft;
	
	public float jumpChance;
	public GameObject jumpWave;

	public AudioSource audioSource;
	public AudioClip scream01, scream02;
	
	/// <summary>
	/// Per-stage cooldown ranges. Awake pads short arrays with zeros: empty arrays with maxStages 3
	/// become {0,0,0}, and a zero range runs checkAttack on every idle poll.
	/// </summary>
	public float[] cooldownMin;
	public float[] cooldownMax;

	/// <summary>
	/// Static life fraction. Start resets it to 1, and animateStunned refills it when a new stage
	/// begins.
	/// </summary>
	public static float life = 1.0f;

	public ikLimb leftArm;
	private float leftArmTransition;
	
	public ikLimb rightArm;
	private float rightArmTransition;
	
	/// <summary>
	/// Extra attack rolls used only in stage 2, consumed one per idle poll.
	/// </summary>
	int attackCount;

	public static Transform trans;
	
	void Awake(){
		if( cooldownMin.Length < maxStages )
			System.Array.Resize( ref cooldownMin, maxStages );
		if( cooldownMax.Length < maxStages )
			System.Array.Resize( ref cooldownMax, maxStages );
		
		angle = GetComponent<AngleTarget>();
		look = GetComponent<HeadLookController>();
		face = GetComponent<FaceTarget>();
		height = GetComponent<HeightTarget>();
		
		// Projectiles and charges go to the same defense roll.
		Gameplay.projectileEvent += checkDefense;
		Gameplay.chargeEvent += checkDefense;
		
		Gameplay.projectileDamageEvent += checkDamage;
		Gameplay.chargeDamageEvent += checkDamageCharge;
		
		Gameplay.gameLoseEvent += GameLose;
		Gameplay.gameWonEvent += GameWon;
		Gameplay.captureEndEvent += CaptureEnd;

		trans = transform;
	}
	
	void Start () {
		// Life is static and outlives this object, so every new fight starts it back at full.
		life = 1.0f;
		
		stage = 0;

		Gameplay.climateChange(0);
		
		changeState(State.idle);
		
		// Safe to index here because Awake has already resized the arrays to maxStages.
		attackTime = Random.Range( cooldownMin[stage], cooldownMax[stage] );
	}
	
	/// <summary>
	/// The events are reached through the Gameplay class, so removing the handlers keeps a
	/// destroyed boss from still receiving them.
	/// </summary>
	void OnDestroy(){
		Gameplay.projectileEvent -= checkDefense;
		Gameplay.chargeEvent -= checkDefense;
		
		Gameplay.projectileDamageEvent -= checkDamage;
		Gameplay.chargeDamageEvent -= checkDamageCharge;
		
		Gameplay.gameLoseEvent -= GameLose;
		Gameplay.gameWonEvent -= GameWon;
		Gameplay.captureEndEvent -= CaptureEnd;
	}
	
	/// <summary>
	/// Only idle and turning poll every frame. Attack, punch and smash check life while their
	/// coroutine runs, and the other states wait for a coroutine or an event to change state.
	/// </summary>
	void Update () {
		switch(state){
			case State.idle:
			default:
				if(stateChange){
					stateChange = false;
	
					face.enabled = false;
					look.enabled = true;

					// Leaving a state cancels its coroutine, so that coroutine's closing
					// changeState(State.idle) cannot fire later and cut a newer state short.
					StopAllCoroutines();
					
					BossAnimations.PlayAnimation( BossAnimations.AnimationList.Idle );
				} else {
					checkTurn();
					
					// For example, with cooldownMin 2 and cooldownMax 4 the next attack comes 2 to
					// 4 seconds later.
					attackTime -= Time.deltaTime;
					if( attackTime < 0 ){
						checkAttack();
						attackTime = Random.Range( cooldownMin[stage], cooldownMax[stage] );
						attackCount = 4;
					}
					
					// In stage 2 this runs in the same frame as the cooldown attack, and its
					// checkAttack replaces that first choice. The remaining count then starts one
					// more attack on each idle poll, giving four attacks in a row.
					if( stage == 2 && attackCount > 0 ){
						attackCount--;
						checkAttack();
					}
					
					
					lifeCheck();
				}
			break;
			case State.turning:
				if(stateChange){
					stateChange = false;
	
					face.enabled = true;
					face.resetSpeed();
					look.enabled = true;

					StopAllCoroutines();
					if( angle.getDifAngle > 180){
						BossAnimations.PlayAnimation( BossAnimations.AnimationList.TurnLeft, false );
					} else {
						BossAnimations.PlayAnimation( BossAnimations.AnimationList.TurnRight, false );
					}
				} else {
					// Turning starts when the angle drops below 140 and only stops once it is back
					// between 160 and 200. This gap keeps the boss from flipping between idle and
					// turning near a single threshold.
					checkIdleAngle();
					
					attackTime -= Time.deltaTime;
					if( attackTime < 0 ){
						checkAttack();
						attackTime = Random.Range( cooldownMin[stage], cooldownMax[stage] );
					}
					
					lifeCheck();
				}
			break;
			case State.attack:
				if(stateChange){
					stateChange = false;

					face.enabled = true;
					look.enabled = true;
					
					StopAllCoroutines();
					StartCoroutine( animAttack() );
				}
				
				// Attack and smash are not among the states that take reduced damage, so a hit
				// interrupts them through checkDamage.
				lifeCheck();
			break;
			case State.punch:
				if(stateChange){
					stateChange = false;

					face.enabled = true;
					look.enabled = true;
					
					StopAllCoroutines();
					StartCoroutine( animatePunch() );
				}
				lifeCheck();
			break;
			case State.smash:
				if(stateChange){
					stateChange = false;

					face.enabled = false;
					look.enabled = true;
					
					StopAllCoroutines();
					StartCoroutine( animAttack() );
				}
				lifeCheck();
			break;
			case State.capture:
				if(stateChange){
					stateChange = false;
					// No coroutine runs here. The state stays capture until Gameplay raises
					// captureEndEvent and CaptureEnd returns to idle.
					Gameplay.capture();
				}
			break;
			case State.specialAttack:
				if(stateChange){
					stateChange = false;

					face.enabled = true;
					look.enabled = true;
					
					StopAllCoroutines();
					StartCoroutine( animSpecialAttack() );
				}
			break;
			case State.defense:
				if(stateChange){
					stateChange = false;

					face.enabled = false;
					look.enabled = true;
					
					StopAllCoroutines();
					StartCoroutine( executeDefense() );
					// Forces an attack check as soon as the boss is idle again.
					attackTime = -1;
				}
			break;
			case State.damage:
				if(stateChange){
					stateChange = false;

					face.enabled = false;
					look.enabled = true;
					
					StopAllCoroutines();
					StartCoroutine( animateDamage() );
					attackTime = -1;
				}
			break;
			case State.stunned:
				if(stateChange){
					stateChange = false;

					face.enabled = false;
					look.enabled = false;
					
					StopAllCoroutines();
					StartCoroutine( animateStunned() );
				}
			break;
			case State.defeated:
				if(stateChange){
					stateChange = false;

					face.enabled = false;
					look.enabled = false;
					
					StopAllCoroutines();
					StartCoroutine( animateDefeat() );
				}
			break;
			case State.won:
				if(stateChange){
					stateChange = false;
	
					face.enabled = false;
					look.enabled = false;
				}
			break;
			case State.jump:
				if(stateChange){
					stateChange = false;

					face.enabled = false;
					look.enabled = true;

					StopAllCoroutines();
					StartCoroutine( animateJump() );
				}
			break;
		}
		
		// Runs after the state logic every frame, so the arm targets set by coroutines are eased
		// in and out whatever the state.
		AnimateLimbs();
	}
	
	/// <summary>
	/// Entry work is deferred to the next Update. Calling this twice in one frame keeps only the
	/// last state.
	/// </summary>
	void changeState( State newState ){
		state = newState;
		// A punch cut short by another state would leave the right arm IK engaged.
		rightArmTransition = 0.0f;
		stateChange = true;
	}
	
	/// <summary>
	/// With maxStages 3, life below zero in stage 0 moves to stage 1, changes the climate and stuns
	/// the boss, which refills life. Reaching stage 3 calls Gameplay.gameWon instead.
	/// </summary>
	void lifeCheck(){
		if( life < 0 ){
			stage ++;
			if( stage >= maxStages ){
				Gameplay.gameWon();
			} else {
				Gameplay.climateChange( stage );
				changeState( State.stunned );
			}
		}
	}
	
	/// <summary>
	/// Each branch compares one roll from 0 to 100 against cumulative limits. Stage 0 with the
	/// target up gives smash 40%, punch 40%, special 10% and capture 10%. Stage 2 up gives attack
	/// 25%, punch 25%, special 20% and capture 30%. Jump and special pick their own animations, so
	/// they leave anim unset.
	/// </summary>
	void checkAttack(){
		float random = Random.Range( 0f, 100f );
		
		switch( stage ){
			case 0:
				switch (height.height)
				{
					case HeightTarget.Height.up:
						if( random < 40 ){
							changeState( State.smash );
							anim = BossAnimations.AnimationList.SmashUp;
						} else if( random < 80 ){
							changeState( State.punch );
							anim = BossAnimations.AnimationList.PunchUp;
						} else if( random < 90 ){
							changeState( State.specialAttack );
						} else {
							anim = BossAnimations.AnimationList.Capture;
							changeState( State.capture );
						}
					break;
					case HeightTarget.Height.middle:
					default:
						if( random < 50 ){
							changeState( State.punch );
							anim = BossAnimations.AnimationList.Punch;
						} else if( random < 70 ){
							changeState( State.jump );
						} else if( random < 90 ){
							changeState( State.attack );
							anim = BossAnimations.AnimationList.Attack;
						} else {
							anim = BossAnimations.AnimationList.Capture;
							changeState( State.capture );
						}
					break;
					case HeightTarget.Height.down:
						if( random < 50 ){
							changeState( State.attack );
							anim = BossAnimations.AnimationList.PunchDown;
						} else if( random < 80 ){
							changeState( State.smash );
							anim = BossAnimations.AnimationList.SmashDown;
						} else {
							anim = BossAnimations.AnimationList.Capture;
							changeState( State.capture );
						}
					break;
				}
			break;
			case 1:
				switch (height.height)
				{
					case HeightTarget.Height.up:
						if( random < 35 ){
							changeState( State.attack );
							anim = BossAnimations.AnimationList.Attack;
						} else if( random < 75 ){
							changeState( State.punch );
							anim = BossAnimations.AnimationList.PunchUp;
						} else if( random < 85 ){
							changeState( State.specialAttack );
						} else { 
							anim = BossAnimations.AnimationList.Capture;
							changeState( State.capture );
						}
					break;
					case HeightTarget.Height.middle:
					default:
						if( random < 50 ){
							changeState( State.punch );
							anim = BossAnimations.AnimationList.Punch;
						} else if( random < 70 ){
							changeState( State.jump );
						} else {
							anim = BossAnimations.AnimationList.Capture;
							changeState( State.capture );
						}
					break;
					case HeightTarget.Height.down:
						if( random < 30 ){
							changeState( State.attack );
							anim = BossAnimations.AnimationList.PunchDown;
						} else if( random < 70 ){
							changeState( State.smash );
							anim = BossAnimations.AnimationList.SmashDown;
						} else {
							anim = BossAnimations.AnimationList.Capture;
							changeState( State.capture );
						}
					break;
				}
			break;
			case 2:
			// Any stage above 2 uses the stage 2 odds.
			default:
				switch (height.height)
				{
					case HeightTarget.Height.up:
						if( random < 25 ){
							changeState( State.attack );
							anim = BossAnimations.AnimationList.Attack;
						} else if( random < 50 ){
							changeState( State.punch );
							anim = BossAnimations.AnimationList.PunchUp;
						} else if( random < 70 ){
							changeState( State.specialAttack );
						} else {
							anim = BossAnimations.AnimationList.Capture;
							changeState( State.capture );
						}
					break;
					case HeightTarget.Height.middle:
					default:
						if( random < 40 ){
							changeState( State.punch );
							anim = BossAnimations.AnimationList.Punch;
						} else if( random < 70 ){
							changeState( State.jump );
						} else {
							anim = BossAnimations.AnimationList.Capture;
							changeState( State.capture );
						}
					break;
					case HeightTarget.Height.down:
						if( random < 30 ){
							changeState( State.attack );
							anim = BossAnimations.AnimationList.PunchDown;
						} else if( random < 80 ){
							changeState( State.smash );
							anim = BossAnimations.AnimationList.SmashDown;
						} else {
							anim = BossAnimations.AnimationList.Capture;
							changeState( State.capture );
						}
					break;
				}
			break;
		}
	}
	
	/// <summary>
	/// Shared by attack and smash. Turning runs five times faster during the first half, and the
	/// two punch sounds mark the start and the midpoint. The whole coroutine lasts one clip length
	/// before returning to idle.
	/// </summary>
	IEnumerator animAttack(){
		face.speed *= 5.0f;
		
		float animTime = BossAnimations.PlayAnimation( anim, false );
		
		punchRight.Play();
		
		yield return new WaitForSeconds( animTime*0.5f );
		
		punchLeft.Play();
		
		face.resetSpeed();
		
		yield return new WaitForSeconds( animTime*0.5f );
		
		changeState(State.idle);
	}
	
	/// <summary>
	/// Splits the clip 60/20/20: wind-up, right arm IK engaged, recovery. A 2 s clip engages the
	/// arm at 1.2 s, releases it at 1.6 s and returns to idle at 2.0 s.
	/// </summary>
	IEnumerator animatePunch(){
		face.speed *= 5.0f;
		float time = BossAnimations.PlayAnimation( anim, false );
		
		yield return new WaitForSeconds( time*0.6f );
		
		rightArmTransition = 1.0f;
		rightArm.Reconfigure();
		
		face.resetSpeed();
		
		punchRight.Play();
		
		yield return new WaitForSeconds( time*0.2f );
		
		rightArmTransition = 0.0f;
		
		yield return new WaitForSeconds( time*0.2f );
		
		changeState(State.idle);
	}
	
	/// <summary>
	/// Spends one second turning ten times faster to aim, then spawns the attack as a child, aims
	/// it one unit above the facing target and freezes facing for the 4 s it lasts.
	/// </summary>
	IEnumerator animSpecialAttack(){
		face.speed *= 10.0f;
		
		yield return new WaitForSeconds(1.0f);
		
		BossAnimations.PlayAnimation( BossAnimations.AnimationList.PowerRay, false );
		GameObject special = Instantiate( specialAttack ) as GameObject;
		special.transform.parent = transform;
		special.transform.localPosition = new Vector3( -0.4255188f, 22.24336f, 4.950639f );
		
		special.transform.LookAt( face.target.position+Vector3.up );
		
		face.resetSpeed();
		
		face.enabled = false;
		
		yield return new WaitForSeconds(4);
		
		changeState(State.idle);
	}
	
	/// <summary>
	/// Turning starts when the angle leaves the 140–220 band around 180.
	/// </summary>
	void checkTurn(){
		if( angle.getDifAngle > 220 ){
			changeState( State.turning );
		} else if( angle.getDifAngle < 140 ){
			changeState( State.turning );
		}
	}
	
	void checkIdleAngle(){
		if( angle.getDifAngle < 200 && angle.getDifAngle > 160){
			changeState( State.idle );
		}
	}
	
	/// <summary>
	/// Only idle or turning can block. defenseChance is a percentage: 25 blocks about one event in
	/// four.
	/// </summary>
	void checkDefense(){
		if( state != State.idle && state != State.turning )
			return;
		
		if( defenseChance > Random.Range( 0f, 100f )  ){
			changeState( State.defense );
		}
	}
	
	/// <summary>
	/// anim starts as Idle and acts as a marker. The back section, or any height without a case,
	/// leaves it Idle, so the boss returns to idle without blocking.
	/// </summary>
	IEnumerator executeDefense(){
		
		anim = BossAnimations.AnimationList.Idle;
		
		switch (height.height)
		{
			case HeightTarget.Height.up:
				switch (angle.section)
				{
					case AngleTarget.Section.front:
						anim = BossAnimations.AnimationList.DefenseHeadUp;
					break;
					case AngleTarget.Section.left:
						anim = BossAnimations.AnimationList.DefenseHeadLeftUp;
					break;
					case AngleTarget.Section.right:
						anim = BossAnimations.AnimationList.DefenseHeadRightUp;
					break;
				}
			break;
			case HeightTarget.Height.middle:
				switch (angle.section)
				{
					case AngleTarget.Section.front:
						anim = BossAnimations.AnimationList.DefenseHead;
					break;
					case AngleTarget.Section.left:
						anim = BossAnimations.AnimationList.DefenseHeadLeft;
					break;
					case AngleTarget.Section.right:
						anim = BossAnimations.AnimationList.DefenseHeadRight;
					break;
				}
			break;
			case HeightTarget.Height.down:
				switch (angle.section)
				{
					case AngleTarget.Section.front:
						anim = BossAnimations.AnimationList.DefenseHeadDown;
					break;
					case AngleTarget.Section.left:
						 anim = BossAnimations.AnimationList.DefenseHeadLeftDown;
					break;
					case AngleTarget.Section.right:
						anim = BossAnimations.AnimationList.DefenseHeadRightDown;
					break;
				}
			break;
		}
		
		if( anim == BossAnimations.AnimationList.Idle ){
			changeState( State.idle );
			yield break;
		}
		
		defenseSound.Play();
		
		yield return new WaitForSeconds( BossAnimations.PlayAnimation(anim,false) );
		
		changeState( State.idle );
	}
	
	/// <summary>
	/// Defense, stunned, won and defeated ignore hits. Committed moves take a fifth of the damage
	/// without being interrupted, so 0.1 during a punch costs 0.02. Any other state takes full
	/// damage and plays a hit reaction.
	/// </summary>
	void checkDamage( float damage, int type ){
		if( state == State.defense || state == State.won ||
			state == State.defeated || state == State.stunned ){
			return;
		}
		if( state == State.jump || state == State.specialAttack || state == State.punch ||
			state == State.capture ){
			Gameplay.bossDamage( DamageType.projectile01, 0 );
			life -= damage*0.2f;
			return;
		}
		
		life -= damage; //projectile damage is equal on all stage
	
		// A type other than 0 or 1 keeps whatever anim was last set.
		if( type == 0 ){
			anim = BossAnimations.AnimationList.HitLow;
		} 
		if( type == 1 ){
			anim = BossAnimations.AnimationList.HitLowHead;
		} 
		Gameplay.bossDamage( DamageType.projectile01, 1 );
		
		changeState(State.damage);
	}
	
	/// <summary>
	/// Same rules as checkDamage, but it always uses the HitLow reaction.
	/// </summary>
	void checkDamageCharge( float damage ){
		if( state == State.defense || state == State.won ||
			state == State.defeated || state == State.stunned ){
			return;
		}
		if( state == State.jump || state == State.specialAttack || state == State.punch ||
			state == State.capture ){
			Gameplay.bossDamage( DamageType.charge01, 0 );
			life -= damage*0.2f;
			return;
		}
		
		life -= damage; //charge damage is equal on all stage
		
		anim = BossAnimations.AnimationList.HitLow;
		
		Gameplay.bossDamage( DamageType.charge01, 1 );
		
		changeState( State.damage );
	}
	
	/// <summary>
	/// Returns to idle after only 20% of the hit clip's length, so the boss recovers quickly.
	/// </summary>
	IEnumerator animateDamage(){
		yield return new WaitForSeconds( BossAnimations.PlayAnimation(anim,false )*0.2f );
		
		changeState(State.idle);
	}
	
	/// <summary>
	/// Stunned never calls lifeCheck, so life can stay below zero during the damage clip without
	/// advancing the stage again. Life is refilled only after that clip.
	/// </summary>
	IEnumerator animateStunned(){
		audioSource.Stop(); //para de cantar o que que estiver e.e
		// Stages other than 1 or 2 skip the damage clip and the refill, and play the scream with
		// the current clip.
		if( stage == 1 ){
			yield return new WaitForSeconds( BossAnimations.PlayAnimation(BossAnimations.AnimationList.Damage01, false) );
			audioSource.clip = scream01;
			life = 0.7f;
		} else if(stage == 2){
			yield return new WaitForSeconds( BossAnimations.PlayAnimation(BossAnimations.AnimationList.Damage02, false) );
			audioSource.clip = scream02;
			life = 0.5f;
		}
		
		audioSource.Play();
		
		yield return new WaitForSeconds( BossAnimations.PlayAnimation(BossAnimations.AnimationList.Scream, false) );
		
		changeState(State.idle);
	}
	
	/// <summary>
	/// Ends without changing state, so the boss stays defeated.
	/// </summary>
	IEnumerator animateDefeat(){
		
		rightArm.IsEnabled = false;
		leftArm.IsEnabled = false;
		
		transform.eulerAngles = Vector3.zero;
		
		yield return new WaitForSeconds( BossAnimations.PlayAnimation(BossAnimations.AnimationList.Final, false) );
	}
	
	/// <summary>
	/// Waits until 1.3 s before the jump clip ends, which is taken as the landing. It then shakes
	/// the camera, sends three waves 0.4 s apart and waits out the last 1.3 s, so the whole
	/// coroutine lasts one clip length.
	/// </summary>
	IEnumerator animateJump(){
		yield return new WaitForSeconds( BossAnimations.PlayAnimation(BossAnimations.AnimationList.Jump)-1.3f );
		
		Gameplay.shakeCamera( 3, 2 );
		
		GameObject g = Instantiate( jumpWave ) as GameObject;
		Destroy( g, 5 );
		g.transform.localScale = Vector3.zero;
		// Each wave is destroyed after 5 s, long before its 20 s scale tween would finish.
		iTween.ScaleTo( g, iTween.Hash( "scale", Vector3.one*500f, "time", 20f ) );
		
		g = Instantiate( jumpWave ) as GameObject;
		Destroy( g, 5 );
		g.transform.localScale = Vector3.zero;
		iTween.ScaleTo( g, iTween.Hash( "scale", Vector3.one*500f, "time", 20f, "delay", 0.4f ) );
		
		g = Instantiate( jumpWave ) as GameObject;
		Destroy( g, 5 );
		g.transform.localScale = Vector3.zero;
		iTween.ScaleTo( g, iTween.Hash( "scale", Vector3.one*500f, "time", 20f, "delay", 0.8f ) );
		
		yield return new WaitForSeconds(1.3f);
		
		changeState(State.idle);
	}
	
	/// <summary>
	/// Eases each arm toward its target by a framerate-scaled fraction. At 60 fps about 17% of the
	/// gap closes per frame, so 90% is reached in roughly 13 frames. A frame longer than 0.1 s
	/// snaps the arm straight to its target.
	/// </summary>
	public void AnimateLimbs(){
		leftArm.transition = Mathf.Lerp(leftArm.transition, leftArmTransition, Time.deltaTime*10.0f);
		rightArm.transition = Mathf.Lerp(rightArm.transition, rightArmTransition, Time.deltaTime*10.0f);
	}
	
	/// <summary>
	/// Disabling the component stops Update and AnimateLimbs, so the arm weights are zeroed here
	/// directly.
	/// </summary>
	void GameLose(){
		BossAnimations.PlayAnimation( BossAnimations.AnimationList.Idle, false );
		
		enabled = false;
		
		leftArm.transition = leftArmTransition = rightArm.transition = rightArmTransition = 0;
	}
	
	void GameWon(){
		changeState( State.defeated );
	}
	
	/// <summary>
	/// This is the only way out of the capture state.
	/// </summary>
	void CaptureEnd(){
		changeState( State.idle );
	}
}
