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
	public BendingSegment[] segments;
	public NonAffectedJoints[] nonAffectedJoints;
	public Vector3 headLookVector = Vector3.forward;
	public Vector3 headUpVector = Vector3.up;
	public Transform target;
	public float effect = 1;
	
	/// <summary>
	/// Local rotations of the non-affected joints taken in Start. They are put back each frame
	/// with the chains, because a joint turned back in world space changes its local rotation.
	/// </summary>
	private Quaternion[] jointOrigRotations;
	
	/// <summary>
	/// World rotations of the non-affected joints before this frame's bending.
	/// </summary>
	private Quaternion[] jointPoses;
	
	void Start()
	{
		if (segments != null)
		{
			for (int i = 0; i < segments.Length; i++)
			{
				if (segments[i] != null)
				{
					SetupSegment(segments[i]);
				}
			}
		}
		SetupJoints();
	}
	
	/// <summary>
	/// Runs after animation. Nothing runs while disabled, so the bones keep the pose they have.
	/// </summary>
	void LateUpdate()
	{
		if (target == null)
		{
			return;
		}
		
		// The stand-in does not animate bones, so each frame starts again from the rest pose taken
		// in Start; without this the bends would add up frame after frame.
		if (segments != null)
		{
			for (int i = 0; i < segments.Length; i++)
			{
				BendingSegment segment = segments[i];
				if (segment == null)
				{
					continue;
				}
				if (segment.origRotations == null)
				{
					SetupSegment(segment);
				}
				RestoreSegment(segment);
			}
		}
		
		int jointCount = nonAffectedJoints == null ? 0 : nonAffectedJoints.Length;
		if (jointOrigRotations == null || jointOrigRotations.Length != jointCount)
		{
			SetupJoints();
		}
		for (int i = 0; i < jointCount; i++)
		{
			NonAffectedJoints joint = nonAffectedJoints[i];
			if (joint == null || joint.joint == null)
			{
				continue;
			}
			joint.joint.localRotation = jointOrigRotations[i];
			jointPoses[i] = joint.joint.rotation;
		}
		
		// Segments bend in array order; a later segment whose parent an earlier one turned measures
		// its angles from the already bent parent.
		if (segments != null)
		{
			for (int i = 0; i < segments.Length; i++)
			{
				if (segments[i] != null)
				{
					BendSegment(segments[i]);
				}
			}
		}
		
		for (int i = 0; i < jointCount; i++)
		{
			NonAffectedJoints joint = nonAffectedJoints[i];
			if (joint == null || joint.joint == null)
			{
				continue;
			}
			joint.joint.rotation = Quaternion.Slerp(joint.joint.rotation, jointPoses[i], joint.effect);
		}
	}
	
	/// <summary>
	/// Finds the chain from lastTransform up to firstTransform, stores its local rotations and takes
	/// the head's look and up axes in the space of firstTransform's parent. A segment whose chain is
	/// broken gets chainLength 0 and is skipped.
	/// </summary>
	private void SetupSegment(BendingSegment segment)
	{
		segment.chainLength = 0;
		segment.origRotations = new Quaternion[0];
		segment.angleH = 0;
		segment.angleV = 0;
		
		if (segment.firstTransform == null || segment.lastTransform == null)
		{
			Debug.Log("HeadLookController: a segment lacks firstTransform or lastTransform.");
			return;
		}
		
		int length = 1;
		Transform bone = segment.lastTransform;
		while (bone != segment.firstTransform)
		{
			bone = bone.parent;
			if (bone == null)
			{
				Debug.Log("HeadLookController: a segment's firstTransform is not a parent of its lastTransform.");
				return;
			}
			length++;
		}
		
		Quaternion toParent = Quaternion.Inverse(ParentRotation(segment));
		Vector3 look = toParent * (segment.lastTransform.rotation * headLookVector);
		if (look.magnitude < 0.0001f)
		{
			Debug.Log("HeadLookController: headLookVector must not be zero.");
			return;
		}
		look = look.normalized;
		Vector3 up = toParent * (segment.lastTransform.rotation * headUpVector);
		// Only the part of the up axis square to the look axis counts.
		up = up - look * Vector3.Dot(up, look);
		if (up.magnitude < 0.0001f)
		{
			Debug.Log("HeadLookController: headUpVector must not be zero or parallel to headLookVector.");
			return;
		}
		up = up.normalized;
		segment.referenceLookDir = look;
		segment.referenceUpDir = up;
		segment.dirUp = up;
		
		segment.origRotations = new Quaternion[length];
		bone = segment.lastTransform;
		for (int i = 0; i < length; i++)
		{
			segment.origRotations[i] = bone.localRotation;
			bone = bone.parent;
		}
		segment.chainLength = length;
	}
	
	/// <summary>
	/// Stores the local rotations of the non-affected joints.
	/// </summary>
	private void SetupJoints()
	{
		int count = nonAffectedJoints == null ? 0 : nonAffectedJoints.Length;
		jointOrigRotations = new Quaternion[count];
		jointPoses = new Quaternion[count];
		for (int i = 0; i < count; i++)
		{
			if (nonAffectedJoints[i] != null && nonAffectedJoints[i].joint != null)
			{
				jointOrigRotations[i] = nonAffectedJoints[i].joint.localRotation;
			}
		}
	}
	
	/// <summary>
	/// Puts the chain back to the local rotations taken in Start, from lastTransform up.
	/// </summary>
	private void RestoreSegment(BendingSegment segment)
	{
		Transform bone = segment.lastTransform;
		for (int i = 0; i < segment.chainLength; i++)
		{
			bone.localRotation = segment.origRotations[i];
			bone = bone.parent;
		}
	}
	
	/// <summary>
	/// Eases the segment's angles toward the target and turns each bone of the chain by an equal
	/// share of the bend, so the whole chain adds up to it.
	/// </summary>
	private void BendSegment(BendingSegment segment)
	{
		if (segment.chainLength == 0)
		{
			return;
		}
		
		Quaternion parentRotation = ParentRotation(segment);
		Vector3 look = segment.referenceLookDir;
		Vector3 up = segment.referenceUpDir;
		Vector3 right = Vector3.Cross(up, look);
		
		// Direction from the head to the target in the parent's space.
		Vector3 dir = Quaternion.Inverse(parentRotation) * (target.position - segment.lastTransform.position);
		float x = Vector3.Dot(dir, right);
		float y = Vector3.Dot(dir, up);
		float z = Vector3.Dot(dir, look);
		
		float targetH = 0;
		float targetV = 0;
		if (dir.magnitude > 0.0001f)
		{
			targetH = Mathf.Atan2(x, z) * Mathf.Rad2Deg;
			targetV = Mathf.Atan2(y, new Vector3(x, 0, z).magnitude) * Mathf.Rad2Deg;
		}
		targetH = LimitAngle(segment, targetH);
		targetV = LimitAngle(segment, targetV);
		
		float t = Time.deltaTime * segment.responsiveness;
		segment.angleH = Mathf.Lerp(segment.angleH, targetH, t);
		segment.angleV = Mathf.Lerp(segment.angleV, targetV, t);
		
		// Turning about right by a positive angle lowers the look, so looking up takes -angleV.
		Quaternion bend = Quaternion.AngleAxis(segment.angleH, up) * Quaternion.AngleAxis(-segment.angleV, right);
		segment.dirUp = parentRotation * (bend * up);
		
		Quaternion worldBend = parentRotation * bend * Quaternion.Inverse(parentRotation);
		Quaternion share = Quaternion.Slerp(Quaternion.identity, worldBend, effect / segment.chainLength);
		
		// A bone turned in world space carries its children with it, so after all the shares the
		// last bone has turned by the whole bend.
		Transform bone = segment.lastTransform;
		for (int i = 0; i < segment.chainLength; i++)
		{
			bone.rotation = share * bone.rotation;
			bone = bone.parent;
		}
	}
	
	/// <summary>
	/// Keeps the part of the angle beyond thresholdAngleDifference, limits it to
	/// maxAngleDifference, scales it by bendingMultiplier and caps it at maxBendingAngle.
	/// </summary>
	private static float LimitAngle(BendingSegment segment, float angle)
	{
		float size = Mathf.Abs(angle) - segment.thresholdAngleDifference;
		if (size <= 0)
		{
			return 0;
		}
		size = Mathf.Min(size, segment.maxAngleDifference);
		float bend = Mathf.Sign(angle) * size * segment.bendingMultiplier;
		return Mathf.Clamp(bend, -segment.maxBendingAngle, segment.maxBendingAngle);
	}
	
	/// <summary>
	/// World rotation of firstTransform's parent, or none for a root.
	/// </summary>
	private static Quaternion ParentRotation(BendingSegment segment)
	{
		Transform parent = segment.firstTransform.parent;
		return parent != null ? parent.rotation : Quaternion.identity;
	}
}
