using UnityEngine;

/// <summary>
/// Settings for one bone chain bent toward a look target.
/// </summary>
[System.Serializable]
public class BendingSegment
{
	public Transform firstTransform;
	public Transform lastTransform;
	public float bendingMultiplier = 0.6f;
	public float thresholdAngleDifference;
	public float maxAngleDifference = 30;
	public float maxBendingAngle = 80;
	public float responsiveness = 5;
	
	/// <summary>
	/// Internal fields are not serialized by Unity; they hold runtime state, not Inspector
	/// settings.
	/// </summary>
	internal float angleH;
	internal float angleV;
	internal Vector3 dirUp;
	
	internal Vector3 referenceLookDir;
	internal Vector3 referenceUpDir;
	
	internal int chainLength;
	internal Quaternion[] origRotations;
}

/// <summary>
/// A joint paired with an effect weight.
/// </summary>
[System.Serializable]
public class NonAffectedJoints
{
	public Transform joint;
	public float effect;
	
}

/// <summary>
/// Bends the bone chains of its segments toward target after animation, and keeps each
/// non-affected joint close to the world rotation it had before the bending.
/// </summary>
public class HeadLookController : MonoBehaviour
{
	public BendingSegment[] segments = new BendingSegment[0];
	public NonAffectedJoints[] nonAffectedJoints = new NonAffectedJoints[0];
	public Vector3 headLookVector = Vector3.forward;
	public Vector3 headUpVector = Vector3.up;
	public Transform target;
	public float effect = 1;
	
	/// <summary>
	/// Local rotations of the non-affected joints at Start, and their world rotations before this
	/// frame's bending.
	/// </summary>
	private Quaternion[] jointOrigRotations;
	private Quaternion[] jointPoses;
	
	/// <summary>
	/// Each chain runs from lastTransform up to firstTransform. The head's look and up axes are taken
	/// in the space of firstTransform's parent.
	/// </summary>
	void Start()
	{
		foreach (BendingSegment segment in segments)
		{
			segment.chainLength = 1;
			for (Transform bone = segment.lastTransform; bone != segment.firstTransform; bone = bone.parent)
			{
				segment.chainLength++;
			}
			segment.origRotations = new Quaternion[segment.chainLength];
			Transform t = segment.lastTransform;
			for (int i = 0; i < segment.chainLength; i++, t = t.parent)
			{
				segment.origRotations[i] = t.localRotation;
			}
			Quaternion toParent = Quaternion.Inverse(ParentRotation(segment));
			segment.referenceLookDir = (toParent * (segment.lastTransform.rotation * headLookVector)).normalized;
			segment.referenceUpDir = Vector3.ProjectOnPlane(toParent * (segment.lastTransform.rotation * headUpVector), segment.referenceLookDir).normalized;
			segment.dirUp = segment.referenceUpDir;
		}
		jointOrigRotations = new Quaternion[nonAffectedJoints.Length];
		jointPoses = new Quaternion[nonAffectedJoints.Length];
		for (int i = 0; i < nonAffectedJoints.Length; i++)
		{
			jointOrigRotations[i] = nonAffectedJoints[i].joint.localRotation;
		}
	}
	
	/// <summary>
	/// Runs after animation; disabled, it leaves the bones as they are. Each frame starts again from
	/// the segments' origRotations, the pose taken at Start.
	/// </summary>
	void LateUpdate()
	{
		if (target == null)
		{
			return;
		}
		foreach (BendingSegment segment in segments)
		{
			Transform t = segment.lastTransform;
			for (int i = 0; i < segment.chainLength; i++, t = t.parent)
			{
				t.localRotation = segment.origRotations[i];
			}
		}
		for (int i = 0; i < nonAffectedJoints.Length; i++)
		{
			nonAffectedJoints[i].joint.localRotation = jointOrigRotations[i];
			jointPoses[i] = nonAffectedJoints[i].joint.rotation;
		}
		foreach (BendingSegment segment in segments)
		{
			BendSegment(segment);
		}
		for (int i = 0; i < nonAffectedJoints.Length; i++)
		{
			Transform joint = nonAffectedJoints[i].joint;
			joint.rotation = Quaternion.Slerp(joint.rotation, jointPoses[i], nonAffectedJoints[i].effect);
		}
	}
	
	/// <summary>
	/// Eases the segment's angles toward the target and turns each bone of the chain by an equal
	/// share, so the last bone turns by the whole bend.
	/// </summary>
	private void BendSegment(BendingSegment segment)
	{
		Quaternion parentRotation = ParentRotation(segment);
		Vector3 look = segment.referenceLookDir;
		Vector3 up = segment.referenceUpDir;
		Vector3 right = Vector3.Cross(up, look);
		
		Vector3 dir = Quaternion.Inverse(parentRotation) * (target.position - segment.lastTransform.position);
		float x = Vector3.Dot(dir, right);
		float y = Vector3.Dot(dir, up);
		float z = Vector3.Dot(dir, look);
		float targetH = LimitAngle(segment, Mathf.Atan2(x, z) * Mathf.Rad2Deg);
		float targetV = LimitAngle(segment, Mathf.Atan2(y, Mathf.Sqrt(x * x + z * z)) * Mathf.Rad2Deg);
		
		float t = Time.deltaTime * segment.responsiveness;
		segment.angleH = Mathf.Lerp(segment.angleH, targetH, t);
		segment.angleV = Mathf.Lerp(segment.angleV, targetV, t);
		
		// Turning about right by a positive angle lowers the look, so looking up takes -angleV.
		Quaternion bend = Quaternion.AngleAxis(segment.angleH, up) * Quaternion.AngleAxis(-segment.angleV, right);
		segment.dirUp = parentRotation * (bend * up);
		
		Quaternion worldBend = parentRotation * bend * Quaternion.Inverse(parentRotation);
		Quaternion share = Quaternion.Slerp(Quaternion.identity, worldBend, effect / segment.chainLength);
		Transform bone = segment.lastTransform;
		for (int i = 0; i < segment.chainLength; i++, bone = bone.parent)
		{
			bone.rotation = share * bone.rotation;
		}
	}
	
	/// <summary>
	/// Keeps the part of the angle beyond thresholdAngleDifference, limits it to
	/// maxAngleDifference, scales it by bendingMultiplier and caps it at maxBendingAngle.
	/// </summary>
	private static float LimitAngle(BendingSegment segment, float angle)
	{
		float size = Mathf.Min(Mathf.Abs(angle) - segment.thresholdAngleDifference, segment.maxAngleDifference);
		if (size <= 0)
		{
			return 0;
		}
		return Mathf.Clamp(Mathf.Sign(angle) * size * segment.bendingMultiplier, -segment.maxBendingAngle, segment.maxBendingAngle);
	}
	
	private static Quaternion ParentRotation(BendingSegment segment)
	{
		Transform parent = segment.firstTransform.parent;
		return parent != null ? parent.rotation : Quaternion.identity;
	}
}
