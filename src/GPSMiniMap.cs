/*
 * Registers itself with TrafficGPS on Awake, then creates hidden GPSMarker icons parented under
 * itself that follow given traffic transforms, returning each icon's GameObject to the caller.
 */
using ParkingGame.Traffic_v2;
using UnityEngine;

public class GPSMiniMap : MonoBehaviour
{
    public GameObject trafficCarIconPrefab;
    private void Awake ()
    {
        TrafficGPS.Instance.Minimap = this;
    }
    
    public GameObject RegisterTrafficCar (Transform target)
    {
        var temp = Instantiate(trafficCarIconPrefab).GetComponent<GPSMarker>();
        temp.transform.parent = transform;
        temp.gameObject.SetActive(false);
        temp.SetTarget(target);
        return temp.gameObject;
    }
}
