/*
 * Holds the link records of the traffic graph and static helpers. Connection ties a TrafficPoint
 * to a transition kind and a curve point. GroupConnection does the same for a TrafficLineGroup,
 * adding a direction, a second curve point and a length. TrafficUtils draws editor gizmos and
 * immediate-mode GL shapes through one shared, lazily built material. It also supplies
 * interpolation, Bezier evaluation and length, shuffling, point projection and a side-line
 * neighbor test.
 */
using System.Collections.Generic;
using UnityEngine;

namespace ParkingGame.Traffic_v2
{
	[System.Serializable]
	public class Connection
	{
		public TrafficPoint point;

		public TransitionType transitionType;

		public Vector3 curvePoint;

		public Connection(TrafficPoint point)
		{
			this.point = point;
			transitionType = TransitionType.Line;
		}

		public Connection(TrafficPoint point, TransitionType transitionType, Vector3 curvePoint)
		{
			this.point = point;
			this.transitionType = transitionType;
			this.curvePoint = curvePoint;
		}
	}

	[System.Serializable]
	public class GroupConnection
	{
		public TransitionType transitionType;

		public Vector3 curvePoint;

		public Vector3 curvePoint2;

		public TrafficLineGroup group;

		public Direction direction;

		/// <summary>
		/// No constructor sets this, so it stays 0 until assigned.
		/// </summary>
		public float transitionLength;

		public GroupConnection(TrafficLineGroup group, Direction direction)
		{
			this.group = group;
			this.direction = direction;
			transitionType = TransitionType.Line;
		}

		/// <summary>
		/// Stores curvePoint but keeps the transition a Line; only the four-argument constructor
		/// chooses another type.
		/// </summary>
		public GroupConnection(TrafficLineGroup group, Direction direction, Vector3 curvePoint)
		{
			this.group = group;
			this.direction = direction;
			transitionType = TransitionType.Line;
			this.curvePoint = curvePoint;
		}

		public GroupConnection(TrafficLineGroup group, Direction direction, TransitionType transitionType, Vector3 curvePoint)
		{
			this.group = group;
			this.direction = direction;
			this.transitionType = transitionType;
			this.curvePoint = curvePoint;
		}
	}

	public class TrafficUtils
	{
		/// <summary>
		/// Shared by every DrawGL method and built on first use by CreateLineMaterial.
		/// </summary>
		private static Material _lineMaterial;

		/// <summary>
		/// Draws the shaft from pos to pos + direction, then two head strokes from the tip. Each
		/// stroke turns the forward axis 180° plus or minus arrowHeadAngle about up, so the strokes
		/// point back 20° either side by default.
		/// </summary>
		public static void ArrowGizmo(Vector3 pos, Vector3 direction, float arrowHeadLength = 0.25f, float arrowHeadAngle = 20f)
		{
			Gizmos.DrawRay(pos, direction);
			if (!(direction == Vector3.zero))
			{
				Vector3 right = Quaternion.LookRotation(direction) * Quaternion.Euler(0f, 180f + arrowHeadAngle, 0f) * new Vector3(0f, 0f, 1f);
				Vector3 left = Quaternion.LookRotation(direction) * Quaternion.Euler(0f, 180f - arrowHeadAngle, 0f) * new Vector3(0f, 0f, 1f);
				Gizmos.DrawRay(pos + direction, right * arrowHeadLength);
				Gizmos.DrawRay(pos + direction, left * arrowHeadLength);
			}
		}

		/// <summary>
		/// Built once and reused; HideAndDontSave keeps it out of the hierarchy and out of saved
		/// scenes.
		/// </summary>
		public static void CreateLineMaterial()
		{
			if (!_lineMaterial)
			{
				Shader shader = Shader.Find("Hidden/Internal-Colored");
				_lineMaterial = new Material(shader);
				_lineMaterial.hideFlags = HideFlags.HideAndDontSave;
				_lineMaterial.SetInt("_SrcBlend", 5);
				_lineMaterial.SetInt("_DstBlend", 10);
				_lineMaterial.SetInt("_Cull", 0);
				_lineMaterial.SetInt("_ZWrite", 0);
			}
		}

		/// <summary>
		/// Each head stroke runs from pos2 to pos2 - dir plus a unit vector turned 150° or 210°
		/// about up. Since the strokes are built from unit vectors, the head keeps one world size
		/// for any arrow length.
		/// </summary>
		public static void DrawGLArrow(Vector3 pos, Vector3 pos2, Color color)
		{
			CreateLineMaterial();
			Vector3 dir = (pos2 - pos).normalized;
			Vector3 right = Quaternion.LookRotation(dir) * Quaternion.Euler(0f, 150f, 0f) * new Vector3(0f, 0f, 1f);
			Vector3 left = Quaternion.LookRotation(dir) * Quaternion.Euler(0f, 210f, 0f) * new Vector3(0f, 0f, 1f);
			GL.Begin(GL.LINES);
			_lineMaterial.SetPass(0);
			GL.Color(color);
			GL.Vertex(pos);
			GL.Vertex(pos2);
			GL.Vertex(pos2 - dir + right);
			GL.Vertex(pos2 - dir + dir);
			GL.Vertex(pos2 - dir + left);
			GL.Vertex(pos2 - dir + dir);
			GL.End();
		}

		/// <summary>
		/// Fills an axis-aligned cube with edge size, centred at pos, as six quads in the order -z,
		/// +y, -y, +z, -x, +x.
		/// </summary>
		public static void DrawGLCube(Vector3 pos, float size, Color color)
		{
			CreateLineMaterial();
			GL.Begin(GL.QUADS);
			_lineMaterial.SetPass(0);
			GL.Color(color);
			GL.Vertex(new Vector3(pos.x - size / 2f, pos.y - size / 2f, pos.z - size / 2f));
			GL.Vertex(new Vector3(pos.x + size / 2f, pos.y - size / 2f, pos.z - size / 2f));
			GL.Vertex(new Vector3(pos.x + size / 2f, pos.y + size / 2f, pos.z - size / 2f));
			GL.Vertex(new Vector3(pos.x - size / 2f, pos.y + size / 2f, pos.z - size / 2f));
			GL.Vertex(new Vector3(pos.x - size / 2f, pos.y + size / 2f, pos.z - size / 2f));
			GL.Vertex(new Vector3(pos.x + size / 2f, pos.y + size / 2f, pos.z - size / 2f));
			GL.Vertex(new Vector3(pos.x + size / 2f, pos.y + size / 2f, pos.z + size / 2f));
			GL.Vertex(new Vector3(pos.x - size / 2f, pos.y + size / 2f, pos.z + size / 2f));
			GL.Vertex(new Vector3(pos.x - size / 2f, pos.y - size / 2f, pos.z - size / 2f));
			GL.Vertex(new Vector3(pos.x + size / 2f, pos.y - size / 2f, pos.z - size / 2f));
			GL.Vertex(new Vector3(pos.x + size / 2f, pos.y - size / 2f, pos.z + size / 2f));
			GL.Vertex(new Vector3(pos.x - size / 2f, pos.y - size / 2f, pos.z + size / 2f));
			GL.Vertex(new Vector3(pos.x - size / 2f, pos.y - size / 2f, pos.z + size / 2f));
			GL.Vertex(new Vector3(pos.x + size / 2f, pos.y - size / 2f, pos.z + size / 2f));
			GL.Vertex(new Vector3(pos.x + size / 2f, pos.y + size / 2f, pos.z + size / 2f));
			GL.Vertex(new Vector3(pos.x - size / 2f, pos.y + size / 2f, pos.z + size / 2f));
			GL.Vertex(new Vector3(pos.x - size / 2f, pos.y - size / 2f, pos.z - size / 2f));
			GL.Vertex(new Vector3(pos.x - size / 2f, pos.y - size / 2f, pos.z + size / 2f));
			GL.Vertex(new Vector3(pos.x - size / 2f, pos.y + size / 2f, pos.z + size / 2f));
			GL.Vertex(new Vector3(pos.x - size / 2f, pos.y + size / 2f, pos.z - size / 2f));
			GL.Vertex(new Vector3(pos.x + size / 2f, pos.y - size / 2f, pos.z - size / 2f));
			GL.Vertex(new Vector3(pos.x + size / 2f, pos.y - size / 2f, pos.z + size / 2f));
			GL.Vertex(new Vector3(pos.x + size / 2f, pos.y + size / 2f, pos.z + size / 2f));
			GL.Vertex(new Vector3(pos.x + size / 2f, pos.y + size / 2f, pos.z - size / 2f));
			GL.End();
		}

		/// <summary>
		/// Corners go out as pos1, pos3, pos4, pos2, so pos1–pos2 and pos3–pos4 are opposite sides.
		/// </summary>
		public static void DrawGLQuad(Vector3 pos1, Vector3 pos2, Vector3 pos3, Vector3 pos4, Color color)
		{
			CreateLineMaterial();
			GL.Begin(GL.QUADS);
			_lineMaterial.SetPass(0);
			GL.Color(color);
			GL.Vertex(pos1);
			GL.Vertex(pos3);
			GL.Vertex(pos4);
			GL.Vertex(pos2);
			GL.End();
		}

		public static void DrawGLLine(Vector3 pos, Vector3 pos2, Color color)
		{
			CreateLineMaterial();
			GL.Begin(GL.LINES);
			_lineMaterial.SetPass(0);
			GL.Color(color);
			GL.Vertex(pos);
			GL.Vertex(pos2);
			GL.End();
		}

		/// <summary>
		/// Draws the same head as ArrowGizmo at pos + direction, without the shaft.
		/// </summary>
		public static void ArrowOnlyGizmo(Vector3 pos, Vector3 direction, float arrowHeadLength = 0.25f, float arrowHeadAngle = 20f)
		{
			if (!(direction == Vector3.zero))
			{
				Vector3 right = Quaternion.LookRotation(direction) * Quaternion.Euler(0f, 180f + arrowHeadAngle, 0f) * new Vector3(0f, 0f, 1f);
				Vector3 left = Quaternion.LookRotation(direction) * Quaternion.Euler(0f, 180f - arrowHeadAngle, 0f) * new Vector3(0f, 0f, 1f);
				Gizmos.DrawRay(pos + direction, right * arrowHeadLength);
				Gizmos.DrawRay(pos + direction, left * arrowHeadLength);
			}
		}

		/// <summary>
		/// Clamps t to the base range, then maps it linearly onto the target range: with base 0..10
		/// and target 100..200, t = 5 gives 150 and t = 15 gives 200.
		/// </summary>
		public static float Range(float baseMin, float baseMax, float targetMin, float targetMax, float t)
		{
			// Equal bounds would divide by zero, so the top is widened by 0.001; t at or below
			// baseMin then yields targetMin.
			if (Mathf.Abs(baseMin - baseMax) <= float.Epsilon)
			{
				baseMax += 0.001f;
			}
			t = Mathf.Clamp(t, baseMin, baseMax);
			return Mathf.Lerp(targetMin, targetMax, (t - baseMin) / (baseMax - baseMin));
		}

		/// <summary>
		/// Unlike Vector3.Lerp, this does not clamp, so t outside 0..1 extrapolates.
		/// </summary>
		public static Vector3 Lerp(Vector3 x1, Vector3 x2, float t)
		{
			return new Vector3((1f - t) * x1.x + t * x2.x, (1f - t) * x1.y + t * x2.y, (1f - t) * x1.z + t * x2.z);
		}

		/// <summary>
		/// Quadratic Bezier: t = 0.5 gives 0.25 start + 0.5 control + 0.25 end.
		/// </summary>
		public static Vector2 Bezier2(Vector2 start, Vector2 end, Vector2 control, float time)
		{
			return (1f - time) * (1f - time) * start + 2f * time * (1f - time) * control + time * time * end;
		}

		public static Vector3 Bezier2(Vector3 start, Vector3 end, Vector3 control, float time)
		{
			return (1f - time) * (1f - time) * start + 2f * time * (1f - time) * control + time * time * end;
		}

		/// <summary>
		/// Cubic Bezier in nested form: control1 sits next to start, and t = 1 returns end.
		/// </summary>
		public static Vector3 Bezier3(Vector3 start, Vector3 end, Vector3 control1, Vector3 control2, float time)
		{
			return (((-start + 3f * (control1 - control2) + end) * time + (3f * (start + control2) - 6f * control1)) * time + 3f * (control1 - start)) * time + start;
		}

		/// <summary>
		/// Sums chords between samples step apart, 50 for the default 0.02. A last chord to t = 1
		/// covers float drift. step must be positive, or t never advances.
		/// </summary>
		public static float Bezier2Length(Vector3 start, Vector3 end, Vector3 control, float step = 0.02f)
		{
			float length = 0f;
			float t = 0f;
			for (; t <= 1f - step; t += step)
			{
				length += Vector3.Distance(Bezier2(start, end, control, t + step), Bezier2(start, end, control, t));
			}
			length += Vector3.Distance(Bezier2(start, end, control, 1f), Bezier2(start, end, control, t));
			return length;
		}

		/// <summary>
		/// Fisher–Yates shuffle in place that returns the same list. The int Random.Range excludes
		/// its maximum, so count + 1 lets an item keep its slot.
		/// </summary>
		public static List<T> ShuffleList<T>(List<T> list)
		{
			int count = list.Count;
			while (count > 1)
			{
				count--;
				int index = Random.Range(0, count + 1);
				T value = list[index];
				list[index] = list[count];
				list[count] = value;
			}
			return list;
		}

		/// <summary>
		/// Projects p3 onto the unbounded line through p1 and p2: p1 (0,0,0), p2 (10,0,0) and p3
		/// (3,5,0) give (3,0,0). If p1 equals p2, the result is p1.
		/// </summary>
		public static Vector3 ClosestPointOnLine(Vector3 p1, Vector3 p2, Vector3 p3)
		{
			Vector3 dir = (p2 - p1).normalized;
			Vector3 offset = p1 - p3;
			return p3 + (offset - Vector3.Dot(offset, dir) * dir);
		}

		/// <summary>
		/// One-way test: true only if toCheck is listed in neighbor.SideLines; a null on either
		/// side gives false.
		/// </summary>
		public static bool IsNeighbor(TrafficLineGroup toCheck, TrafficLineGroup neighbor)
		{
			if (neighbor != null && toCheck != null)
			{
				for (int i = 0; i < neighbor.SideLines.Count; i++)
				{
					if (neighbor.SideLines[i] == toCheck)
					{
						return true;
					}
				}
			}
			return false;
		}
	}
}
