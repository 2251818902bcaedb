/*
 * Toggles fullscreen when the mouse is released over a corner button, and hides the button's
 * renderer while in fullscreen.
 */
using UnityEngine;

public class FullScreenButton : MonoBehaviour 
{
	private Rect oRec = new Rect (0f,510f,40f,40f);
	private Rect recReverse;

	public static int oScreenW = 945;
	public static int oScreenH = 550;

	void Awake ()
	{
		DontDestroyOnLoad (this);	

		recReverse = new Rect (oRec);
		recReverse.y = Screen.height - recReverse.y - recReverse.height;
	}

	void Update ()
	{
		renderer.enabled = !Screen.fullScreen;
	}

	void OnGUI ()
	{
		// Scales the rect from the 945x550 reference layout to the current screen, so y 510 lands
		// at 510/550 of the height.
		Rect reO = new Rect (oRec.x / oScreenW * Screen.width, oRec.y / oScreenH * Screen.height, 
		                     oRec.width / oScreenW * Screen.width, oRec.height / oScreenH * Screen.height);
		
		if (Event.current.type == EventType.MouseUp && reO.Contains (Event.current.mousePosition)) {
			Screen.fullScreen = !Screen.fullScreen;

			Gameplay.screenSizeChange();
		}
	}
}
