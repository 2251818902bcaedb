/*
 * Spins the object and shows it only while levelName cannot yet be loaded from the stream.
 */
using UnityEngine;

public class LoadingAnim : MonoBehaviour 
{
	public string levelName;

	void Update ()
	{
		transform.Rotate (Vector3.back * Time.deltaTime * 200f);

		renderer.enabled = !Application.CanStreamedLevelBeLoaded(levelName);
	}
}
