/*
 * Serializable buffer of rigidbody frame records; the constructor fills every slot with a new
 * record, so none is null.
 */
using UnityEngine;

[System.Serializable]
public class RigidbodyState : IObjectState
{
    public RigidbodyStateRecord[] records;
    
    public RigidbodyState(int recordsBufferSize)
    {
        records = new RigidbodyStateRecord[recordsBufferSize];
        for(int index = 0; index < recordsBufferSize; index++)
        {
            records[index] = new RigidbodyStateRecord();
        }   
    }
}
