/*
 * When touched by an object named Stinkfly, calls Gameplay.extraLife with a bonus of lifePlus,
 * then plays a sound, shrinks and destroys itself.
 */
using UnityEngine;

public class LifeItem : MonoBehaviour{
	
	public float lifePlus = 1;
	
	private void OnCollisionEnter( Collision col ){
		if( col.gameObject.name.Equals( "Stinkfly" ) ){
			Gameplay.extraLife( PlayerLife.Type.bonus, lifePlus );
			// Disabling the collider keeps later contacts from granting the bonus again.
			collider.enabled = false;
			audio.Play();
			iTween.ScaleTo( gameObject, iTween.Hash( "scale", Vector3.zero ) );
			Destroy( gameObject, 2 );
		}
	}
}
