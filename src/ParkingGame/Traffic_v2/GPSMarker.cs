/*
 * Places a map or minimap icon for a fixed world position or a followed transform. SetTarget and
 * SetTargetPosition initialize lazily and update once, and Update repeats this each frame only
 * when constantUpdate is set. UpdateMarker copies the followed position, may roll the icon to the
 * target's yaw, then positions it either as a scaled absolute map point or as an offset from the
 * player's vehicle. The result goes to anchoredPosition on UI objects and to localPosition
 * otherwise.
 */
using ParkingGame.Gameplay;
using UnityEngine;

namespace ParkingGame.Traffic_v2
{
    public class GPSMarker : MonoBehaviour
    {
        // prettier rotation
        public bool applyRotation;
        public bool applyPosition = true;

        // you need to create 2 markers in you scene(one for map and one for minimap)
        public bool minimapMarker;
        public bool applyCameraRotation;
        // usefull only on minimap if markers have parent(iconsHolder)
        public bool constantUpdate;
        public float mapHeigth;
        public float startShowFromDistance;

        public Transform followTarget;
        protected RectTransform _rectTransform;
        protected Transform _transform; 
        protected Vector3 _tmpPos;
        protected Vector3 _tmpRot;
        protected Renderer _renderer;
        public Vector3 targetPosition;

        public float modifier = 64f;
        public float minimapMaxDistance = 90f;

        protected bool _initialized;
        
        protected virtual void Awake ()
        {
            Initialize();
        }

        /// <summary>
        /// The _initialized flag makes the component lookups run once, whether Awake or one of the
        /// setters reaches this first.
        /// </summary>
        protected virtual void Initialize ()
        {
            if (_initialized)
            {
                return;
            }

            _rectTransform = GetComponent<RectTransform>();
            _transform = GetComponent<Transform>();
            _renderer = GetComponent<Renderer>();
            _initialized = true;
        }
        
        public void SetTargetPosition(Vector3 pos)
        {
            targetPosition = pos;
            Initialize();
            UpdateMarker();
        }
        
        public void SetTarget(Transform target)
        {
            followTarget = target;
            Initialize();
            UpdateMarker();
        }
        
        protected void AdjustRotation()
        {
            if (followTarget != null)
            {
                _tmpRot = _transform.eulerAngles;
                // World yaw becomes a negated Z roll, because yaw seen from above turns the
                // opposite way to a 2D Z rotation.
                _tmpRot.z = followTarget.eulerAngles.y * -1f;
                _transform.eulerAngles = _tmpRot;
            }
        }

        protected void AdjustPosition()
        {
            var pos = targetPosition;
            
            // hack for minimap
            if (GameManager.Instance.Vehicle != null && minimapMarker && _renderer != null)
            {
                // The minimap branch needs a loaded vehicle and a Renderer. Height is set to the
                // vehicle's, so the distance is horizontal only.
                pos.y = GameManager.Instance.Vehicle.transform.position.y;

                var relativePos = pos - GameManager.Instance.Vehicle.transform.position;
                var distance = relativePos.magnitude;
                
                // A startShowFromDistance of zero means no limit. Beyond that radius the icon is
                // hidden and left where it was.
                if (startShowFromDistance == 0 || distance <= startShowFromDistance)
                {
                    _renderer.enabled = true;
                }
                else
                {
                    _renderer.enabled = false;
                    return;
                }
                
                if (applyCameraRotation)
                {
                    // Rotating by the inverse of the minimap camera's yaw gives a unit direction
                    // in the camera's frame, so icons stay aligned with a rotating minimap.
                    relativePos = Quaternion.LookRotation(relativePos) *
                        Quaternion.Euler(0, -1 *TrafficGPS.Instance.minimapCamera.transform.eulerAngles.y, 0) *
                                  new Vector3(0, 0, 1);
                }
                else
                {
                    relativePos.Normalize();
                }
                
                // The horizontal offset is mirrored while PlayerInput reports ReverseSteering.
                if (PlayerInput.Instance.ReverseSteering) relativePos.x *= -1;
                
                // Clamping keeps far targets pinned at minimapMaxDistance along their direction
                // instead of leaving the minimap.
                distance = Mathf.Min(distance, minimapMaxDistance);
                
                // Converts world units to icon units by modifier over half the camera's view
                // height: with orthographicSize 50, modifier 64 and distance 30, the unit
                // direction is scaled by 2/50*64*30 = 76.8.
                pos = relativePos * 2 / TrafficGPS.Instance.minimapCamera.orthographicSize * modifier * distance;
            } 
            else if (!minimapMarker)
            {
                // Full-map markers scale the absolute world position. A minimap marker that
                // skipped the branch above keeps its raw world position.
                pos *= modifier;
            }

            // World Z becomes the 2D Y axis, because map up stands for world forward.
            pos.y = pos.z;
            pos.z = 0f;

            if (_rectTransform != null)
            {
                _rectTransform.anchoredPosition = pos;
            }
            else
            {
                _transform.localPosition = pos;
            }
        }

        void UpdateMarker ()
        {
            // When a followed transform is set, its position overwrites any value given to
            // SetTargetPosition on every update.
            if (followTarget != null)
            {
                targetPosition = followTarget.position;
            }

            if (applyRotation)
            {
                AdjustRotation();
            }

            if (applyPosition)
            {
                AdjustPosition();
            }
        }

        protected void Update ()
        {
            // Without constantUpdate, the icon stays where the last setter call placed it.
            if (constantUpdate)
            {
                UpdateMarker();
            }
        }
    }
}
