/*
 * Serializable route data. A route refers to traffic line groups by GUID string and lists spawn
 * points, each with a point index, spawn type, vehicle types and route index. Only the GUIDs and
 * spawn settings are serialized. The groups list and each spawn point's data are runtime links
 * that TrafficRouteContainer.CacheRoutes fills in from the GUIDs and point indices.
 */
using System;
using System.Collections.Generic;
using ParkingGame.Levels;
using ParkingGame.TrafficCommon;
using UnityEngine;

namespace ParkingGame.Traffic_v2
{
    [Serializable]
    public class SpawnPoint
    {
        [SerializeField]
        private int pointId;
        [SerializeField]
        private SpawnType spawnType;
        [SerializeField]
        private TrafficVehicleType vehicleType;
        [SerializeField]
        private PreferedVehicle preferedVehicle;

        /// <summary>
        /// The resolved point for this spawn. It is null after deserialization until it is looked
        /// up in the route's first group by PointId.
        /// </summary>
        [NonSerialized]
        public TrafficPointData data;
        [SerializeField]
        private int routeId;

        public int PointId
        {
            get => pointId;
            set => pointId = value;
        }

        public SpawnType SpawnType
        {
            get => spawnType;
            set => spawnType = value;
        }

        public TrafficVehicleType VehicleType
        {
            get => vehicleType;
            set => vehicleType = value;
        }

        public PreferedVehicle PreferedVehicle
        {
            get => preferedVehicle;
            set => preferedVehicle = value;
        }

        public int RouteId
        {
            get => routeId;
            set => routeId = value;
        }
    }

    [Serializable]
    public class TrafficRoute
    {
        /// <summary>
        /// Filled from groupsGUIDS in the same order, skipping GUIDs with no matching group, so
        /// indices here may not line up with groupsGUIDS.
        /// </summary>
        [NonSerialized]
        public List<TrafficLineGroup> groups = new List<TrafficLineGroup>();

        [SerializeField]
        private bool triggered;

        [SerializeField]
        private RouteType routeType;

        [SerializeField]
        private List<string> groupsGUIDS = new List<string>();
        [SerializeField]
        private List<SpawnPoint> spawnPoints = new List<SpawnPoint>();

        [SerializeField]
        private RoadEndAction roadEndAction;

        public bool Triggered
        {
            get => triggered;
            set => triggered = value;
        }

        public List<string> GroupsGUIDS
        {
            // A null backing list returns a new empty list that is not stored, so anything added
            // through this getter is lost while the field is null.
            get => groupsGUIDS == null ? new List<string>() : groupsGUIDS;
            set => groupsGUIDS = value;
        }

        public List<SpawnPoint> SpawnPoints
        {
            get => spawnPoints == null ? new List<SpawnPoint>() : spawnPoints;
            set => spawnPoints = value;
        }

        public RouteType RouteType
        {
            get => routeType;
            set => routeType = value;
        }

        public RoadEndAction RoadEndAction
        {
            get => roadEndAction;
            set => roadEndAction = value;
        }
    }
}
