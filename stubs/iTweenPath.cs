// Replacement for iTween's path component: the points of one path, as world positions.
using System.Collections.Generic;
using UnityEngine;

public class iTweenPath : MonoBehaviour
{
	public List<Vector3> nodes = new List<Vector3>();

	public Vector3[] GetPath() { return nodes.ToArray(); }
}
