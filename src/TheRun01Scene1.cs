/*
 * Loops a 24-second camera sequence over Ben's run: each pass resets Ben and tweens him linearly
 * for 24 s while three shots of 7, 7 and 10 s play. For each shot the follow object and, in the
 * first two, the target are placed at the first point of their named iTween paths, and the camera
 * at follow, before the tweens start, so each path begins where its object already is. The first
 * two shots aim the camera at targetSmooth, the last at Ben's head.
 */
using UnityEngine;
using System.Collections;

public class TheRun01Scene1 : MonoBehaviour {
	public CineCam cam;
	public GameObject follow;
	public GameObject target;
	public GameObject ben;
	public Transform benHead;
	public Transform targetSmooth;
	
	public GameObject textPresents;
	
	IEnumerator Start(){
		// Fades the presents text out once, after 4 s, outside the loop.
		iTween.ColorTo( textPresents, iTween.Hash( "a", 0, "time", 1, "delay", 4 ) );
		while( true ){ 
			cam.target = targetSmooth;
			cam.Reset();
			ben.transform.position = new Vector3( -136.2084f, 0.009497643f, -50.4202f );
			iTween.MoveTo( ben, iTween.Hash( "position", new Vector3( -137.5398f, 0.009497643f, 16.9695f ), "time", 24f, "easetype", iTween.EaseType.linear ) );
			follow.transform.position = iTweenPath.GetPath( "R01F" )[0];
			target.transform.position = iTweenPath.GetPath( "R01T" )[0];
			targetSmooth.position = target.transform.position;
			cam.transform.position = follow.transform.position;
			iTween.MoveTo( follow, iTween.Hash( "path", iTweenPath.GetPath( "R01F" ), "time", 7f, "easetype", iTween.EaseType.easeInOutQuad ) );
			iTween.MoveTo( target, iTween.Hash( "path", iTweenPath.GetPath( "R01T" ), "time", 7f, "easetype", iTween.EaseType.easeInOutQuad ) );
			yield return new WaitForSeconds( 7f );
			follow.transform.position = iTweenPath.GetPath( "R02F" )[0];
			target.transform.position = iTweenPath.GetPath( "R02T" )[0];
			cam.transform.position = follow.transform.position;
			targetSmooth.position = target.transform.position;
			cam.Reset();
			iTween.MoveTo( follow, iTween.Hash( "path", iTweenPath.GetPath( "R02F" ), "time", 7f, "easetype", iTween.EaseType.linear ) );
			iTween.MoveTo( target, iTween.Hash( "path", iTweenPath.GetPath( "R02T" ), "time", 7f, "easetype", iTween.EaseType.linear ) );
			yield return new WaitForSeconds( 7f );
			cam.target = benHead;
			follow.transform.position = iTweenPath.GetPath( "R03F" )[0];
			cam.transform.position = follow.transform.position;
			cam.Reset();
			iTween.MoveTo( follow, iTween.Hash( "path", iTweenPath.GetPath( "R03F" ), "time", 10f, "easetype", iTween.EaseType.linear ) );
			yield return new WaitForSeconds( 10f );
		}
	}
}
