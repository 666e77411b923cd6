/*
 * Serializable snapshot of a transform kept as three float arrays, which the Vector3 properties
 * copy in and out and the Value properties expose directly. Rotation is stored as Euler angles,
 * and equality compares the arrays element by element.
 */
using UnityEngine;

[System.Serializable]
public class TransformValue
{
	private float[] position;
	private float[] rotation;
	private float[] scale;

	public TransformValue()
	{
		position = new float[3];
		rotation = new float[3];
		// Default scale is (1, 1, 1); position and rotation start at zeros.
		scale = new float[] { 1, 1, 1 };
	}

	/// <summary>
	/// Takes world position but local rotation and scale.
	/// </summary>
	public TransformValue(Transform transform) : this(transform.position, transform.localRotation, transform.localScale)
	{

    }

    public TransformValue(Vector3 position, Quaternion rotation, Vector3 scale)
		: this()
	{
		// The chained this() allocated the arrays that these setters fill, and the rotation is
		// turned into Euler angles in degrees.
		Position = position;
		Rotation = rotation.eulerAngles;
		Scale = scale;
	}

	public Vector3 Position
	{
		get
		{
			return new Vector3(position[0], position[1], position[2]);
		}
		set
		{
			// Copies into the existing array, so an array obtained earlier from PositionValue sees
			// the change.
			for (int i = 0; i < 3; ++i)
			{
				position[i] = value[i];
			}
		}
	}

	public Vector3 Rotation
	{
		get
		{
			return new Vector3(rotation[0], rotation[1], rotation[2]);
		}
		set
		{
			for (int i = 0; i < 3; ++i)
			{
				rotation[i] = value[i];
			}
		}
	}

	public Vector3 Scale
	{
		get
		{
			return new Vector3(scale[0], scale[1], scale[2]);
		}
		set
		{
			for (int i = 0; i < 3; ++i)
			{
				scale[i] = value[i];
			}
		}
	}

    /// <summary>
    /// Returns and replaces the backing array itself, not a copy; an assigned array shorter than
    /// three makes the Vector3 getter throw.
    /// </summary>
    public float[] PositionValue
    {
        get
        {
            return this.position;
        }
        set
        {
            this.position = value;
        }
    }
    public float[] RotationValue
    {
        get
        {
            return this.rotation;
        }
        set
        {
            this.rotation = value;
        }
    }
    public float[] ScaleValue
    {
        get
        {
            return this.scale;
        }
        set
        {
            this.scale = value;
        }
    }

    private static bool FloatArraysEqual(float[] a, float[] b)
	{
		// Arrays of different length are unequal, and floats are compared exactly, so any rounding
		// difference makes values unequal.
		if (a.Length == b.Length)
		{
			for (int i = 0; i < a.Length; ++i)
			{
				if (a[i] != b[i])
				{
					return false;
				}
			}
		}
		else
		{
			return false;
		}

		return true;
	}

	public static bool operator ==(TransformValue a, TransformValue b)
	{
		// If both are null, or both are same instance, return true.
		if (System.Object.ReferenceEquals(a, b))
		{
			return true;
		}

		// If one is null, but not both, return false.
		if (((object)a == null) || ((object)b == null))
		{
			return false;
		}

		// Return true if the fields match:
		return FloatArraysEqual(a.position, b.position) && FloatArraysEqual(a.rotation, b.rotation) && FloatArraysEqual(a.scale, b.scale);
	}

	public static bool operator !=(TransformValue a, TransformValue b)
	{
		return !(a == b);
	}

	public override bool Equals(System.Object obj)
	{
		// If parameter is null return false.
		if (obj == null)
		{
			return false;
		}

		// If parameter cannot be cast to TransformValue return false.
		TransformValue p = obj as TransformValue;
		if ((System.Object)p == null)
		{
			return false;
		}

		// Return true if the fields match:
		return this == p;
	}

	public override int GetHashCode()
	{
		// Combines only the x components of position, rotation and scale with XOR; y and z do not
		// affect the hash.
		return position[0].GetHashCode() ^ rotation[0].GetHashCode() ^ scale[0].GetHashCode();
	}
}
