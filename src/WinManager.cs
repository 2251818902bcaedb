/*
 * Plays the win cutscene when Gameplay.gameWonEvent fires, then loads the Loading scene. A camera
 * follow point and a look target move through the goto and fgoto transforms with tweens and hard
 * cuts. The death particles then burst, and the flash plays while the waybig object shrinks. The
 * camera then cuts to Ben, who lands from a frozen frame with win02 and plays win before a 60 s
 * hold. Each step depends on the fixed waits matching the tween times, and isAnimating drops
 * repeat win events while it runs.
 */
using UnityEngine;
using System.Collections;

public class WinManager : MonoBehaviour {

    bool isAnimating;

    public Camera gameCam      = null;
    public GameObject animCamO = null; //animation camera prefab
    public CineCam animCam     = null;

    public GameObject ben      = null;
    public Transform benTarget = null;

    public Transform stinfly = null;

    public Transform benPoint = null;
    public Transform stinflyPoint = null;
    public GameObject stinflyObj = null;
    public GameObject waybigObj  = null;

    public GameObject scoreHUD = null;
    public GameObject score    = null;

    public AudioClip win01 = null;
    public AudioClip win02 = null;

    public AudioSource wayBigLastScream = null;


       public Transform sGoto01 = null;

       public Transform goto01  = null;
       public Transform fgoto01  = null;
       public Transform goto02  = null;
       public Transform fgoto02  = null;
       public Transform goto03  = null;
       public Transform fgoto03  = null;
       public Transform goto04  = null;
       public Transform fgoto04  = null;
       public Transform goto05  = null;
       public Transform fgoto05  = null;
       public Transform goto06  = null;
       public Transform fgoto06  = null;

         public Camera[] cams    = null;
         public Camera camSlash  = null; 

         public Renderer spash01 = null;
         public Renderer spash02 = null;
         public Renderer spash03 = null;

         public GameObject flashEffect   = null;
         public GameObject flashEffect02   = null;
         public ParticleEmitter[] deathEffects = null;



      void Awake() {

      animCamO.SetActiveRecursively(false);

      Gameplay.gameWonEvent += gameWonCallback;

      // Only flashEffect's color is read; flashEffect02 receives that same color with alpha 0,
      // replacing its own RGB.
      Color c = flashEffect.renderer.material.color;
      c.a = 0;
      flashEffect.renderer.material.color =c;
      flashEffect02.renderer.material.color =c;

      foreach(ParticleEmitter f in deathEffects) {
      f.emit = false;
      }

      }

      void OnDestroy() {
      
      Gameplay.gameWonEvent -= gameWonCallback;

      }

      void gameWonCallback() {
      if(!isAnimating) {
      StartCoroutine( animateWin() );
      }
      }

      IEnumerator animateWin() {
      isAnimating = true;

      // Unparented with identity rotation, so sGoto01's position applies in world space and no
      // parent moves the object during the cutscene.
      stinflyObj.transform.parent = null;
      stinflyObj.transform.rotation = Quaternion.identity;
      stinflyObj.transform.position = sGoto01.position;

      GameSong.PlaySound( GameSong.AddClip( win01 ) );

        gameCam.enabled = false;
        gameCam.transform.position = animCamO.transform.position;
        animCamO.SetActiveRecursively(true);

        scoreHUD.SetActiveRecursively(false);
        score.SetActiveRecursively(false);


        animCam.target = stinfly;
        animCam.follow = stinflyPoint;
        animCam.transform.position = stinflyPoint.position;

        // stinflyPoint is what the camera follows and stinfly is what it aims at; both take 5 s,
        // and the 5.1 s wait lets them finish before the cut.
        iTween.MoveTo(stinflyPoint.gameObject, iTween.Hash("position", goto01.position, "isLocal", true, "time", 5f,  "easetype", iTween.EaseType.linear));
        iTween.MoveTo(stinfly.gameObject, iTween.Hash("position", fgoto01.position, "isLocal", true, "time", 5f,  "easetype", iTween.EaseType.linear));

        yield return new WaitForSeconds(5.1f);

          // Hard cut: both transforms are placed directly, with no tween.
          stinflyPoint.position = goto02.position;
          stinfly.position = fgoto02.position;

        yield return new WaitForSeconds(2.6f);

          stinflyPoint.position = goto03.position;
          stinfly.position = fgoto03.position;
          // The follow point runs the iTweenPath named goto4 for 5.6 s; the target starts 1.4 s
          // later and takes 4 s, so both arrive together at 5.6 s.
          iTween.MoveTo(stinflyPoint.gameObject, iTween.Hash("path", iTweenPath.GetPath("goto4"), "isLocal", true, "time", 5.6f, "easetype", iTween.EaseType.easeInQuad)    );
          iTween.MoveTo(stinfly.gameObject, iTween.Hash("position", fgoto04.position, "isLocal", true, "time", 4f, "delay",1.4f, "easetype", iTween.EaseType.easeInQuad)    );

        yield return new WaitForSeconds(4.66f);

        // Reached 4.66 s into that 5.6 s move; the particles then emit for the next 5 s.
        foreach(ParticleEmitter par in deathEffects) {
        par.emit = true;
        }

      yield return new WaitForSeconds(5f);

          iTween.MoveTo(stinflyPoint.gameObject, iTween.Hash("position", goto05.position, "isLocal", true, "time", 5f,  "easetype", iTween.EaseType.linear));
          iTween.MoveTo(stinfly.gameObject, iTween.Hash("position", fgoto05.position, "isLocal", true, "time", 5f,  "easetype", iTween.EaseType.linear));

          wayBigLastScream.Play();


          foreach(ParticleEmitter par in deathEffects) {
          par.emit = false;
          }

          // Timeline from here: the flash goes to alpha 1 over 0-2 s, turns 180 degrees about y
          // over 1-4 s and returns to alpha 0 over 3-5 s, while waybig shrinks to zero over
          // 1.5-2.5 s. The 6 s wait covers all of it.
          iTween.ColorTo ( flashEffect, iTween.Hash( "a", 1, "time", 2, "delay", 0));
          iTween.RotateTo( flashEffect, iTween.Hash("y", 180f, "time", 3, "delay", 1));
          iTween.ColorTo ( flashEffect, iTween.Hash( "a", 0, "time", 2, "delay", 3));
          iTween.ScaleTo( waybigObj, iTween.Hash("scale", Vector3.zero, "time", 1, "delay", 1.5f));
          

        yield return new WaitForSeconds(6f);

          scoreHUD.SetActiveRecursively(true);



          animCam.transform.position = benPoint.position;
          animCam.target = benTarget;
          animCam.follow = benPoint;
          Vector3 v = ben.transform.localPosition;
          v.y += 4f;
          ben.transform.localPosition = v;

          //IMPORTANT !!! - Keep  in mind on im chaning AnimationState directly !!!
          float spe = ben.animation["landing"].speed;
          float tim = ben.animation["landing"].time;
          ben.animation.CrossFade("landing");
          ben.animation["landing"].speed = 0;
          ben.animation["landing"].time = 0;

          // With landing frozen at speed 0, Ben starts 4 units up and reaches local y 0.04010344
          // in 0.5 s.
          iTween.MoveTo(ben, iTween.Hash("y", .04010344f, "islocal", true, "easetype", iTween.EaseType.linear, "time", .5f ));

          yield return new WaitForSeconds(.5f);

          // win02 starts as Ben touches down, together with the resumed landing clip.
          GameSong.PlaySound( GameSong.AddClip( win02 ) );

          ben.animation["landing"].speed = spe;
          ben.animation["landing"].time = tim;

          ben.animation.CrossFade("landing");

          // Length divided by the restored speed is one pass; for example, a 2 s clip at speed 2
          // waits 1 s.
          yield return new WaitForSeconds(ben.animation["landing"].length/ben.animation["landing"].speed);

          ben.animation.CrossFade("win");

          yield return new WaitForSeconds(60);

      Application.LoadLevel("Loading");
      isAnimating = false;

      }
}
