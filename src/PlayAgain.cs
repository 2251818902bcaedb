/*
 * Handles a play-again button whose rectangle is set at FullScreenButton's reference resolution
 * and rescaled to the screen on each use. Update fades buttonOn in while the mouse is over it and
 * out otherwise. A mouse-up inside it in OnGUI disables the button, plays buttonOn's audio and
 * loads Scene 1 s later.
 */
using UnityEngine;
using System.Collections;

public class PlayAgain : MonoBehaviour {

    bool showButton = true;
    Rect recReverse;
    Rect oRec = new Rect(620,430,200,40);
    bool isOn = true;

    public GameObject ben      = null;
    public GameObject buttonOn = null;
    public GameObject buttonoff = null;

	void Awake () {
    recReverse = new Rect(oRec);
    // GUI rects measure y from the top, but Input.mousePosition measures from the bottom, so y is
    // flipped: the new y is oScreenH - 430 - 40.
    recReverse.y = FullScreenButton.oScreenH - recReverse.y - recReverse.height;
	}
	
	void Update () {
      Rect rec = new Rect(recReverse.x/FullScreenButton.oScreenW*Screen.width, 
                          recReverse.y/FullScreenButton.oScreenH*Screen.height,
                          recReverse.width/FullScreenButton.oScreenW*Screen.width,
                          recReverse.height/FullScreenButton.oScreenH*Screen.height
                         );

      // isOn makes each fade start once per enter or leave instead of every frame.
      if(!isOn && rec.Contains(Input.mousePosition)) {
        iTween.ColorTo( buttonOn, iTween.Hash("a", 1, "time", .1f) );
        isOn = true;
      } else if ( !rec.Contains(Input.mousePosition)&& isOn) {
        iTween.ColorTo( buttonOn, iTween.Hash("a", 0, "time", .2f) );
        isOn = false;
      }

	}

    void OnGUI() {
    GUI.enabled = showButton;
    Rect rec = new Rect(oRec.x/FullScreenButton.oScreenW*Screen.width, 
                        oRec.y/FullScreenButton.oScreenH*Screen.height,
                        oRec.width/FullScreenButton.oScreenW*Screen.width,
                        oRec.height/FullScreenButton.oScreenH*Screen.height
                        );
    if(Event.current.type == EventType.MouseUp) { 
    if(rec.Contains( Event.current.mousePosition  ) ) { 
    showButton = false;
    // Disabling the component stops Update and OnGUI, but the coroutine started next keeps running
    // to load the scene.
    this.enabled = false;
    
    StartCoroutine(playAgainAnimation());

    }
    }
    }

    IEnumerator playAgainAnimation() {

    buttonOn.audio.Play();
    yield return new WaitForSeconds(1f);
    Application.LoadLevel("Scene");
    }

}
