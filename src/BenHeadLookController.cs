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
