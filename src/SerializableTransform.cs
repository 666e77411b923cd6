/*
 * Component that reads its transform as a TransformValue and writes one back, using world position
 * but local rotation and scale.
 */
using UnityEngine;

public class SerializableTransform : MonoBehaviour
{
	public TransformValue TransformValue
	{
		get
		{
			return new TransformValue(transform);
		}
		set
		{
			Quaternion rotation = transform.localRotation;
			if (rotation.eulerAngles != value.Rotation)
			{
				rotation.eulerAngles = value.Rotation;
				transform.localRotation = rotation;
			}
			if (transform.position != value.Position)
			{
				transform.position = value.Position;
			}
			if (transform.localScale != value.Scale)
			{
				transform.localScale = value.Scale;
			}
		}
	}
}
