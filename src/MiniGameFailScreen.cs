/*
 * Fail screen for the minigame. Awake hides the fade and moves the bars and circle away from their
 * places; Show animates them back in, and after three seconds a click inside rec reloads the
 * TheEscape level.
 */
using UnityEngine;
using System.Collections;

public class MiniGameFailScreen : MonoBehaviour 
{
	public GameObject fade;
	public GameObject downBar;
	public GameObject upperBar;
	public GameObject circle;

	private Vector3 downOPos;
	private Vector3 upOPos;
	private Vector3 circleOPos;

	private bool enableButton = false; //false para evitar q o usuario aperte o botao antes da animacao terminar

	private Rect rec = new Rect (260f, 95f, 410f, 400f);

	void Awake (){
		Color c = fade.renderer.material.color;
		c.a = 0f;
		fade.renderer.material.color = c;

		downOPos = downBar.transform.localPosition;
		upOPos = upperBar.transform.localPosition;
		circleOPos = circle.transform.localPosition;

		// The original local positions are saved first, so the animation can return the pieces to
		// them.
		downBar.transform.localPosition += Vector3.down * 5f;
		upperBar.transform.localPosition += Vector3.up * 5f;
		circle.transform.localPosition += Vector3.up * 10f;
	}

	void OnGUI (){
		GUI.enabled = enableButton;

		// enableButton is cleared before loading, so a second click cannot trigger the load again.
		if (enableButton && Event.current.type == EventType.MouseUp && rec.Contains (Event.current.mousePosition)) {
			enableButton = false;	
			Application.LoadLevel ("TheEscape");
		}
	}

	public void Show ()
	{
		StartCoroutine (animate ());
	}

	IEnumerator animate ()
	{
		iTween.ColorTo (fade, iTween.Hash ("a", 0.9f, "time", 2f));
		iTween.MoveTo (downBar, iTween.Hash ("position", downOPos, "islocal", true, "delay", 2));
		iTween.MoveTo (upperBar, iTween.Hash ("position", upOPos, "islocal", true, "delay", 2));
		iTween.MoveTo (circle, iTween.Hash ("position", circleOPos, "islocal", true, "delay", 3));
		
		yield return new WaitForSeconds (3f);

		enableButton = true;
	}
}
