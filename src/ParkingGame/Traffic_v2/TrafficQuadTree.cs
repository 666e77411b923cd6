/*
 * Spatial index of TrafficPointData by cachedGlobalPosition, built as an eight-way tree over cubic
 * bounds. A leaf keeps up to eight points in _points. The next insert splits the leaf into eight
 * half-size children and hands its points down, unless every stored point shares the new point's
 * position. After a split, _points is null, which marks the node as internal. Queries descend only
 * into nodes whose bounds contain the position or touch the range.
 */
using System.Collections.Generic;
using UnityEngine;

namespace ParkingGame.Traffic_v2
{
	public class TrafficQuadTree
	{
		private const int QT_NODE_CAPACITY = 8;

		private Bounds _bounds;

		private List<TrafficPointData> _points = new List<TrafficPointData>();

		private List<TrafficQuadTree> _children;

		public TrafficQuadTree(Bounds bounds)
		{
			_bounds = bounds;
			// Stretches the bounds into a cube with the largest side, so every split yields cubic
			// children.
			float maxSize = Mathf.Max(bounds.size.x, bounds.size.y, bounds.size.z);
			_bounds.size = new Vector3(maxSize, maxSize, maxSize);
		}

		public bool Insert(TrafficPointData point)
		{
			if (!_bounds.Contains(point.cachedGlobalPosition))
			{
				return false;
			}
			// Points at one identical position stay together past capacity, because splitting
			// could never separate them.
			if (_points != null && (_points.Count < QT_NODE_CAPACITY || AllPointsAt(point.cachedGlobalPosition)))
			{
				if (!_points.Contains(point))
				{
					_points.Add(point);
				}
				return true;
			}
			if (_children == null)
			{
				SubDivide();
			}
			for (int i = 0; i < _children.Count; i++)
			{
				if (_children[i].Insert(point))
				{
					return true;
				}
			}
			Debug.LogError("TrafficQuadTree: Point not inserted!!!");
			return false;
		}

		private bool AllPointsAt(Vector3 pos)
		{
			for (int i = 0; i < _points.Count; i++)
			{
				if (_points[i].cachedGlobalPosition != pos)
				{
					return false;
				}
			}
			return true;
		}

		private void SubDivide()
		{
			_children = new List<TrafficQuadTree>();
			// For a node of side 16 centred at the origin, extent is 8: the first child is centred
			// at (-4,-4,-4) with side 8, and the others step by 8 along each axis.
			float extent = _bounds.extents.x;
			Vector3 center = _bounds.center - new Vector3(extent / 2f, extent / 2f, extent / 2f);
			for (int i = 0; i < 2; i++)
			{
				for (int j = 0; j < 2; j++)
				{
					for (int k = 0; k < 2; k++)
					{
						Bounds childBounds = new Bounds(center + new Vector3(i * extent, k * extent, j * extent), new Vector3(extent, extent, extent));
						_children.Add(new TrafficQuadTree(childBounds));
					}
				}
			}
			for (int l = 0; l < _points.Count; l++)
			{
				bool assigned = false;
				for (int m = 0; m < _children.Count; m++)
				{
					if (_children[m].Insert(_points[l]))
					{
						assigned = true;
						break;
					}
				}
				if (!assigned)
				{
					Debug.LogError("TrafficQuadTree: AfterSubdivide point not assigned to child!!!");
				}
			}
			// From here on, Insert and every query treat this node as internal.
			_points = null;
		}

		/// <summary>
		/// Appends the points of the leaf holding pos. If nothing was found, the deepest internal
		/// node adds every point under its children, and each ancestor repeats this while the list
		/// stays empty. A non-empty list on entry skips that widening. Returns false only when pos
		/// lies outside this node.
		/// </summary>
		public bool QueryForNearestPoints(Vector3 pos, ref List<TrafficPointData> result)
		{
			if (!_bounds.Contains(pos))
			{
				return false;
			}
			if (_points != null)
			{
				result.AddRange(_points);
				return true;
			}
			for (int i = 0; i < _children.Count; i++)
			{
				if (_children[i].QueryForNearestPoints(pos, ref result))
				{
					break;
				}
			}
			if (result.Count == 0)
			{
				for (int j = 0; j < _children.Count; j++)
				{
					result.AddRange(_children[j].GetAllPoints());
				}
			}
			return true;
		}

		public List<TrafficPointData> GetAllPoints()
		{
			List<TrafficPointData> list = new List<TrafficPointData>();
			if (_points != null)
			{
				list.AddRange(_points);
			}
			else
			{
				for (int i = 0; i < _children.Count; i++)
				{
					list.AddRange(_children[i].GetAllPoints());
				}
			}
			return list;
		}

		/// <summary>
		/// Skips subtrees whose bounds miss the range, then tests each leaf point against the range
		/// itself.
		/// </summary>
		public void QueryRange(Bounds range, ref List<TrafficPointData> result)
		{
			if (!_bounds.Intersects(range))
			{
				return;
			}
			if (_points != null)
			{
				for (int i = 0; i < _points.Count; i++)
				{
					if (range.Contains(_points[i].cachedGlobalPosition))
					{
						result.Add(_points[i]);
					}
				}
			}
			else
			{
				for (int j = 0; j < _children.Count; j++)
				{
					_children[j].QueryRange(range, ref result);
				}
			}
		}
	}
}
