/*
 * Animates weather in response to Gameplay.climateChangeEvent. Start hides the dome and clouds at
 * alpha 0, turns off every emitter and the lightning, and records the starting ambient light, main
 * light color, skybox tint and sun shaft intensity. Each stage change cancels running coroutines,
 * then only sets target values and toggles effects. Stage 1 fades the clouds in, then starts rain
 * and 40% lighting 10 s later. Stage 2 adds lightning, darker targets and, after 5 s, flames. Any
 * other stage restores the originals, and Update eases the live lighting toward the current
 * targets every frame.
 */
using UnityEngine;
using System.Collections;

public class Climate01 : MonoBehaviour {

      public GameObject dome     = null;
      public GameObject[] clounds= null;
      public ParticleEmitter rain = null;
      public ParticleEmitter cloundsEffect = null;
      /// <summary>
      /// Set by Activate01 and cleared only by Deactivate01; while false, Update skips the dome and
      /// cloud rotation.
      /// </summary>
      bool isAnimating;

      public ParticleEmitter[] flames = null;
      public AudioSource[] flamesAudio = null;

      public GameObject[] lightning = null;
      public Light lightningLight   = null;
      /// <summary>
      /// Each ...Original or ...O field holds the value captured in Start; its partner is the
      /// target Update lerps toward, and only the targets change afterward.
      /// </summary>
      Color ambientOriginal;
      Color ambientColor;

      public Light mainLight = null;
      Color mainLightOColor;
      Color mainLightColor;

      Color oSkyColor;
      Color skyColor;

      public SunShafts shaft = null;
      float shaftC, shaftO;

      public GameObject rainSound = null;

      void Start() {

      Gameplay.climateChangeEvent += climateChange;

      Color c = dome.renderer.material.color;
      c.a = 0;
      dome.renderer.material.color = c;

      foreach(GameObject clou in clounds) {
      c = clou.renderer.material.color;
      c.a = 0;
      clou.renderer.material.color = c;
      }


      foreach(ParticleEmitter ef in flames) {
      ef.emit = false;
      }

      foreach(GameObject l in lightning) {
      l.active = false;
      }
      lightningLight.enabled = false;

      rain.emit = false;
      cloundsEffect.emit = false;

      ambientOriginal = ambientColor = RenderSettings.ambientLight;

      mainLightOColor = mainLightColor = mainLight.color;

      // The tint is forced to 0.5 on every channel before it is read, so oSkyColor is always that
      // gray, whatever the material held; OnDestroy writes it back.
      RenderSettings.skybox.SetColor("_Tint", Vector4.one * .5f );
      oSkyColor = skyColor = RenderSettings.skybox.GetColor("_Tint");

      shaftO = shaftC = shaft.sunShaftIntensity;

      rainSound.SetActiveRecursively(false);

      }

      void OnDestroy() {
      RenderSettings.skybox.SetColor("_Tint", oSkyColor );
      Gameplay.climateChangeEvent -= climateChange;
      }


      void Update() {
      // Lerp with t = deltaTime closes that fraction of the remaining gap each frame: at 60 fps
      // about 1/60 per frame, roughly 63% of the gap per second.
      RenderSettings.ambientLight = Color.Lerp(RenderSettings.ambientLight, ambientColor, Time.deltaTime  );
      mainLight.color = Color.Lerp(mainLight.color, mainLightColor, Time.deltaTime );
      RenderSettings.skybox.SetColor("_Tint", Color.Lerp(RenderSettings.skybox.GetColor("_Tint"), skyColor, Time.deltaTime  ) );
      shaft.sunShaftIntensity = Mathf.Lerp(shaft.sunShaftIntensity, shaftC, Time.deltaTime);

      // Lighting and sun shafts keep easing even while calm; only rotation waits for Activate01.
      if(!isAnimating) {
      return;
      }

      dome.transform.Rotate(0f, 2f* Time.deltaTime, 0f);

      for(int i = 0; i < clounds.Length; i++) {
      // Each cloud turns about Z at its own rate in degrees per second: cloud 0 at 3, cloud 1 at
      // 4, and so on.
      clounds[i].transform.Rotate(0f, 0f, (i+3f )* Time.deltaTime);
      }
     }


      void climateChange(int climateStage) {
      // Cancelling coroutines stops a pending 10 s or 5 s wait from turning on rain or flames
      // after the stage has changed; iTween fades keep running.
      StopAllCoroutines();
      StartAnimation( climateStage );
      }

      void StartAnimation(int stage) {
      switch(stage) {
      case 1: StartCoroutine( Activate01() );
      Deactivate02();
      break;

      case 2: 
      // Stage 2 restarts Activate01 for the clouds and rain only, so the darker stage-2 lighting
      // stays.
      StartCoroutine( Activate01(false) );
      StartCoroutine( Activate02() );
      break;

      // Order matters: Deactivate02 sets the 40% targets, then Deactivate01 overwrites them with
      // the originals, so stage 0 or any unknown stage ends at full lighting.
      default:Deactivate02();
        Deactivate01();
      break;
      }
      }



      
        IEnumerator Activate01(bool darken = true) {
        isAnimating = true;
        // The alpha fades take 10 s, matching the wait below, so rain starts only once the clouds
        // are fully shown.
        iTween.ColorTo( dome, iTween.Hash("a", 1f, "time", 10f ) );
        foreach(GameObject clou in clounds) {
        iTween.ColorTo( clou, iTween.Hash("a", 1f, "time", 10f) );
        }

        yield return new WaitForSeconds(10f);

        cloundsEffect.emit = true;
        rain.emit = true;

        if(darken) {
        ambientColor = ambientOriginal * .4f;
        mainLightColor = mainLightOColor * .4f;
        skyColor = oSkyColor * .4f;
        shaftC = shaftO * .4f;
        }

        rainSound.SetActiveRecursively(true);
        }

        IEnumerator Activate02() {

        iTween.ColorTo( dome, iTween.Hash("a", 0f, "time", 10f ) );

        foreach(GameObject l in lightning) {
        l.active = true;
        }


        yield return 0;

        // Darker than stage 1's 40%: for example, the 0.5 gray tint goes to 0.05, and shaft
        // intensity drops to zero.
        ambientColor = ambientOriginal *.15f;
        mainLightColor = mainLightOColor*.15f;
        skyColor = oSkyColor * .1f;
        shaftC = shaftO * 0;

        yield return new WaitForSeconds(5f);

        foreach(ParticleEmitter ef in flames) {
        ef.emit = true;
        }

        foreach(AudioSource au in flamesAudio) {
        au.Play();
        }
        }

      void Deactivate01() {

      // Stopping the tweens leaves the dome and clouds at whatever alpha they had reached; nothing
      // here fades them back out.
      iTween.Stop( dome );

      foreach(GameObject clou in clounds) {
      iTween.Stop( clou );
      }

      rain.emit = false;
      cloundsEffect.emit = false;
      isAnimating = false;

      ambientColor = ambientOriginal;
      mainLightColor = mainLightOColor;
      skyColor = oSkyColor;
      shaftC = shaftO;

      rainSound.SetActiveRecursively(false);
      }

      /// <summary>
      /// Sets the stage-1 targets (40%) rather than the originals; the default case relies on
      /// Deactivate01 running after it.
      /// </summary>
      void Deactivate02() {
      foreach(ParticleEmitter ef in flames) {
      ef.emit = false;
      }

      foreach(AudioSource au in flamesAudio) {
      au.Stop();
      }

      foreach(GameObject l in lightning) {
      l.active = false;
      }

      ambientColor = ambientOriginal * .4f;
      mainLightColor = mainLightOColor * .4f;
      skyColor = oSkyColor * .4f;
        shaftC = shaftO * .4f;

      }

}
