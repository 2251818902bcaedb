/*
 * Sorts the angle between this object's forward and the target's forward into front, left, right
 * or back each frame, and counts how long it has stayed in one section; the count restarts on a
 * section change or through resetTime.
 */
using UnityEngine;

public class AngleTarget : MonoBehaviour {
	
	public enum Section{
		front, right, left, back
	}
	
	public Transform target;
	public float front;
	public float side;
	
	float angle;
	
	Section currentSection;
	Section lastSection;
	
	float timeInSection;
	
	void Start () {
		front = Mathf.Clamp(front, 0, 180);
		// Stores the threshold as 180 minus the setting: front 30 becomes 150, so forwards more
		// than 150° apart, nearly opposite, count as front.
		front = 180 - front;
		
		side = Mathf.Clamp(side, 0, 180);
		side = 180 - side;
		
	}
	
	void Update () {
		verifySectionChange();
		verifyResetTime();
		
		timeInSection += Time.deltaTime;
	}
	
	void verifySectionChange(){
		angle = Vector3.Angle( transform.forward, target.forward );
			
		if(angle > front ){
			currentSection = Section.front;
		} else if( angle > side ) {
			// Left when this forward is nearer the target's forward-minus-right diagonal than its
			// forward-plus-right one; otherwise right.
			if( Vector3.Angle( transform.forward, target.forward+target.right) >
				Vector3.Angle( transform.forward, target.forward+target.right*-1)){
					currentSection = Section.left;
			} else {
					currentSection = Section.right;
			}
		} else {
			currentSection = Section.back;
		}
	}
	
	void verifyResetTime(){
		if(currentSection != lastSection){
			lastSection = currentSection;
			timeInSection = 0;
		}
	}
	
	public void resetTime(){
		timeInSection = 0;
	}
	
	public Section section{
		get{ return currentSection; }
	}
	
	public float time{
		get{ return timeInSection; }
	}
	
	public float getDifAngle{
		get{ return angle; }
	}
}
