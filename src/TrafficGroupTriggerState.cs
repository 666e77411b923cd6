/*
 * Serializable rewind state that holds one change time for a traffic group trigger.
 */
using System;
using UnityEngine;

[Serializable]
public class TrafficGroupTriggerState : IObjectState
{
    public float wasVisitedChangeTime;
}
