/*
 * Shows Damage.life as this object's x scale and ends the game once life reaches zero. On each
 * takeDamage event it blinks the listed objects red and, unless the player is defending, flashes
 * an overlay that then fades out.
 */
using UnityEngine;



public class PlayerLife : MonoBehaviour {
	
	public enum Type
	{
		bonus
	}
	
	
	void Start () {
		
		oScale = transform.localScale.x;
		Gameplay.takeDamageEvent += new Gameplay.TakeDamage(damage);
		
		// Original colors are cached once so each blink can tween back to them.
		blinkColor = new Color[ blinkDamage.Length ];
		for( int i = 0; i < blinkDamage.Length; i++ )
		{
			blinkColor[i] = blinkDamage[i].renderer.material.color;
		}
		
		Color c = flashDamage.renderer.material.color;
		c.a = 0;
		flashDamage.renderer.material.color = c;

	}
	
	void OnDestroy()
	{
		Gameplay.takeDamageEvent -= new Gameplay.TakeDamage(damage);
	}
	
	public GameObject[] blinkDamage;
	Color[] blinkColor;
	public GameObject flashDamage;
	void damage(Damage.Type type)
	{
		for( int i = 0; i < blinkDamage.Length; i++ )
		{
			iTween.ColorTo( blinkDamage[i], iTween.Hash("color", Color.red, "time", 0.05f));
			iTween.ColorTo( blinkDamage[i], iTween.Hash("color", blinkColor[i] , "time", 0.2f, "delay", 0.5f));
		}
		
		if(!Defense.inDefense)
		{
			Color c = flashDamage.renderer.material.color;
			c.a = 1;
			flashDamage.renderer.material.color = c;
			iTween.ColorTo( flashDamage, iTween.Hash("a", 0, "time", 0.2f));
		}
	}
	
	float xRef = 0;
	public float animationSpeed = 0.5f;
	float oScale = 1;
	
	void Update () 
	{
		Vector3 p = transform.localScale;
		// Target width is life times the starting width, e.g. 2 * 0.4 = 0.8, reached smoothly over
		// about animationSpeed seconds.
		p.x = Mathf.SmoothDamp( transform.localScale.x, Mathf.Lerp(0 , oScale,  Damage.life), ref xRef, animationSpeed );
		transform.localScale = p;

		if( Damage.life <= 0 )
		{
			Gameplay.gameLose();
			// Disabling keeps gameLose from firing again on later frames.
			enabled = false;
		}
	}
}
