/*
 * Each OpenMap call swaps between the full map and the minimap, hiding the minimap and
 * TrafficGPS's minimap camera while the map is open.
 */
using UnityEngine;

namespace ParkingGame.Traffic_v2
{
    public class GPSMapUITmp : MonoBehaviour
    {
        public GameObject minimap;
        public GameObject map;

        bool _isMapOpen;

        public void OpenMap()
        {
            _isMapOpen = !_isMapOpen;
            map.SetActive(_isMapOpen);
            minimap.SetActive(!_isMapOpen);
            TrafficGPS.Instance.minimapCamera.gameObject.SetActive(!_isMapOpen);
        }
    }
}
