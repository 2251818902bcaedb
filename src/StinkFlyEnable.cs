/*
 * Makes this object's renderer visible half a second after Start.
 */
using UnityEngine;
using System.Collections;

public class StinkFlyEnable : MonoBehaviour {

	void Start () {
		StartCoroutine(StinkFly_enable());
	}
	
	IEnumerator StinkFly_enable (){
		yield return new WaitForSeconds(0.5f);
		gameObject.GetComponent<Renderer>().enabled = true;
	}
}
