/*
 * Fires player projectiles on Fire1 with a cooldown of cadency seconds and launches each toward
 * target after a short delay. Each shot is a random prefab at a random origin, given the hit
 * groups its PlayerProjectile reports against, then released by the Shoot coroutine. Gameplay
 * events turn firing off while attack01 is blocked, at game end and during climate changes above
 * stage 0.
 */
using UnityEngine;
using System.Collections;

public class ProjectileManager : MonoBehaviour 
{
	public Transform[] origins;
	public Transform target;
	public float cadency = 1;
	public float speed = 1;

	public GameObject[] projectiles;
	float count = 0;

	public Transform hitLowFather;
	public Transform hitHightFather;
	public Transform[] hitIgnore;
	public AudioSource attackAudioSource;
	
	void Awake()
	{
		// Removes itself before subscribing, so a manager set up this way leaves no event handlers
		// behind.
		if(origins.Length == 0 || projectiles.Length == 0)
		{
			Debug.LogError("Projectile manager neeeds oriigins and projectiles to work.");
			Destroy(this);
			return;
		}
		
		Gameplay.blokAttack01Event += new Gameplay.BlokAttack01( onBlockAttack01 );
		Gameplay.gameWonEvent += new Gameplay.GameWon(StopControl);
		Gameplay.gameLoseEvent += new Gameplay.GameLose(StopControl);
		
		Gameplay.climateChangeEvent += new Gameplay.ClimateChange(DisableClimate);
		Gameplay.climateEndAnimationEvent += new Gameplay.ClimateEndAnimation(Enable);
	}
	
	void OnDestroy()
	{
		Gameplay.blokAttack01Event -= new Gameplay.BlokAttack01( onBlockAttack01 );
		Gameplay.gameWonEvent -= new Gameplay.GameWon(StopControl);
		Gameplay.gameLoseEvent -= new Gameplay.GameLose(StopControl);
		
		Gameplay.climateChangeEvent -= new Gameplay.ClimateChange(DisableClimate);
		Gameplay.climateEndAnimationEvent -= new Gameplay.ClimateEndAnimation(Enable);
	}
	
	void Update() 
	{
		// count only falls while positive and while enabled, so with cadency 1 the next shot comes
		// at least one second after the last.
		if(count <= 0)
		{
			if(Input.GetButtonDown("Fire1") && !Input.GetButton("Jump"))
			{
				count = cadency;
				
				Gameplay.projectile();
				PlayerAnimations.PlayAnimation(PlayerAnimations.AnimationList.Attack01);
				
				// Random.Range with ints excludes the upper bound, so every index is valid.
				GameObject p = Instantiate(projectiles[ Random.Range( 0, projectiles.Length) ]) as GameObject;
				p.transform.parent = origins[ Random.Range( 0, origins.Length) ];
				p.transform.localPosition = Vector3.zero;
				
				Vector3 localSccale = p.transform.localScale;
				
				// Starts at half size; Shoot grows it to twice the prefab scale, four times this
				// start.
				p.transform.localScale = localSccale * 0.5f;
				
				PlayerProjectile pp = p.GetComponent<PlayerProjectile>();
				pp.hitHightFather = hitHightFather;
				pp.hitLowFather = hitLowFather;
				pp.ignoreHit = hitIgnore;
				
				StartCoroutine( Shoot( p, localSccale ) );
				
				attackAudioSource.Play();
			}
		}
		else
		{
			count-=Time.deltaTime;
		}
	}
	
	IEnumerator Shoot( GameObject p, Vector3 oScale ) 
	{
		yield return new WaitForSeconds(0.2f);
		
		// The projectile may already have hit something and been destroyed during the wait.
		if(p == null)
			yield break;
	
		// Detaches from the origin so the launched shot no longer moves with it.
		p.transform.parent = transform;
		iTween.ScaleTo( p, iTween.Hash("scale", oScale * 2, "easetype",iTween.EaseType.easeOutElastic, "time", 1f));
		p.rigidbody.AddForce( Vector3.Normalize( target.position - p.transform.position) * speed, ForceMode.Impulse);
	}
	
	void onBlockAttack01( bool block)
	{
	
		enabled = !block;
	} 
	
	void StopControl()
	{
		enabled = false;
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
}
