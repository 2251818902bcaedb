// Stand-in for iTween's path component: a named list of nodes that scripts look up with GetPath.
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Registers its nodes under pathName while enabled. The last one enabled under a name wins.
/// </summary>
public class iTweenPath : MonoBehaviour {
	public string pathName = "";
	public List<Vector3> nodes = new List<Vector3>();

	static Dictionary<string, iTweenPath> paths = new Dictionary<string, iTweenPath>();

	void OnEnable() {
		if (pathName != null) {
			paths[pathName] = this;
		}
	}

	void OnDisable() {
		iTweenPath registered;
		if (pathName != null && paths.TryGetValue(pathName, out registered) && object.ReferenceEquals(registered, this)) {
			paths.Remove(pathName);
		}
	}

	/// <summary>
	/// A copy of the nodes of the path with this name, or null when none is registered.
	/// </summary>
	public static Vector3[] GetPath(string name) {
		iTweenPath path;
		if (name == null || !paths.TryGetValue(name, out path) || path == null || path.nodes == null) {
			return null;
		}
		return path.nodes.ToArray();
	}
}
