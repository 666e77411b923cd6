using System.Collections.Generic;
using UnityEngine;
using ParkingGame.Levels;


namespace ParkingGame.Waypoints
{
    /// <summary>
    /// Contains the sequence of waypoints used to move a spline or animation. This component also facilitates
    /// loading and saving itself from the level element parameters.
    /// </summary>
    public class WaypointGroup : LevelElement
    {
        /// <summary>
        /// Determines how the group should be visited.
        /// 'OrderedRequireAll'   = Each waypoint is visited in order.
        /// 'OrderedAllowSkipping' = Can visit any waypoint, but only the next valid waypoint will count as visited.
        /// </summary>
        public VisitMode visitMode = VisitMode.OrderedRequireAll;

        /// <summary>
        /// The id of the group.
        /// </summary>
        [SerializeField]
        private int id = -1;
        /// <summary>
        /// The collection of waypoints.
        /// </summary>
        [HideInInspector][SerializeField]
        private List<Waypoint> points;
        /// <summary>
        /// If true, the path is extended from the last waypoint to the first.
        /// </summary>
        [HideInInspector]
        public bool isClosed;
        /// <summary>
        /// The number of waypoints to show at a time for using player prompts. This is relative to the current waypoint.
        /// </summary>
        public int showWaypointsAhead = 2;

        /// <summary>
        /// The id of the group.
        /// </summary>
        public int ID
        {
            get { return id; }
            set { id = value; }
        }
        /// <summary>
        /// The collection of waypoints.
        /// </summary>
        public List<Waypoint> Points
        {
            get { return points; }
            set { points = value; }
        }
        /// <summary>
        /// If true, the path is extended from the last waypoint to the first.
        /// </summary>
        public bool IsClosed
        {
            get { return isClosed; }
            set { isClosed = value; }
        }
        /// <summary>
        /// The center of the group.
        /// </summary>
        public Vector3 Center
        {
            get { return transform.position; }
        }


        // Use this for initialization
        void Start()
        {
            // Registration waits for Start so the manager instance exists before the group adds
            // itself.
            WaypointManager.Instance.RegisterGroup(this);
        }
        /// <summary>
        /// Removes this group from the manager; the null check keeps teardown working when the
        /// manager is already gone, such as on scene unload.
        /// </summary>
        protected override void OnDestroy()
        {
            base.OnDestroy();
            if (WaypointManager.Instance != null)
            {
                WaypointManager.Instance.RemoveGroup(this);
            }
        }
        /// <summary>
        /// Only keys present in the saved parameters overwrite fields; missing keys keep the
        /// inspector values.
        /// </summary>
        protected override void ElementParametersLoaded()
        {
            base.ElementParametersLoaded();
            if (elementParameters != null)
            {
                object temp;
                if (elementParameters.TryGetValue("groupID", out temp))
                {
                    // Direct casts assume the stored types match what saving wrote; a boxed value
                    // of another type throws an InvalidCastException.
                    ID = (int)temp;
                }
                if (elementParameters.TryGetValue("isClosed", out temp))
                {
                    isClosed = (bool)temp;
                }
                if (elementParameters.TryGetValue("showWaypointsAhead", out temp))
                {
                    showWaypointsAhead = (int)temp;
                }
                if (elementParameters.TryGetValue("visitMode", out temp))
                {
                    // Stored as the enum, so casting back works only while the numeric values
                    // below stay fixed.
                    visitMode = (VisitMode)temp;
                }
            }
        }
        /// <summary>
        /// Writes the same four keys that loading reads, so both key sets must be changed together.
        /// </summary>
        protected override void ElementParametersSaving()
        {
            base.ElementParametersSaving();
            if (elementParameters == null)
            {
                // Created on demand so a group that never loaded parameters can still save.
                elementParameters = new Dictionary<object, object>();
            }
            elementParameters["groupID"] = ID;
            elementParameters["isClosed"] = isClosed;
            elementParameters["showWaypointsAhead"] = showWaypointsAhead;
            elementParameters["visitMode"] = visitMode;
        }


        /// <summary>
        /// Values are explicit because saved parameters depend on them; renumbering changes how old
        /// levels load.
        /// </summary>
        public enum VisitMode
        {
            OrderedRequireAll = 0,
            OrderedAllowSkipping = 1,
        }
    }
}
