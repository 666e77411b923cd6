// Stand-in for the Unity engine: Camera, with real orthographic/perspective projection from its transform, and CameraClearFlags.
using System.Linq;

namespace UnityEngine
{
	public enum CameraClearFlags { Skybox = 1, Color = 2, SolidColor = 2, Depth = 3, Nothing = 4 }

	/// <summary>
	/// Draws nothing. Projections use the camera's world position and rotation (scale ignored) and
	/// the whole screen (Screen.width x Screen.height pixels) as its viewport.
	/// </summary>
	public class Camera : Behaviour
	{
		float fixedAspect;
		bool hasFixedAspect;
		Matrix4x4 customProjection;
		bool hasCustomProjection;

		public bool orthographic;
		public float orthographicSize = 5f;
		public float fieldOfView = 60f;
		public float nearClipPlane = 0.3f;
		public float farClipPlane = 1000f;
		public CameraClearFlags clearFlags = CameraClearFlags.Skybox;

		/// <summary>Enabled cameras on active objects.</summary>
		public static Camera[] allCameras
		{
			get { return Object.FindObjectsOfType<Camera>().Where(c => c.isActiveAndEnabled).ToArray(); }
		}

		/// <summary>Width over height: the screen's until set, fixed once set.</summary>
		public float aspect
		{
			get
			{
				if (hasFixedAspect) return fixedAspect;
				return Screen.height > 0 ? (float)Screen.width / Screen.height : 1f;
			}
			set { fixedAspect = value; hasFixedAspect = true; }
		}

		/// <summary>OpenGL-style projection from the camera settings, unless one was set.</summary>
		public Matrix4x4 projectionMatrix
		{
			get
			{
				if (hasCustomProjection) return customProjection;
				float a = aspect;
				if (orthographic)
					return Matrix4x4.Ortho(-orthographicSize * a, orthographicSize * a, -orthographicSize, orthographicSize, nearClipPlane, farClipPlane);
				return Matrix4x4.Perspective(fieldOfView, a, nearClipPlane, farClipPlane);
			}
			set { customProjection = value; hasCustomProjection = true; }
		}

		/// <summary>Viewport x,y in 0..1 across the screen; z is the distance in front of the camera.</summary>
		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			Vector3 local = ToCameraLocal(position);
			Vector4 clip = projectionMatrix * new Vector4(local.x, local.y, -local.z, 1f);
			float w = clip.w;
			return new Vector3((clip.x / w + 1f) * 0.5f, (clip.y / w + 1f) * 0.5f, local.z);
		}

		/// <summary>Screen x,y in pixels; z is the distance in front of the camera of the returned point.</summary>
		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			float width = Screen.width > 0 ? Screen.width : 1f;
			float height = Screen.height > 0 ? Screen.height : 1f;
			float ndcX = position.x / width * 2f - 1f;
			float ndcY = position.y / height * 2f - 1f;
			Matrix4x4 inverse = projectionMatrix.inverse;
			// The points under this pixel on the near and far planes, in view space (looking down -z).
			Vector3 near = inverse.MultiplyPoint(new Vector3(ndcX, ndcY, -1f));
			Vector3 far = inverse.MultiplyPoint(new Vector3(ndcX, ndcY, 1f));
			float dz = far.z - near.z;
			float t = dz != 0f ? (-position.z - near.z) / dz : 0f;
			Vector3 view = near + (far - near) * t;
			return FromCameraLocal(new Vector3(view.x, view.y, -view.z));
		}

		Vector3 ToCameraLocal(Vector3 world)
		{
			Transform t = transform;
			if (t == null) return world;
			return Quaternion.Inverse(t.rotation) * (world - t.position);
		}

		Vector3 FromCameraLocal(Vector3 local)
		{
			Transform t = transform;
			if (t == null) return local;
			return t.position + t.rotation * local;
		}
	}
}
