/*
 * Adds anti-roll bar forces to the car's rigidbody on every physics step, for the front axle and
 * then the rear axle. For each axle it measures how far each wheel's suspension is extended, as a
 * fraction, and pushes the two wheels in opposite directions in proportion to the difference,
 * which reduces body lean in turns.
 */
using UnityEngine;

namespace ParkingGame.Traffic_v2
{
    [RequireComponent(typeof(Rigidbody))]
    public class TrafficCarAntiRollBar : MonoBehaviour
    {
        public float antiRoll = 5000;

        public WheelCollider frontLeft;

        public WheelCollider frontRight;

        public WheelCollider backLeft;

        public WheelCollider backRight;

        private Rigidbody _rigidbody;

        private float _travelL;

        private float _travelR;

        private WheelHit _wheelHit;

        private void Awake()
        {
            _rigidbody = GetComponent<Rigidbody>();
        }

        private void FixedUpdate()
        {
            UpdateAxis(frontLeft, frontRight);
            UpdateAxis(backLeft, backRight);
        }

        private void UpdateAxis(WheelCollider left, WheelCollider rigth)
        {
            // A wheel with no ground contact counts as fully extended (1).
            _travelL = 1f;
            _travelR = 1f;
            bool isLeft = left.GetGroundHit(out _wheelHit);
            if (isLeft)
            {
                // Depth of the contact point below the wheel, minus the radius, over the
                // suspension distance: radius 0.4, suspension 0.3 and a hit at local y -0.55 give
                // (0.55 - 0.4) / 0.3 = 0.5.
                _travelL = (-left.transform.InverseTransformPoint(_wheelHit.point).y - left.radius) / left.suspensionDistance;
            }
            bool isRigth = rigth.GetGroundHit(out _wheelHit);
            if (isRigth)
            {
                _travelR = (-rigth.transform.InverseTransformPoint(_wheelHit.point).y - rigth.radius) / rigth.suspensionDistance;
            }

            // With left 0.5 and right 0.2 at antiRoll 5000 this is 1500, so the left wheel is
            // pushed down by 1500 and the right one up by 1500.
            var antiRollForce = (_travelL - _travelR) * antiRoll;

            // Force is applied only at a wheel that touches the ground.
            if (isLeft)
            {
                _rigidbody.AddForceAtPosition(left.transform.up * -antiRollForce, left.transform.position);
            }

            if (isRigth)
            {
                _rigidbody.AddForceAtPosition(rigth.transform.up * antiRollForce, rigth.transform.position);
            }
        }
    }
}
