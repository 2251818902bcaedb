/*
 * Moves this object to where the mouse ray hits, raised by an arrow-key height changing one unit
 * per second, and makes it the head-look target.
 */
using UnityEngine;

public class CursorHit : MonoBehaviour{
	
	public HeadLookController headLook;
	
	private float offset = 1.50f;
	
	private void LateUpdate(){
		if( Input.GetKey( KeyCode.UpArrow ) )
			offset += Time.deltaTime;
		if( Input.GetKey( KeyCode.DownArrow ) )
			offset -= Time.deltaTime;
		Ray ray = Camera.main.ScreenPointToRay( Input.mousePosition );	
		RaycastHit hit;
		// On a miss the object keeps its last position.
		if( Physics.Raycast( ray, out hit ) ){
			transform.position = hit.point + ( Vector3.up * offset );
		}
		headLook.target = transform;
	}
}
