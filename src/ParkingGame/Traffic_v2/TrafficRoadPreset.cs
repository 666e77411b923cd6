/*
 * Asset holding road layout settings: spacing between directions and between lines, lane counts
 * per direction, lane width and point spacing.
 */
using UnityEngine;

namespace ParkingGame.Traffic_v2
{
    public class TrafficRoadPreset : ScriptableObject
    {
        public float distanceBetweenDirections;
        public float distanceBetweenLines;
        public int forwardLinesCount = 1;
        public int backwardLinesCount = 1;
        public float lineWidth = 4f;
        public float pointsDistance = 20f;
    }
}
