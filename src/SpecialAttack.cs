/*
 * When a special becomes available, waits up to maxWaitTime seconds for Fire1, plays the special
 * clip if it comes, then calls blokAttack01(false) either way.
 */
using UnityEngine;
using System.Collections;


public class SpecialAttack : MonoBehaviour 
{
	public float maxWaitTime = 1;

	void Awake()
	{
		Gameplay.canPerfromSpecialEvent += new Gameplay.CanPerformSpecial(canPerformSpecial);
		Gameplay.gameWonEvent += new Gameplay.GameWon(StopControl);
		Gameplay.gameLoseEvent += new Gameplay.GameLose(StopControl);
	}
	
	void OnDestroy()
	{
		Gameplay.canPerfromSpecialEvent -= new Gameplay.CanPerformSpecial(canPerformSpecial);
		Gameplay.gameWonEvent -= new Gameplay.GameWon(StopControl);
		Gameplay.gameLoseEvent -= new Gameplay.GameLose(StopControl);
	}
	
	void canPerformSpecial(bool can)
	{
		if(can)
		{
			StartCoroutine(performSpecial());
		}
	}
	
	IEnumerator performSpecial()
	{
		float time = maxWaitTime;
		bool perform = false;
		// Polls once per frame; holding Fire1 counts, not only a fresh press.
		while(time > 0)
		{
			perform = Input.GetButton("Fire1");
			if(perform)
			{
				break;
			}
			time -= Time.deltaTime;
			yield return 0;
		}
		
		if(perform)
		{
			yield return new WaitForSeconds( PlayerAnimations.PlayAnimation(PlayerAnimations.AnimationList.Special01, false, false) );
		}
		Gameplay.blokAttack01(false);
		yield return 0;

	}
	
	void StopControl()
	{
		enabled = false;
	}
}
