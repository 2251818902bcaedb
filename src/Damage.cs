/*
 * Tracks the player's health in the static life, kept in the range 0 to 1, and lowers it when boss
 * hands, the End object, jump waves or particles touch this collider. Each hit also calls
 * Gameplay.takeDamage with a severity, and a hit while Defense.inDefense is set costs less.
 * Gameplay events raise life on extra-life and climate-end, and a contact with WayBig stores the
 * hit point so a later charge01 boss damage can spawn particles there.
 */
using UnityEngine;


public class Damage : MonoBehaviour
{

	public GameObject partivclesTailDamage;
	Vector3 posBossCollision;
	Vector3 normBossCollision;
	public AudioSource damage01;
	
	public enum Type
	{
		low,
		mid,
		hight
	}
	
	/// <summary>
	/// Shared by all instances and reset in Awake; between a change and LateUpdate's clamp it can
	/// leave 0..1, e.g. 0.95 plus 0.15 is 1.1 until clamped back to 1.
	/// </summary>
	public static float life = 1;
	
	void Awake() 
	{
		life = 1;
		Gameplay.gameWonEvent += new Gameplay.GameWon(GameWon);
		// A loss runs GameWon too, so both endings stop damage handling the same way.
		Gameplay.gameLoseEvent += new Gameplay.GameLose(GameWon);
		Gameplay.extraLifeEvent += new Gameplay.ExtraLife(ExtraLife);
		Gameplay.bossDamageEvent += new Gameplay.BossDamage(bossDamage);
		Gameplay.climateEndAnimationEvent += new Gameplay.ClimateEndAnimation(ClimateChange);
	}
	
	void OnDestroy()
	{
		Gameplay.gameWonEvent -= new Gameplay.GameWon(GameWon);
		Gameplay.gameLoseEvent -= new Gameplay.GameLose(GameWon);
		Gameplay.extraLifeEvent -= new Gameplay.ExtraLife(ExtraLife);
		Gameplay.bossDamageEvent -= new Gameplay.BossDamage(bossDamage);
		Gameplay.climateEndAnimationEvent -= new Gameplay.ClimateEndAnimation(ClimateChange);
	}
	
	void LateUpdate() 
	{
		life = Mathf.Clamp(life, 0, 1);
	}
	
	void OnCollisionEnter(Collision col)
	{	
		if(Boss.state == Boss.State.punch)
		{
			if(col.gameObject.name.Equals("Bip001 R Hand") )
			{
				if(!Defense.inDefense)
				{
					Gameplay.takeDamage(Type.mid);
					life-=0.1f;
				}
				else
				{
					Gameplay.takeDamage(Type.low);
					life-=0.05f;
				}
				damage01.Play();
			}			
		}
		else if(Boss.state == Boss.State.smash)
		{
			if(col.gameObject.name.Equals("Bip001 R Hand") ||col.gameObject.name.Equals("Bip001 L Hand") )
			{
				if(!Defense.inDefense)
				{
					Gameplay.takeDamage(Type.mid);
					life-=0.12f;
				}
				else
				{
					life-=0.09f;
					Gameplay.takeDamage(Type.low);
				}
				damage01.Play();
			}
		}
		else if(Boss.state == Boss.State.attack)
		{
			if(col.gameObject.name.Equals("Bip001 R Hand") ||col.gameObject.name.Equals("Bip001 L Hand") )
			{
				if(!Defense.inDefense)
				{
					Gameplay.takeDamage(Type.mid);
					life-=0.1f;
				}
				else
				{
					life-=0.05f;
					Gameplay.takeDamage(Type.low);
				}
				damage01.Play();
			}
		}
		// Tested apart from the boss-state chain above, so it applies in any boss state.
		if(col.transform.root.gameObject.name.Equals("End"))
		{
			if(!Defense.inDefense)
			{
				Gameplay.takeDamage(Type.hight);
				life-=0.5f;
			}
			else
			{
				life-=0.3f;
				Gameplay.takeDamage(Type.low);
			}
		}
		else if(col.gameObject.name.Equals("JumpWave(Clone)"))
		{
			if(!Defense.inDefense)
			{
				Gameplay.takeDamage(Type.mid);
				life-=0.05f;
			}
			// Turns off the wave's collider so one wave hits only once; while defending it costs
			// nothing and raises no damage event.
			col.collider.enabled = false;
		}
	
		if(col.transform.root.gameObject.name.Equals("WayBig"))
		{
			// Kept for bossDamage, which spawns tail particles at this point turned along its
			// normal.
			posBossCollision = col.contacts[0].point;
			normBossCollision = col.contacts[0].normal;
			
			Gameplay.bossPlayerColl();
		}
	}
	
	void OnParticleCollision( GameObject other ) 
	{
		if(!Defense.inDefense)
		{
			Gameplay.takeDamage(Type.low);
			life-=0.012f;
		}
		else
		{
			life-=0.006f;
		}
	}
	
	void GameWon()
	{
		Destroy(this);
		collider.enabled = false;
	}
	
	void ExtraLife(PlayerLife.Type type, float quantity)
	{
		life+=quantity;
	}
	
	void bossDamage(Boss.DamageType type, ushort gravity)
	{
		
		if(type == Boss.DamageType.charge01)
		{
			Instantiate(partivclesTailDamage, posBossCollision, Quaternion.FromToRotation(Vector3.up, normBossCollision));
		}
	}
	
	void ClimateChange()
	{
		life+=0.15f;
	}
}
