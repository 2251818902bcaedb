/*
 * On each lighting event restores the starting intensity, glow and sound, then eases intensity
 * toward zero, turning off fog and glow once it drops below 1.
 */
using UnityEngine;

public class LighttingLight : MonoBehaviour{
	
	private float oIntensity;
	public GlowEffect glow;
	
	private void Start(){
		oIntensity = light.intensity;
		Gameplay.lightingLightEvent += turnOn;
	}
	
	private void OnDestroy(){
		Gameplay.lightingLightEvent -= turnOn;
	}
	
	private void Update(){
		// Each frame closes a deltaTime*5 share of the gap, so at 0.02 s per frame a tenth.
		light.intensity = Mathf.Lerp( light.intensity, 0, Time.deltaTime * 5 );
		if( light.intensity < 1 ){
			RenderSettings.fog = false;
			glow.enabled = false;
		}	
	}
	
	private void turnOn(){
		light.enabled = true;
		light.intensity = oIntensity;
		glow.enabled = true;
		audio.Play();
	}
}
