/*
 * Calls BenLogo.activate and GameSong.FadeOutAll once on start.
 */
using UnityEngine;

public class Transformation : MonoBehaviour{
	
	private void Start(){
		BenLogo.activate();
		GameSong.FadeOutAll();
	}
}
