/*
 * Level element that saves and restores the sibling TrafficRouteContainer's routes and disabled
 * group GUIDs through element parameters under the keys route and disabled. Loading replaces the
 * container's lists with the stored objects. It then applies the disabled list to every
 * TrafficLineGroup found in the scene.
 */
using System.Collections.Generic;
using System.Linq;
using ParkingGame.Levels;
using ParkingGame.TrafficCommon;
using UnityEngine;

namespace ParkingGame.Traffic_v2
{
    [RequireComponent(typeof(TrafficRouteContainer))]
    public class TrafficRouteSerializer : LevelElement
    {
        private TrafficRouteContainer routeContainer;

        public TrafficRouteContainer RouteContainer
        {
            // While the field is unset, each read calls GetComponent again; the result is not
            // stored.
            get => routeContainer == null ? GetComponent<TrafficRouteContainer>() : routeContainer;
            set => routeContainer = value;
        }

        protected override void ElementParametersSaving()
        {
            if (RouteContainer == null)
            {
                return;
            }

            // The container's list objects are stored by reference, so later changes to those
            // lists show up in the parameters.
            if (!elementParameters.ContainsKey("route"))
            {
                elementParameters.Add("route", RouteContainer.routes);
            }
            else
            {
                elementParameters["route"] = RouteContainer.routes;
            }

            if (!elementParameters.ContainsKey("disabled"))
            {
                elementParameters.Add("disabled", RouteContainer.disabledGroups);
            }
            else
            {
                elementParameters["disabled"] = RouteContainer.disabledGroups;
            }
        }
        
        protected override void ElementParametersLoaded()
        {
            if (RouteContainer == null)
            {
                return;
            }
            
            if (elementParameters.ContainsKey("route"))
            {
                // These direct casts throw if the stored values are not of these list types.
                RouteContainer.routes = (List<TrafficRoute>) elementParameters["route"];
            }
            
            if (elementParameters.ContainsKey("disabled"))
            {
                RouteContainer.disabledGroups = (List<string>) elementParameters["disabled"];
            }

            // With no disabled list, the scene's groups keep their current Disabled flags.
            if (RouteContainer.disabledGroups == null)
            {
                return;
            }

            var allGroups = FindObjectsOfType<TrafficLineGroup>();
            foreach (var trafficLineGroup in allGroups)
            {
                trafficLineGroup.Disabled = RouteContainer.disabledGroups.Contains(trafficLineGroup.GUID);
            }
        }
    }
}
