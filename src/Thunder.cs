/*
 * Empty component; its Start and Update do nothing.
 */
using UnityEngine;

public class Thunder : MonoBehaviour {

	
	void Start () {
	
	}
	
	void Update () {
	
	}
}
