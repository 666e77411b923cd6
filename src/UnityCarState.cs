/*
 * Serializable rewind state for a car: trackers for gear changes plus a record buffer. Every
 * record is created up front and sized for the vehicle's wheel count.
 */
using System;
using UnityEngine;

[Serializable]
public class UnityCarState : IObjectState
{
    public ValueChangeTracker<int> gearChanges;
    public ValueChangeTracker<int> targetControllerGearChanges;
    public ValueChangeTracker<bool> targetGearAutomaticChanges;
    public UnityCarStateRecord[] records;
    
    public UnityCarState(int recordsBufferSize, int vehicleWheelsCount)
    {
        records = new UnityCarStateRecord[recordsBufferSize];
        for (int i = 0; i < recordsBufferSize; i++)
        {
            records[i] = new UnityCarStateRecord(vehicleWheelsCount);
        }
    }
}
