/*
 * Switches the camera target to the first, second or third entry of targets when Z, X or C is
 * pressed.
 */
using UnityEngine;

public class TestChangeCamtarget : MonoBehaviour 
{
	public Transform[] targets;

	public CameraTarget camTarget;

	void Update () 
	{
		if (Input.GetKeyDown(KeyCode.Z))
			camTarget.SetTarget(targets[0]);
		if (Input.GetKeyDown(KeyCode.X))
			camTarget.SetTarget(targets[1]);
		if (Input.GetKeyDown(KeyCode.C))
			camTarget.SetTarget(targets[2]);
	}
}
