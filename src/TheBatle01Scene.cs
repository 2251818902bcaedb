/*
 * Plays the intro before the battle: a camera dolly, Ben's jump and logo, then a cut to a split
 * view of two cameras with sliding lines and a play button. The button appears once the level
 * named Scene can be streamed, lights up while hovered, and on click fades the screen and loads
 * that level. Start runs the timed sequence as a coroutine; Update tests hovering in mouse
 * coordinates and OnGUI the click in GUI coordinates, both scaling a rect authored for
 * FullScreenButton's reference screen size.
 */
using UnityEngine;
using System.Collections;

public class TheBatle01Scene : MonoBehaviour {
	public Transform cam;
	public GameObject ben;
	public GameObject way;
	public Transform wayHead;
	public GameObject fade;
	public Transform point;
	public Transform pointB01;	
	public Transform pointB02;
	public AudioClip music;
	public GameObject marcoLogo;
	public Camera wayBygCam;
	public Camera stinflyCam;
	public Renderer camFace;
	public Renderer divisionVersus;
	public GameObject playButton;
	public GameObject buttonOn;
	public GameObject buttonOff;
	private bool isOn = false;
	public GameObject line01;
	public GameObject line02;
	public AudioSource playButtonSound;
	private Rect recReverse;
	private Rect oRec = new Rect( 380, 230, 190, 120 );
	private bool showButton = false;
	/// <summary>
	/// Set once the split view is shown; Update does nothing before it.
	/// </summary>
	private bool canShoButton = false;
	public AudioSource logoInSound;
	
	void Awake(){
		recReverse = new Rect( oRec ); 
		// Flips y for bottom-up mouse coordinates; with a reference height of 600, y becomes 600 -
		// 230 - 120 = 250.
		recReverse.y = FullScreenButton.oScreenH - recReverse.y - recReverse.height;
		// The frame logo starts fully transparent and is faded in by Start.
		Color cMarte = marcoLogo.renderer.material.color;
		cMarte.a = 0;
		marcoLogo.renderer.material.color = cMarte;
	}
	
	IEnumerator Start(){
		wayBygCam.enabled = false;
		stinflyCam.enabled = false;
		camFace.enabled = false;
		divisionVersus.enabled = false;
		playButton.SetActiveRecursively(false);
		buttonOn.renderer.enabled = false;
		buttonOff.renderer.enabled = false;
		GameSong.PlaySound( GameSong.AddClip( music ) );
		Color co = fade.renderer.material.color;
		co.a = 0;
		fade.renderer.material.color = co;
		fade.active = false;
		iTween.MoveTo( cam.gameObject, iTween.Hash( "z", 14.5f, "isLocal", true, "time", 7, "easetype", iTween.EaseType.easeOutQuad ) );
		yield return new WaitForSeconds( 2 );
		ben.animation.CrossFade( "Jump" );
		iTween.MoveTo( ben, iTween.Hash( "y", 10, "easetype", iTween.EaseType.easeInOutQuad ) );
		yield return new WaitForSeconds( 1f );
		logoInSound.Play();
		iTween.ColorTo( marcoLogo, iTween.Hash( "a", 1, "time", 0.5f ) );
		// Queued fade-out that starts 6.2 s later, after the 0.5 s fade-in, so the logo is gone
		// about 6.4 s after this point.
		iTween.ColorTo( marcoLogo, iTween.Hash( "a", 0, "time", 0.2f, "delay", 6.2f ) );
		yield return new WaitForSeconds( 6f );
		BenLogo.deactivate();
		yield return new WaitForSeconds( 1.5f );
		cam.position = point.position;
		cam.LookAt( wayHead.position );
		ben.animation.CrossFade("Idle");
		// Stops the jump tween before placing Ben at pointB01 so it no longer moves him.
		iTween.Stop( ben );
		ben.transform.position = pointB01.position;
		iTween.MoveTo( ben, iTween.Hash( "position", pointB02.position, "easetype", iTween.EaseType.easeOutElastic, "delay", 1f, "time", 8f ) );
		ben.transform.LookAt( wayHead.position );
		iTween.MoveTo( cam.gameObject, iTween.Hash( "position", new Vector3( -20f, 27.21759f, 22f ), "isLocal", true, "time", 10, "easetype", iTween.EaseType.easeInOutQuad ) );
		iTween.RotateTo( cam.gameObject, iTween.Hash( "y",  0, "isLocal", true, "time", 20, "easetype", iTween.EaseType.easeInOutQuad ) );
		yield return new WaitForSeconds( 3f );
		// Hands the view over to the two split cameras.
		Camera.main.enabled = false;
		wayBygCam.enabled = true;
		stinflyCam.enabled = true;
		camFace.enabled = true;
		divisionVersus.enabled = true;
		canShoButton = true;
		playButton.SetActiveRecursively(true);
		Vector3 oPos;
		// Each line starts at three times its local position and slides back over half a second;
		// the buttons grow from zero to their scale after a half-second delay.
		oPos = line01.transform.localPosition;
		line01.transform.localPosition *= 3f;
		iTween.MoveTo( line01, iTween.Hash( "position", oPos, "time", 0.5f, "easetype", iTween.EaseType.linear, "islocal", true ) );
		oPos = line02.transform.localPosition;
		line02.transform.localPosition *= 3f;
		iTween.MoveTo( line02, iTween.Hash( "position", oPos, "time", 0.5f, "easetype", iTween.EaseType.linear, "islocal", true ) );
		oPos = buttonOn.transform.localScale;
		buttonOn.transform.localScale = Vector3.zero;
		iTween.ScaleTo( buttonOn, iTween.Hash( "scale", oPos, "time", 0.5f, "easetype", iTween.EaseType.easeInQuad, "delay", 0.5f ) );
		oPos = buttonOff.transform.localScale;
		buttonOff.transform.localScale = Vector3.zero;
		iTween.ScaleTo( buttonOff, iTween.Hash( "scale", oPos, "time", 0.5f, "easetype", iTween.EaseType.easeInQuad, "delay", 0.5f ) );
			
	}
	
	void Update(){
		if( canShoButton && Application.CanStreamedLevelBeLoaded("Scene") ){
			// Renderers are off only until this first pass, so this block runs once; buttonOn
			// starts transparent and serves as the hover highlight.
			if( !buttonOff.renderer.enabled ){ 
				showButton = true;
				buttonOn.renderer.enabled = true;
				buttonOff.renderer.enabled = true;
				Color ce = buttonOn.renderer.material.color;
				ce.a = 0;
				buttonOn.renderer.material.color = ce;
			}
			Rect recGlobal = new Rect( recReverse.x / FullScreenButton.oScreenW * Screen.width, recReverse.y / FullScreenButton.oScreenH * Screen.height, recReverse.width / FullScreenButton.oScreenW * Screen.width, recReverse.height / FullScreenButton.oScreenH * Screen.height );
			// isOn keeps the fade from being restarted every frame while the hover state is
			// unchanged.
			if( !isOn ){
				if( recGlobal.Contains( Input.mousePosition ) ){
					iTween.ColorTo( buttonOn, iTween.Hash( "a", 1, "time", 0.1f ) );
					isOn = true;
				}
			}
			else{
				if( !recGlobal.Contains( Input.mousePosition ) ){
					iTween.ColorTo( buttonOn, iTween.Hash( "a", 0, "time", 0.2f ) );
					isOn = false;
				}
			}
		}
	}
	
	void OnGUI(){
		GUI.enabled = showButton;
		// Uses the unflipped oRec because the event mouse position in OnGUI counts y from the top.
		Rect recGlobal = new Rect( oRec.x / FullScreenButton.oScreenW * Screen.width, oRec.y / FullScreenButton.oScreenH * Screen.height, oRec.width / FullScreenButton.oScreenW * Screen.width, oRec.height / FullScreenButton.oScreenH * Screen.height );
		if( showButton && Event.current.type == EventType.MouseUp )
			if( recGlobal.Contains( Event.current.mousePosition ) ){
				showButton = false;
				playButtonSound.Play();
				// Disabling stops Update and OnGUI, so the click is taken once; the started
				// coroutine still runs.
				enabled = false;
				StartCoroutine( endanim() );
			}
	}
	
	IEnumerator endanim(){
		fade.active = true;
		// Waits for the 1.5 s fade to finish before loading.
		iTween.ColorTo( fade, iTween.Hash( "a", 1f, "time", 1.5f ) );	
		yield return new WaitForSeconds( 1.5f );
		Application.LoadLevel("Scene");
	}
}
