/*
 * Draws the GPS route as a ribbon mesh: a 3D mesh in a MeshFilter, or, when isMap is set, a flat
 * UI mesh sent to a CanvasRenderer. Awake sizes a fixed buffer of two vertices per chunk, builds
 * the triangles once, and subscribes UpdatePath to TrafficGPS.onPatchChanged. UpdatePath offsets
 * each route point to both sides and stacks the unused vertices on the last pair, so the leftover
 * quads have no area. Enabling a map path redraws it, and disabling it clears the canvas.
 */
using System.Linq;
using ParkingGame.Gameplay;
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

namespace ParkingGame.Traffic_v2
{
    public class GPSPath : MonoBehaviour
    {
        MeshFilter _meshFilter;
        CanvasRenderer _canvasRenderer;
        Mesh _mesh;

        // you need to adjust chunkCount to the size of your roads
        public int chunkCount = 100; // length of path - zoomin map to see the same length
        /// <summary>
        /// Pair k holds the two edge vertices of route point k, at index 2k on the minus-side and
        /// 2k+1 on the plus-side.
        /// </summary>
        public Vector3[] _vericles;
        
        List<UIVertex> _listVerticles;
        public Material pathMaterial;
        public bool isMap;
        public float modifier = 0.5f;


        private void Awake()
        {
            // The buffer must be sized before CreateMesh, which reads its length for the mesh and
            // UVs.
            _vericles = new Vector3[chunkCount * 2];
            
            CreateMesh();
            if (isMap)
            {
                _canvasRenderer = GetComponent<CanvasRenderer>();
            }
            else
            {
                _meshFilter = GetComponent<MeshFilter>();
                _meshFilter.mesh = _mesh;
            }
            // The subscription comes after the mesh exists, because UpdatePath writes into _mesh.
            TrafficGPS.Instance.onPatchChanged += UpdatePath;
        }

        private void CreateMesh()
        {
            _mesh = new Mesh();
            _mesh.name = "GPS path";
            
            _mesh.vertices = _vericles;

            var index = 0;
            var ending = 0;

            // Each of the chunkCount - 1 quads between consecutive vertex pairs needs six indices.
            // For base e these form the triangles (e, e+2, e+1) and (e+1, e+2, e+3).
            var triangles = new int[(chunkCount - 1) * 6];
            for (var i = 0; i < chunkCount - 1; i++)
            {
                // This inner loop runs once. Together with the increment below, ending advances by
                // two per quad, so quad i uses vertices 2i to 2i+3.
                for (var j = 0; j < 1; j++)
                {
                    triangles[index + 0] = ending + 0;
                    triangles[index + 3] = triangles[index + 2] = ending + 1;
                    triangles[index + 4] = triangles[index + 1] = ending + 2;
                    triangles[index + 5] = ending + 2 + 1;
                    index += 6;
                    ending++;
                }

                ending++;
            }

            var uv = new Vector2[_vericles.Length];

            // UVs are set in blocks of four vertices, so v runs from 0 to 1 over one quad and back
            // over the next. If fewer than four vertices remain at the end, they keep (0,0).
            for (var i = 0; i < uv.Length && i + 3 < uv.Length; i += 4)
            {
                uv[i] = new Vector2(0f, 0f);
                uv[i + 1] = new Vector2(1f, 0f);
                uv[i + 2] = new Vector2(0f, 1f);
                uv[i + 3] = new Vector2(1f, 1f);
            }

            _mesh.uv = uv;
            _mesh.triangles = triangles;
            _mesh.RecalculateNormals();
        }

        private void UpdatePath()
        {
            // With fewer than two route points, every vertex collapses to the origin and the
            // ribbon has no area.
            if (TrafficGPS.Instance.pathPointsPositions == null ||
                TrafficGPS.Instance.pathPointsPositions.Count < 2)
            {
                for (var i = 0; i < _vericles.Length; i++)
                {
                    _vericles[i].x = 0;
                    _vericles[i].y = 0;
                    _vericles[i].z = 0;
                }
            }
            else
            {
                Vector3 bis;
                var mid = Vector3.zero;
                var dis = 0f;
                var idx = 0;

                // Half-width of the ribbon in world units, applied before any map scaling.
                var distNew = 3f;

                // The first pair sits at point 0, offset along the perpendicular of the first
                // segment.
                var forward = (TrafficGPS.Instance.pathPointsPositions[0] -
                               TrafficGPS.Instance.pathPointsPositions[1]).normalized;
                var outVector = Vector3.Cross(forward, Vector3.up);
                _vericles[idx] =
                    isMap
                        ? TransformPosition(TrafficGPS.Instance.pathPointsPositions[0] -
                                            outVector * distNew)
                        : TrafficGPS.Instance.pathPointsPositions[0] - outVector * distNew;

                _vericles[idx + 1] = isMap
                    ? TransformPosition(TrafficGPS.Instance.pathPointsPositions[0] + outVector * distNew)
                    : TrafficGPS.Instance.pathPointsPositions[0] + outVector * distNew;

                // Each pass places the pair for point i+1. The idx bound drops route points beyond
                // chunkCount.
                for (var i = 0; i < TrafficGPS.Instance.pathPointsPositions.Count - 1 && idx < 2 * chunkCount - 1;
                    i++)
                {
                    forward = (TrafficGPS.Instance.pathPointsPositions[i] -
                               TrafficGPS.Instance.pathPointsPositions[i + 1]).normalized;
                    // On the last segment, bis is the reverse of forward, so mid equals forward.
                    // The angle is 180 degrees and dis stays at distNew.
                    if (i >= TrafficGPS.Instance.pathPointsPositions.Count - 2)
                    {
                        bis = (TrafficGPS.Instance.pathPointsPositions[i + 1] -
                               TrafficGPS.Instance.pathPointsPositions[i])
                            .normalized;
                        mid = bis * -1.0f;
                    }
                    else
                    {
                        // Inner points are offset along the bisector of the incoming and outgoing
                        // directions, scaled by 1/sin of half their angle to keep the width
                        // through turns. A straight run gives 180 degrees and dis 3, while a
                        // right-angle turn gives 90 degrees and dis 3/sin 45° ≈ 4.24.
                        bis = (TrafficGPS.Instance.pathPointsPositions[i + 2] -
                               TrafficGPS.Instance.pathPointsPositions[i + 1])
                            .normalized;
                        mid = forward + bis * -1.0f;
                        mid.Normalize();
                    }

                    var outVector2 = Vector3.Cross(mid, Vector3.up);
                    dis = distNew / Mathf.Sin(Vector3.Angle(forward, bis) / 2 * Mathf.Deg2Rad);

                    idx += 2;
                    if (idx + 1 < _vericles.Length)
                    {
                        _vericles[idx] =
                            isMap
                                ? TransformPosition(TrafficGPS.Instance.pathPointsPositions[i + 1] -
                                                    outVector2 * dis)
                                : TrafficGPS.Instance.pathPointsPositions[i + 1] - outVector2 * dis;
                        _vericles[idx + 1] = isMap
                            ? TransformPosition(TrafficGPS.Instance.pathPointsPositions[i + 1] +
                                                outVector2 * dis)
                            : TrafficGPS.Instance.pathPointsPositions[i + 1] + outVector2 * dis;
                    }
                }

                // copy last position to dont see the end of the path
                for (var i = idx + 2; i < 2 * chunkCount; i += 2)
                {
                    // Stacking the unused pairs on the last one keeps the fixed triangle list
                    // valid while hiding the quads that have no route.
                    _vericles[i] = _vericles[idx];
                    _vericles[i + 1] = _vericles[idx + 1];
                }
            }

            // Only positions change, so the triangles and UVs from CreateMesh stay valid. Bounds
            // are recalculated so that culling uses the new extent.
            _mesh.vertices = _vericles;
            _mesh.RecalculateBounds();

            // The vertices keep updating while the object is inactive, but they are sent to the
            // canvas only when it is active. OnEnable sends them later.
            if (isMap && gameObject.activeInHierarchy)
            {
                _canvasRenderer.Clear();

                _canvasRenderer.SetMaterial(pathMaterial, null);
                _canvasRenderer.SetMesh(_mesh);
            }
        }
        
        private void OnDisable () 
        {
            if (isMap)
            {
                _canvasRenderer.Clear();
            }
        }
        
        private void OnEnable () 
        {
            // Route changes made while this was disabled updated the vertices but never reached
            // the canvas, so they are pushed here.
            if (isMap && _vericles != null)
                UpdatePath();
        }

        /// <summary>
        /// Uses the same mapping as the full-map branch of GPSMarker: with modifier 0.5, world
        /// (100, 5, 40) becomes (50, 20, 0).
        /// </summary>
        Vector3 TransformPosition(Vector3 pos)
        {
            var temp = pos * modifier;
            temp.y = temp.z;
            temp.z = 0f;
            return temp;
        }
    }
}
