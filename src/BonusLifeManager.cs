/*
 * Spawns the bonus life prefab at a random entry of positions on a timer, each copy destroyed
 * after the same interval; a bonus-type extraLifeEvent disables spawning until
 * climateEndAnimationEvent re-enables it.
 */
using UnityEngine;

public class BonusLifeManager : MonoBehaviour{
	
	public GameObject lifeBonus01;
	public Transform[] positions;
	private float counter;
	private int times;
	
	public float inicialTime = 1;
	public float time = 1;
	
	private void Awake(){
		Gameplay.climateEndAnimationEvent += Reset;
		Gameplay.extraLifeEvent += GetLife;
	}
	
	private void OnDestroy(){
		Gameplay.climateEndAnimationEvent -= Reset;
		Gameplay.extraLifeEvent -= GetLife;
	}

	private void Update(){
		if( counter > 0 ){
			counter -= Time.deltaTime;
		}
		else{
			// counter starts at zero, so the first spawn is immediate; the next waits inicialTime,
			// later ones time.
			counter = times == 0 ? inicialTime : time;
			GameObject go = Instantiate( lifeBonus01, positions[ Random.Range( 0, positions.Length ) ].position, Quaternion.identity ) as GameObject;
			Destroy( go, times == 0 ? inicialTime : time );
			times++;
		}
	}
	
	private void Reset(){
		times = 0;
		enabled = true;
	}
	
	private void GetLife( PlayerLife.Type type, float quantity ){
		if( type == PlayerLife.Type.bonus ){
			enabled = false;
		}
	}
}
