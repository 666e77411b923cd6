/*
 * Marks an object for display on the radar and map. Start registers it with whichever of MRRadar
 * and MRMap exist, and OnDestroy unregisters it. MRRadarPointer copies updateRadarPosition when
 * this object is assigned to it.
 */
using UnityEngine;
using System;

//Register objects on radar and send to them a signal when they are detected.
[Serializable]
public class MRObjectDetectedOnRadar : MonoBehaviour {


	public Radar3DObjectType objectType;

    public bool alwaysShowOnRadar;
    public bool updateRadarPosition;

	void Start () 
    {
        if (MRRadar.Instance != null)
        {
            MRRadar.Instance.RegisterObject(this);
        }
        if (MRMap.Instance != null)
        {
            MRMap.Instance.RegisterObject(this);
        }

	}

    private void OnDestroy()
    {
        if (MRRadar.Instance != null)
        {
            MRRadar.Instance.UnregisterObject(this);
        }

        if (MRMap.Instance != null)
        {
            MRMap.Instance.UnregisterObject(this);
        }
    }
}
