/*
 * Draws four labels each GUI pass describing the mouse and arrow-key controls.
 */
using UnityEngine;

public class HelpText : MonoBehaviour{
	
	private void OnGUI(){
		GUILayout.Label ("Move mouse to move look-at point");
		GUILayout.Label ("Use up and down arrows to change height");
		GUILayout.Label ("Left-drag to orbit camera");
		GUILayout.Label ("Right-drag to zoom camera");
	}
}
