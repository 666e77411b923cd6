/*
 * Level element that sends its traffic group ID to the traffic manager the first time a collider
 * on the Vehicle layer enters it. It saves and loads that ID through element parameters under
 * trafficGroupId. wasVisited keeps later entries silent until ResetObjectState clears it.
 */
using ParkingGame.Gameplay;
using ParkingGame.Levels;
using UnityEngine;

namespace ParkingGame.Traffic_v2
{
    public class TrafficGroupTrigger : LevelElement
    {
        /// <summary>
        /// Keeps -777 when the loaded parameters have no trafficGroupId.
        /// </summary>
        public int trafficGroupID = -777;
        public bool wasVisited;
        private int vehicleLayer;


        private void Start()
        {
            vehicleLayer = LayerMask.NameToLayer("Vehicle");
        }

        protected override void ElementParametersLoaded()
        {
            if (elementParameters.TryGetValue("trafficGroupId", out var trafficGroupTN))
            {
                // This is an unboxing cast, so it throws if the stored value is not a boxed int.
                trafficGroupID = (int)trafficGroupTN;
            }
        }

        protected override void ElementParametersSaving()
        {
            if (elementParameters == null)
            {
                elementParameters = new System.Collections.Generic.Dictionary<object, object>();
            }
            elementParameters["trafficGroupId"] = trafficGroupID;
        }

        public override void ResetObjectState()
        {
            wasVisited = false;
        }

        private void OnTriggerEnter(Collider collider)
        {
            if (collider.gameObject.layer == vehicleLayer)
            {
                if (!wasVisited)
                {
                    // The callback is optional: with no manager or no subscriber, the trigger
                    // still marks itself visited.
                    if (TrafficManager.Instance != null && TrafficManager.Instance.GroupTriggered != null)
                    {
                        TrafficManager.Instance.GroupTriggered(trafficGroupID);
                    }

                    wasVisited = true;
                }
            }
        }
    }
}
