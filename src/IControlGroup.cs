/*
 * Group of control points of type T, with an ID, a center, a closed flag and gizmo settings.
 */
using System.Collections.Generic;
using UnityEngine;

public interface IControlGroup<T> where T : IControlPoint
{
	int ID { get; set; }

	List<T> Points { get; set; }

	Color GizmoColor { get; set; }

	bool DrawGizmos { get; set; }

	Vector3 Center { get; }

	bool IsClosed { get; }
}
