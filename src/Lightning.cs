/*
 * Keeps the object transparent and, while enabled, flashes it opaque every 6 to 10 seconds, fading
 * back after a second and calling Gameplay.lightingLight.
 */
using UnityEngine;
using System.Collections;

public class Lightning : MonoBehaviour{
	
	private void Awake(){
		Color cLi = renderer.material.color;
		cLi.a = 0;
		renderer.material.color = cLi;
	}
	
	private IEnumerator Animate(){
		while( true ){
			yield return new WaitForSeconds( Random.Range( 6f, 10f ) );
			// Cancels a fade still running from an earlier flash.
			iTween.Stop( gameObject );
			Color cli = renderer.material.color;
			cli.a = 1;
			renderer.material.color = cli;
			iTween.ColorTo( gameObject, iTween.Hash( "a", 0, "time", 0.5f, "delay", 1f ) );
			Gameplay.lightingLight();
		}
	}
	
	private void OnEnable(){
		StartCoroutine( Animate() );
	}
	
	private void OnDisable(){
		StopAllCoroutines();
	}
}
