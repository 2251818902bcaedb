// Stand-in for the GlowEffect image effect: a component switched on and off, draws nothing.
using UnityEngine;

public class GlowEffect : MonoBehaviour {
}
