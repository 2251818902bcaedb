/*
 * Plays an endless camera fly-through. It fades the scene and the presents text in, then moves the
 * follow and target objects along paired iTween paths: F02, then F01, then F03, before starting
 * the cycle again.
 */
using UnityEngine;
using System.Collections;

public class Forest01Scene : MonoBehaviour 
{
	public GameObject follow;
	public GameObject target;
	public GameObject fade;
	public GameObject textPresents;

	IEnumerator Start () {
		fade.active = true;

		GameSong.PlaySound (0);

		// The text is made transparent at once, then fades in over one second after a four-second
		// delay.
		iTween.ColorTo (textPresents, iTween.Hash ("a", 0, "time", 0));
		iTween.ColorTo (textPresents, iTween.Hash ("a", 1, "time", 1, "delay", 4));

		while (true) {
			iTween.ColorTo (fade, iTween.Hash ("a", 0.0f, "time", 3f));
			
			// Each shot snaps both objects and this transform to the start of the path before
			// tweening, so the camera does not sweep over from the previous shot.
			follow.transform.position = iTweenPath.GetPath ("F02F") [0];
			target.transform.position = iTweenPath.GetPath ("F02T") [0];
			
			transform.position = follow.transform.position;
			
			iTween.MoveTo (follow, iTween.Hash ("path", iTweenPath.GetPath ("F02F"), "time", 14f, "easetype", iTween.EaseType.easeInOutQuad));
			iTween.MoveTo (target, iTween.Hash ("path", iTweenPath.GetPath ("F02T"), "time", 14f, "easetype", iTween.EaseType.easeInOutQuad));				
			
			// The wait matches the tween time, so the next shot begins as this one ends; the third
			// shot lasts 25 seconds.
			yield return new WaitForSeconds (14f);
			
			follow.transform.position = iTweenPath.GetPath ("F01F") [0];
			target.transform.position = iTweenPath.GetPath ("F01T") [0];
			
			transform.position = follow.transform.position;
			transform.LookAt (target.transform.position);
			
			iTween.MoveTo (follow, iTween.Hash ("path", iTweenPath.GetPath ("F01F"), "time", 14f, "easetype", iTween.EaseType.easeInOutQuad));
			iTween.MoveTo (target, iTween.Hash ("path", iTweenPath.GetPath ("F01T"), "time", 14f, "easetype", iTween.EaseType.easeInOutQuad));
			
			yield return new WaitForSeconds (14f);
			
			follow.transform.position = iTweenPath.GetPath ("F03F") [0];
			target.transform.position = iTweenPath.GetPath ("F03T") [0];
			
			transform.position = follow.transform.position;
			transform.LookAt (target.transform.position);
			
			iTween.MoveTo (follow, iTween.Hash ("path", iTweenPath.GetPath ("F03F"), "time", 25f, "easetype", iTween.EaseType.easeInOutQuad));
			iTween.MoveTo (target, iTween.Hash ("path", iTweenPath.GetPath ("F03T"), "time", 25f, "easetype", iTween.EaseType.easeInOutQuad));
			
			yield return new WaitForSeconds (25f);
		}
	}		
}
