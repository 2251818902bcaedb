/*
 * Calls GameSong.PlaySound(0) once at start, then removes this component.
 */
using UnityEngine;

public class PlayMusic : MonoBehaviour {

	void Start () {

	GameSong.PlaySound(0);
	Destroy(this);

	}
}
