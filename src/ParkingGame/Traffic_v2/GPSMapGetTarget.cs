/*
 * Turns a click on the full map into a GPS destination. The click becomes a local point in this
 * RectTransform, is scaled back to world XZ, is snapped by TrafficGPS to the nearest traffic
 * point, and both points go to SetTargetPoint.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace ParkingGame.Traffic_v2
{
    public class GPSMapGetTarget : MonoBehaviour, IPointerClickHandler
    {
        public float multipler = 0.5f;
        RectTransform _rectTransform ;

        private void Awake ()
        {
            _rectTransform = GetComponent<RectTransform>();
        }
        
        public void OnPointerClick(PointerEventData eventData)
        {
            if (TrafficGPS.Instance == null)
            {
                return;
            }
 
            Vector2 localCursor;
            if (!RectTransformUtility.ScreenPointToLocalPointInRectangle(_rectTransform, eventData.position,
                eventData.pressEventCamera, out localCursor))
            {
                return;
            }

            // Undoes the map scale, with local y mapping to world z: with multipler 0.5, local
            // (100, 40) becomes world (200, 0, 80).
            var target = new Vector3(localCursor.x / multipler, 0f, localCursor.y / multipler);
            
            var point = TrafficGPS.Instance.FindClosestTrafficPoints(target, false);
            
            TrafficGPS.Instance.SetTargetPoint(point, target);
        }
    }
}
