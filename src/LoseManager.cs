/*
 * Plays a loss cutscene when Gameplay.gameLoseEvent fires, then loads the Loading scene. The
 * coroutine swaps the game camera for the animation camera and hides the score UI. It tracks the
 * stinfly rig as it slides and drops, then cuts to Ben and drops him into place on a frozen
 * landing pose. He plays landing and idleToLose, then loops loseLoop for 60 s before the level
 * loads. isAnimating makes repeat lose events do nothing while it runs.
 */
using UnityEngine;
using System.Collections;

public class LoseManager : MonoBehaviour {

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

    public GameObject scoreHUD = null;
    public GameObject score    = null;

    public AudioClip lose = null;

      void Awake() {

      animCamO.SetActiveRecursively(false);

      Gameplay.gameLoseEvent += gameLoseCallback;
      }

      void OnDestroy() {

      Gameplay.gameLoseEvent -= gameLoseCallback;

      }

      void gameLoseCallback() {
      if(!isAnimating) {
      StartCoroutine( animateLose() );
      }
      }

      IEnumerator animateLose() {
      isAnimating = true;

      GameSong.PlaySound( GameSong.AddClip( lose ) );

        gameCam.enabled = false;
        gameCam.transform.position = animCamO.transform.position;
        animCamO.SetActiveRecursively(true);

        scoreHUD.SetActiveRecursively(false);
        score.SetActiveRecursively(false);


        animCam.target = stinfly;
        animCam.follow = stinflyPoint;
        animCam.transform.position = stinflyPoint.position;

        // Moves the follow point to local x = -1 over 5 s after a 0.5 s delay; the 5 s wait below
        // ends just before this 5.5 s tween does.
        iTween.MoveTo(stinflyPoint.gameObject, iTween.Hash("x", -1, "isLocal", true, "time", 5, "delay", .5f ,"easetype", iTween.EaseType.easeOutQuad));

        yield return new WaitForSeconds(5f);

         // Moves the object to local y = -10 over 4 s; only 2 s pass before the camera cuts to
         // Ben.
         iTween.MoveTo(stinflyObj, iTween.Hash("y", -10, "isLocal", true, "time", 4, "easetype", iTween.EaseType.easeInQuad));


        yield return new WaitForSeconds(2f);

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
          // The speed and time read above are saved; speed 0 at time 0 then holds Ben on the first
          // landing frame while he drops from 4 units up to local y 0.04010344 over 0.5 s. The
          // saved values are restored before landing replays.
          ben.animation.CrossFade("landing");
          ben.animation["landing"].speed = 0;
          ben.animation["landing"].time = 0;

          iTween.MoveTo(ben, iTween.Hash("y", .04010344f, "islocal", true, "easetype", iTween.EaseType.linear, "time", .5f ));

          yield return new WaitForSeconds(.5f);


          ben.animation["landing"].speed = spe;
          ben.animation["landing"].time = tim;

          ben.animation.CrossFade("landing");

          // Waits one pass of the clip, length divided by speed; for example, a 2 s clip at speed
          // 2 waits 1 s.
          yield return new WaitForSeconds(ben.animation["landing"].length/ben.animation["landing"].speed);

          ben.animation.CrossFade("idleToLose");

          yield return new WaitForSeconds(ben.animation["idleToLose"].length/ben.animation["idleToLose"].speed);

          ben.animation.CrossFade("loseLoop");

          // Ben holds loseLoop for 60 s before the level loads.
          yield return new WaitForSeconds(60);

      Application.LoadLevel("Loading");
      isAnimating = false;

      }
}
