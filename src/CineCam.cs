using UnityEngine;

public class CineCam : MonoBehaviour {

	public Transform follow;
	/// <summary>
	/// Must persist between frames for SmoothDamp to carry velocity.
	/// </summary>
	private Vector3 velFollowRef; //velocidad atualizaa pelo smooth damp
	
	public Transform target;	
	
	public float folowMaxSpeed = 1f;
	public float damping = 8f;
	
	void Start () {
		Reset ();
	}
	
	/// <summary>
	/// Slerp by Time.deltaTime times damping; at damping 8 and a 0.02 s step it closes 16% of the
	/// angle per step.
	/// </summary>
	void FixedUpdate () {
		//atualiza posição atual do camera para mais perto do follow
		transform.position = Vector3.SmoothDamp(transform.position, follow.position, ref velFollowRef, folowMaxSpeed);
		
		//quaternion de posição
		Quaternion oRot = Quaternion.LookRotation(target.position - transform.position);
		
		//transforma quaternion de posição naora
		transform.rotation = Quaternion.Slerp(transform.rotation, oRot, Time.deltaTime * damping);	
	}
	
	/// <summary>
	/// Snaps to the follow point with zero velocity so no stale motion carries into a new shot.
	/// </summary>
	public void Reset (){
		transform.position = follow.position;
		velFollowRef = Vector3.zero;
		
		transform.LookAt(target.position);
	}	
}
