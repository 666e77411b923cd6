using System;
using ParkingGame.Levels;
using UnityEngine;
using Random = UnityEngine.Random;
#if UNITY_EDITOR
using UnityEditor;
#endif

namespace ParkingGame.Traffic_v2
{
    public class TrafficPoint : MonoBehaviour
    {
        public Connection nextConnection;
        public Connection prevConnection;
        public TrafficLineGroup group;
        [Range(0, 10)]
        public int groupType;
        public float lineDistance;
        public TrafficLine line = TrafficLine.Right;
        public float lineWidth = 4f;
        public PointType pointType = PointType.Traffic;
    }
}
