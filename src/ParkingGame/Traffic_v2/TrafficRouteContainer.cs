/*
 * Holds a level's traffic routes and the GUIDs of disabled line groups. CacheRoutes turns the
 * serialized GUIDs into live links. It rebuilds each route's groups, gives each spawn point its
 * route index and, when the index is in range, its point data from the first group. It then sets
 * every group's Disabled flag from disabledGroups. In edit mode, gizmos mark the spawn points of
 * each route's first group: solid red spheres for Begin spawns, wire spheres for the rest.
 */
using System.Collections.Generic;
using System.Linq;
using ParkingGame.Levels;
using UnityEngine;

namespace ParkingGame.Traffic_v2
{
    public class TrafficRouteContainer : MonoBehaviour
    {
        [HideInInspector]
        public List<TrafficRoute> routes = new List<TrafficRoute>();
        
        [HideInInspector]
        public List<string> disabledGroups = new List<string>();
        
        public void CacheRoutes(List<TrafficLineGroup> tafficLineGroups)
        {
            for (int i = 0; i < routes.Count; i++)
            {
                // Clearing first means a repeated CacheRoutes call does not add duplicate links.
                routes[i].groups.Clear();

                for (int j = 0; j < routes[i].GroupsGUIDS.Count; j++)
                {
                    // If several groups share a GUID, only the first match is used; a GUID with no
                    // match is logged and skipped.
                    List<TrafficLineGroup> group = tafficLineGroups.Where(g => g.GUID.Equals(routes[i].GroupsGUIDS[j])).ToList();
                    if(group.Count == 0)
                    {
                        Debug.LogWarning("Traffic group with GUID: " + routes[i].GroupsGUIDS[j] + " not found!");
                        continue;
                    }
                    routes[i].groups.Add(group[0]);
                }

                for (int j = 0; j < routes[i].SpawnPoints.Count; j++)
                {
                    // RouteId becomes the route's index in routes; for example, spawn points of
                    // routes[2] get RouteId 2.
                    routes[i].SpawnPoints[j].RouteId = i;
                    // A PointId at or past the first group's point count leaves data unchanged;
                    // for example, PointId 5 with 5 points.
                    if (routes[i].groups.Count > 0 && routes[i].groups[0].points.Count > routes[i].SpawnPoints[j].PointId)
                    {
                        routes[i].SpawnPoints[j].data = routes[i].groups[0].points[routes[i].SpawnPoints[j].PointId];
                    }
                }
            }

            foreach (var trafficLineGroup in tafficLineGroups)
            {
                trafficLineGroup.Disabled = disabledGroups.Contains(trafficLineGroup.GUID);
            }
        }
        
        private void OnDrawGizmos()
        {
            if(routes.Count == 0 || Application.isPlaying)
            {
                return;
            }
            
            Gizmos.color = Color.red;


            var trafficGroups = FindObjectsOfType<TrafficLineGroup>().ToList();

            for (int i = 0; i < routes.Count; i++)
            {
                if(routes[i].GroupsGUIDS.Count == 0)
                {
                    continue;
                }

                var group = trafficGroups.Where(g => g.GUID.Equals(routes[i].GroupsGUIDS[0])).ToList();
                if(group.Count == 0)
                {
                    continue;
                }

                for (int j = 0; j < routes[i].SpawnPoints.Count; j++)
                {
                    if (group[0].points.Count > routes[i].SpawnPoints[j].PointId)
                    {
                        if (routes[i].SpawnPoints[j].SpawnType == SpawnType.Begin)
                        {
                            // Point positions are added to the group's world position, so they are
                            // treated as offsets with no rotation or scale.
                            Gizmos.DrawSphere(
                                group[0].points[routes[i].SpawnPoints[j].PointId].position +
                                group[0].transform.position, 1.5f);
                        }
                        else
                        {
                            Gizmos.DrawWireSphere(
                                group[0].points[routes[i].SpawnPoints[j].PointId].position +
                                group[0].transform.position, 1.5f);
                        }
                    }
                }
            }
        }
    }
}
