// Stand-in for the ikLimb inverse kinematics component: moves the hand toward the target by weight.
using UnityEngine;

/// <summary>
/// Each LateUpdate while IsEnabled, the hand is put between its rest pose and the target's
/// position, by transition (0 rest, 1 on the target). The rest pose is the hand's local position
/// at Awake or at the last Reconfigure (one the limb itself put there doesn't count), so it
/// moves with the hand's parent. Rotation is left alone.
/// </summary>
public class ikLimb : MonoBehaviour {
	public Transform hand;
	public Transform target;
	public float transition;
	public bool IsEnabled = true;

	Vector3 restPosition, written;
	bool configured, wrote;

	void Awake() {
		Reconfigure();
	}

	/// <summary>
	/// Takes the hand's current local position as its rest pose.
	/// </summary>
	public void Reconfigure() {
		if (hand == null) {
			return;
		}
		if (wrote && hand.localPosition == written) {
			return;
		}
		restPosition = hand.localPosition;
		configured = true;
	}

	void LateUpdate() {
		if (!IsEnabled || hand == null) {
			return;
		}
		if (!configured) {
			Reconfigure();
		}
		Transform parent = hand.parent;
		Vector3 rest = parent != null ? parent.TransformPoint(restPosition) : restPosition;
		if (target == null) {
			hand.position = rest;
			return;
		}
		hand.position = Vector3.Lerp(rest, target.position, Mathf.Clamp01(transition));
		written = hand.localPosition;
		wrote = true;
	}
}
