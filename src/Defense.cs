/*
 * Lets the player hold a block with Fire3 while Jump is not held, setting the static inDefense
 * flag that Damage and PlayerLife read to soften hits. The block ends when Fire3 is released or
 * when the Defense clip finishes, whichever comes first, and Gameplay events turn input off on
 * climate change and game end.
 */
using UnityEngine;
using System.Collections;


public class Defense : MonoBehaviour 
{

	public static bool inDefense = false;
	public AudioSource defense;
	
	void Awake()
	{
		Gameplay.climateChangeEvent += new Gameplay.ClimateChange(DisableClimate);
		Gameplay.climateEndAnimationEvent += new Gameplay.ClimateEndAnimation(Enable);
		
		Gameplay.gameLoseEvent += new Gameplay.GameLose( GameOver);
		Gameplay.gameWonEvent += new Gameplay.GameWon(GameOver);
	}
	
	void OnDestroy()
	{
		Gameplay.climateChangeEvent -= new Gameplay.ClimateChange(DisableClimate);
		Gameplay.climateEndAnimationEvent -= new Gameplay.ClimateEndAnimation(Enable);
		
		Gameplay.gameLoseEvent -= new Gameplay.GameLose( GameOver);
		Gameplay.gameWonEvent -= new Gameplay.GameWon(GameOver);
	}
	
	void Update()
	{
		if(!inDefense && Input.GetButtonDown("Fire3") && !Input.GetButton("Jump"))
		{
			// PlayAnimation returns the clip's real duration, so the coroutine clears the block as
			// the clip ends.
			StartCoroutine(stopDefenseIn(PlayerAnimations.PlayAnimation(PlayerAnimations.AnimationList.Defense, false, false)));
			inDefense = true;
			defense.Play();
		}
		if(inDefense && Input.GetButtonUp("Fire3") )
		{
			PlayerAnimations.PlayAnimation(PlayerAnimations.AnimationList.idle);
			inDefense = false;
			// Cancels that timer so it cannot replay idle later.
			StopAllCoroutines();
		}
	}
	IEnumerator stopDefenseIn( float time ) 
	{
		yield return new WaitForSeconds(time);
		PlayerAnimations.PlayAnimation(PlayerAnimations.AnimationList.idle, true, true);
		inDefense = false;
	}
	
	void Enable()
	{
		enabled = true;
	}
	
	void DisableClimate(int climateStage)
	{
		if(climateStage > 0)
		{
			enabled = false;
		}
	}
	
	void GameOver()
	{
		enabled = false;
	}
}
