/*
 * Shakes this object's position whenever Gameplay raises the shake-camera event, using the event's
 * strength and duration.
 */
using UnityEngine;

public class ShakeCamera : MonoBehaviour 
{
	void Start () 
	{
		Gameplay.shakeCameraEvent += shake;
	}

	void OnDestroy ()
	{
		Gameplay.shakeCameraEvent -= shake;
	}

	void shake (float strenght, float time)
	{
		iTween.ShakePosition (gameObject, iTween.Hash ("amount", Vector3.one * strenght, "time", time));
	}
}
