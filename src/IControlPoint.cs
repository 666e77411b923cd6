/*
 * Path control point linked to its neighbours through NextPoint and PreviousPoint, placed by Group
 * and Index, and sampled into path positions.
 */
using UnityEngine;

public interface IControlPoint
{
	int Group { get; set; }

	int Index { get; set; }

	IControlPoint NextPoint { get; set; }

	IControlPoint PreviousPoint { get; set; }

	Vector3 Center { get; }

	Color GizmoColor { get; set; }

	bool DrawGizmos { get; set; }

	string BaseName { get; }

	Vector3[] GetPathPoints();

	Vector3[] GetPathPoints(float interval);

	void ResetState();
}
