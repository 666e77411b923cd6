/*
 * Describes one point on a traffic path. Position, rotation and transitionLength are serialized.
 * Cached world transforms, curve control points, ids, group flags and the crossing exist only at
 * runtime. Each constructor chooses the transition type from how many curve control points it
 * receives: none leaves the default, one gives CurveBezier2, and two give CurveBezier3.
 */
using System;
using UnityEngine;

namespace ParkingGame.Traffic_v2
{
    [Serializable]
    public class TrafficPointData
    {
        public Vector3   position;
        public Vector3   rotation;
        /// <summary>
        /// NonSerialized fields are left at their defaults when the object is deserialized, so they
        /// hold values only after runtime code sets them.
        /// </summary>
        [NonSerialized]
        public Vector3   cachedGlobalPosition;
        [NonSerialized]
        public Vector3   cachedGlobalRotation;
        [NonSerialized]
        public TransitionType transitionType;
        [NonSerialized]
        public Vector3   curvePoint1;
        [NonSerialized]
        public Vector3   curvePoint2;
        [NonSerialized]
        public int       pointId;
        [NonSerialized]
        public int       groupId;
        [NonSerialized]
        public bool      newGroup;
        [NonSerialized]
        public TrafficCrossing crossing;
        public float transitionLength;

        public TrafficPointData()
        {
        }

        public TrafficPointData(Vector3 position, Vector3 rotation)
        {
            this.position = position;
            this.rotation = rotation;
        }

        public TrafficPointData(Vector3 position, Vector3 rotation, Vector3 curvePoint1)
        {
            this.position = position;
            this.rotation = rotation;
            this.curvePoint1 = curvePoint1;
            
            this.transitionType = TransitionType.CurveBezier2;
        }

        public TrafficPointData(Vector3 position, Vector3 rotation, Vector3 curvePoint1, Vector3 curvePoint2)
        {
            this.position = position;
            this.rotation = rotation;
            this.curvePoint1 = curvePoint1;
            this.curvePoint2 = curvePoint2;
            
            this.transitionType = TransitionType.CurveBezier3;
        }

        public TrafficPointData Copy()
        {
            // The copy is built with the two-argument constructor, so its transitionType stays at
            // the default even when the source is a curve. newGroup and crossing are not carried
            // over either.
            return new TrafficPointData(position, rotation)
            {
                cachedGlobalPosition = cachedGlobalPosition,
                cachedGlobalRotation = cachedGlobalRotation,
                transitionLength = transitionLength,
                pointId = pointId,
                groupId = groupId,
                curvePoint1 = curvePoint1,
                curvePoint2 = curvePoint2
            };
        }
    }
}
