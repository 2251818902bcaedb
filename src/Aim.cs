/*
 * Turns a joint toward a target in LateUpdate, after animation has posed it: with a plain LookAt,
 * or, when smooth is on, with a rotation built from a flattened, mirrored target point whose
 * angles are scaled by effect.
 */
using UnityEngine;

public class Aim : MonoBehaviour {
	
	public Transform target;
	public Transform joint;

	private Vector3 targetPos;
	private Quaternion _finalrotation;
	
	public bool smooth = true;
	public float effect = 1.0f;
	
	public Vector3 twist = Vector3.zero;
	
	void LateUpdate () {
		if(target){
			if(smooth){
				Vector3 desiredEuler = Vector3.zero;
				
				targetPos = target.position;
				targetPos.y = joint.position.y;
				// Keeping the joint's height makes the look level. Negating z mirrors the point
				// across z = 0, and the rotation looks from that point toward the joint.
				targetPos.z= -targetPos.z;
				
				Quaternion rot = Quaternion.LookRotation(joint.position - targetPos);
				// Scales the look angles, taken in -180..180, from zero: effect 0.5 turns a -90° yaw into -45°.
				Vector3 lookEuler = rot.eulerAngles;
				desiredEuler = Vector3.Lerp(desiredEuler, new Vector3(Mathf.DeltaAngle(0, lookEuler.x), Mathf.DeltaAngle(0, lookEuler.y), Mathf.DeltaAngle(0, lookEuler.z)), effect);
				
				joint.rotation = Quaternion.Euler(desiredEuler.x, desiredEuler.y, desiredEuler.z);
			} else {
				joint.LookAt(target);
			}
		}
	}
}
