/*
 * Registers three battle clips with GameSong when created and, on each climate change from
 * Gameplay, plays one: stage 0 or any unlisted stage gives battle01, stage 2 battle02, stage 1
 * battle03.
 */
using UnityEngine;

public class BattleMusic : MonoBehaviour {
	
	public AudioClip battle01;
	public AudioClip battle02;
	public AudioClip battle03;
	private int battle01index;
	private int battle02index;
	private int battle03index;
	
	private void Awake(){
		Gameplay.climateChangeEvent += climateChange;
		battle01index = GameSong.AddClip( battle01 );
		battle02index = GameSong.AddClip( battle02 );
		battle03index = GameSong.AddClip( battle03 );
	}
	
	private void OnDestroy(){
		// Unsubscribes so the static event keeps no handler of a destroyed object.
		Gameplay.climateChangeEvent -= climateChange;
	}
	
	private void climateChange( int climateStage ){
		switch( climateStage ){
		case 0:
		default:
			GameSong.PlaySound( battle01index );
			break;
		case 2:
			GameSong.PlaySound( battle02index );
			break;
		case 1:
			GameSong.PlaySound( battle03index );
			break;
		}
	}
}
