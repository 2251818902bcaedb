// Stand-in for the SunShafts image effect: keeps its intensity, draws nothing.
using UnityEngine;

public class SunShafts : MonoBehaviour {
	public float sunShaftIntensity = 1;
}
