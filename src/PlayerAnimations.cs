/*
 * Drives the player's legacy Animation component: while control is set, Update crossfades movement
 * loops from input, and other scripts call the static PlayAnimation through the single instance to
 * play a named action. PlayAnimation clears control, can restore it when the clip ends, and
 * returns the clip's duration so callers can time their own coroutines. Gameplay events play hit
 * clips on damage and hand control back afterwards, and stop input-driven animation on win, loss,
 * capture and climate change.
 */
using UnityEngine;
using System.Collections;

public class PlayerAnimations : MonoBehaviour
{
	public enum AnimationList
	{
		idle,
		Left,
		Right,
		Foward,
		Backward,
		Attack01,
		Attack02,
		Special01,
		DamageLow,
		DamageMid,
		DamageHight,
		GameWon,
		GameLose,
		Exausted,
		Defense,
		Sting,
		Final
	}
	
	
	AnimationState currentAnimation;
	/// <summary>
	/// Set in Awake and cleared in OnDestroy; with several instances the last one awakened is used,
	/// and PlayAnimation returns 0 when there is none.
	/// </summary>
	static PlayerAnimations instance;
	/// <summary>
	/// When false, Update leaves the current clip alone so an action clip is not replaced by
	/// movement loops.
	/// </summary>
	bool control = true;
	
	void Awake()
	{
		instance = this;
		
		Gameplay.takeDamageEvent += new Gameplay.TakeDamage(takeDamage);
		Gameplay.gameWonEvent += new Gameplay.GameWon(GameWon);
		Gameplay.gameLoseEvent += new Gameplay.GameLose(StopControl);
		
		Gameplay.climateChangeEvent += new Gameplay.ClimateChange(DisableClimate);
		Gameplay.climateEndAnimationEvent += new Gameplay.ClimateEndAnimation(Enable);
		
		Gameplay.captureGotEvent += new Gameplay.CaptureGot(GotCaptured);
		Gameplay.captureEndEvent += new Gameplay.CaptureEnd(GotReseased);
		
		// Halving speed doubles these clips' real duration, and PlayAnimation's return value
		// includes that.
		animation[ "Defense" ].speed = 0.5f;
		animation[ "FinalStage" ].speed = 0.5f;
	}
	
	void OnDestroy()
	{
		instance = null;
		Gameplay.takeDamageEvent -= new Gameplay.TakeDamage(takeDamage);
		Gameplay.gameWonEvent -= new Gameplay.GameWon(GameWon);
		Gameplay.gameLoseEvent -= new Gameplay.GameLose(StopControl);
		
		Gameplay.climateChangeEvent -= new Gameplay.ClimateChange(DisableClimate);
		Gameplay.climateEndAnimationEvent -= new Gameplay.ClimateEndAnimation(Enable);
		
		Gameplay.captureGotEvent -= new Gameplay.CaptureGot(GotCaptured);
		Gameplay.captureEndEvent -= new Gameplay.CaptureEnd(GotReseased);
	}
	
	void Start()
	{
		currentAnimation = animation[ "Idle" ];
		control = true;
	}

	void Update () 
	{
		if(!control)
		{
			return;
		}
		
		// Holding Jump selects the turbo versions of the same loops.
		if( !Input.GetButton("Jump") )
		{

			// Horizontal is tested before vertical, so a diagonal input plays the side loop.
			if( Input.GetAxis("Horizontal") < 0f )
			{
				// Comparing names first means CrossFade is called once per change rather than
				// every frame.
				if(!currentAnimation.name.Equals("Left-loop"))
				{
					animation.CrossFade("Left-loop");
					currentAnimation = animation["Left-loop"];
				}
			}
			else if( Input.GetAxis("Horizontal") > 0f )
			{
				if(!currentAnimation.name.Equals("Right-loop"))
				{
					animation.CrossFade("Right-loop");
					currentAnimation = animation["Right-loop"];
				}
			}
			else if( Input.GetAxis("Vertical") > 0f )
			{
				if(!currentAnimation.name.Equals("Front-loop"))
				{
					animation.CrossFade("Front-loop");
					currentAnimation = animation["Front-loop"];
				}
			}
			else if( Input.GetAxis("Vertical") < 0f )
			{
				if(!currentAnimation.name.Equals("back-Loop"))
				{
					animation.CrossFade("back-Loop");
					currentAnimation = animation["back-Loop"];
				}
			}
			else
			{
				if(!currentAnimation.name.Equals("Idle"))
				{
					animation.CrossFade("Idle");
					currentAnimation = animation["Idle"];
				}
			}
		}
		else
		{
			
			if( Input.GetAxis("Horizontal") < 0f )
			{				
				if(!currentAnimation.name.Equals("Left-Turbo-Loop"))
				{
					animation.CrossFade("Left-Turbo-Loop");
					currentAnimation = animation["Left-Turbo-Loop"];
				}
			}
			else if( Input.GetAxis("Horizontal") > 0f )
			{	
				if(!currentAnimation.name.Equals("Right-Turbo-Loop"))
				{	
					animation.CrossFade("Right-Turbo-Loop");
					currentAnimation = animation["Right-Turbo-Loop"];
				}
			}
			else if( Input.GetAxis("Vertical") > 0f )
			{	
				if(!currentAnimation.name.Equals("Front-Turbo-Loop"))
				{						
					animation.CrossFade("Front-Turbo-Loop");
					currentAnimation = animation["Front-Turbo-Loop"];
				}
			}
			else if( Input.GetAxis("Vertical") < 0f )
			{			
				if(!currentAnimation.name.Equals("Back-Turbo-Loop"))
				{	
					animation.CrossFade("Back-Turbo-Loop");
					currentAnimation = animation["Back-Turbo-Loop"];
				}
			}
			else
			{
				if(!currentAnimation.name.Equals("Idle"))
				{
					animation.CrossFade("Idle");
					currentAnimation = animation["Idle"];
				}
			}
		}
	}

	public static float PlayAnimation(PlayerAnimations.AnimationList newAnimation)
	{
		// Short form: takes control away and gives it back when the clip ends.
		return PlayAnimation(newAnimation, false,true);
	}
	
	public static float PlayAnimation(PlayerAnimations.AnimationList newAnimation, bool allowControl, bool allowControlAfter)
	{
		if(instance == null)
		{
			return 0;
		}
		// False pauses Update's movement handling at once.
		instance.control = allowControl;
		string anim;
		switch(newAnimation)
		{
			
		case AnimationList.Attack01:
			anim = "Antenas-Shoot";
			break;
		case AnimationList.Attack02:
			anim = "Mouth-Shoot";
			break;
		case AnimationList.Left:
			anim = "Left-loop";
			break;
		case AnimationList.Right:
			anim = "Right-loop";
			break;
		case AnimationList.Foward:
			anim = "Front-loop";
			break;
		case AnimationList.Backward:
			anim = "back-Loop";
			break;
		case AnimationList.Special01:
			anim = "Attack";
			break;
		case AnimationList.DamageLow:
			anim = "Hit-Low";
			break;
		case AnimationList.DamageMid:
			anim = "Hit-Mid";
			break;
		case AnimationList.DamageHight:
			anim = "Hit-Hard";
			break;
		case AnimationList.GameWon:
			anim = "Hit-Hard";
			break;
		case AnimationList.GameLose:
			anim = "Mouth-Shoot";
			break;
		case AnimationList.Exausted:
			anim = "Exausted-Loop";
			break;
		case AnimationList.Defense:
			anim = "Defense";
			// Stops every playing clip so the defense clip fades in from nothing.
			instance.animation.Stop();
			break;
		case AnimationList.Sting:
			anim = "AttackNew";
			break;
		case AnimationList.Final:
			anim = "FinalStage";
			break;
		case AnimationList.idle:
		default:
			anim = "Idle";
			break;
		}
		
		instance.currentAnimation = instance.animation[anim];
		instance.animation.CrossFade( anim );
		
		if(allowControlAfter)
		{
			instance.StartCoroutine(instance.AllowControl());
		}
		
		// Real duration in seconds, e.g. a 1.2 s clip at speed 0.5 gives 2.4 s.
		return instance.currentAnimation.length / instance.currentAnimation.speed;
	}
	IEnumerator AllowControl()
	{
		yield return new WaitForSeconds(currentAnimation.length / currentAnimation.speed);
		control = true;
	}
	
	void takeDamage(Damage.Type type)
	{
		// Severities without a case fall to the default branch and play the low hit.
		AnimationList anim = AnimationList.idle;
		switch( type )
		{
		case Damage.Type.low:
		default:
			anim = AnimationList.DamageLow;
			break;
		case Damage.Type.mid:
			anim = AnimationList.DamageMid;
			break;
		case Damage.Type.hight:
			anim = AnimationList.DamageHight;
			break;
		
		}
		
		// Control and releaseDamage come back only once the hit clip ends; an earlier clip's wait
		// is stopped so it cannot give control back during this one.
		StopAllCoroutines();
		StartCoroutine(backControl(PlayAnimation( anim, false, false)));
	}
	
	IEnumerator backControl( float time ) 
	{
		yield return new WaitForSeconds(time);
		control = true;
		Gameplay.releaseDamage();
	}
	
	void GameWon()
	{
		// Turns the model 180 degrees about y before the final clip.
		transform.Rotate(0, 180, 0);
		PlayAnimation(AnimationList.Final);
		// Disabling stops Update but not coroutines already started, so control can still come
		// back without any effect on input.
		enabled = false;
	}
	
	void StopControl()
	{
		PlayAnimation(AnimationList.Exausted);
		// A loss plays the exhausted loop, and Update is stopped so input cannot replace it.
		enabled = false;
	}
	
	void GotCaptured()
	{
		Debug.Log("Got Captureed");
		enabled = false;
		
	}
	void GotReseased()
	{
		Debug.Log("Got Released");
		enabled = true;
	}
	void Enable()
	{
		enabled = true;
	}
	
	void DisableClimate(int climateStage)
	{
		if(climateStage > 0)
		{
			// Settles on Idle before Update stops, so no movement loop keeps playing through the
			// climate change.
			instance.animation.CrossFade( "Idle" );
			enabled = false;
		}
	}
}
