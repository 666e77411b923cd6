using UnityEngine;
using ParkingGame.Gameplay;
using ParkingGame.Waypoints;
using ParkingGame.Levels;

namespace ParkingGame
{
    public class VehiclePlacement : MonoBehaviour
    {
        public GameObject outlineTile; // Outline of truck and trailer
        public GameObject pointer; // Animated arrow marking where vehicle should stop
        public WaypointVisual stretchableArea; // If assigned the end zone area will be adjusted to predefined size and visible only when all waypoints are visited

        [HideInInspector]
        public GameObject pointerArrow;

        private WaypointVisual stretchableAreaInstance;

        private int axisSideways = 0;
        private int axisForward = 2;

        private float defaultOutlineWidth = 0.5f; // Default width of outline tiles
        private float trailerCabSpacing = 0.5f;

        /// <summary>
        /// Handle event registering
        /// </summary>
        private void Awake()
        {
            if (GameManager.Instance.Vehicle != null)
            {
                SetupPlacement();
            }
            else
            {
                GameManager.Instance.VehicleLoaded += SetupPlacement;
            }

            WaypointManager.Instance.WaypointVisited += HandleWaypointVisited;
            GameManager.Instance.LevelLoaded += HandleLevelLoaded;
        }

        /// <summary>
        /// Handle destrotuction and event unregistering
        /// </summary>
        private void OnDestroy()
        {
            if (GameManager.Instance != null)
            {
                GameManager.Instance.VehicleLoaded -= SetupPlacement;
            }

            if (WaypointManager.Instance != null)
            {
                WaypointManager.Instance.WaypointVisited -= HandleWaypointVisited;
            }

            if (GameManager.Instance != null)
            {
                GameManager.Instance.LevelLoaded -= HandleLevelLoaded;
            }

        }

        /// <summary>
        /// Responds to the end of level load
        /// </summary>
        private void HandleLevelLoaded()
        {
            if (stretchableArea != null && stretchableAreaInstance != null)
            {
                stretchableAreaInstance.Enabled = false;
            }
        }

        /// <summary>
        /// Detects the situation where all waypoints on the level are visited
        /// </summary>
        /// <param name="waypoint">Point of interest around the level</param>
        /// <param name="result">Is visit succeed or failed</param>
        private void HandleWaypointVisited(Waypoint waypoint, bool result)
        {
            if (stretchableAreaInstance != null && WaypointManager.Instance.VisitedAll) // if all waypoints visited
            {
                stretchableAreaInstance.Enabled = true;
            }
        }

        /// <summary>
        /// Called directly or through the VehicleLoaded event of GameManager
        /// </summary>
        private void SetupPlacement()
        {
            GameManager.Instance.VehicleLoaded -= SetupPlacement; // Unregister event

            // Outlines are built around the world origin with no rotation and only moved onto this
            // object at the end, so vehicle bounds can be used as positions directly.
            GameObject placementParent = new GameObject ("VehiclePlacement");
            placementParent.transform.position = Vector3.zero;
            placementParent.transform.rotation = Quaternion.identity;
            
            // Create an outline object for a cabin 
            GameObject cabinOutline = new GameObject ("CabOutline");
            cabinOutline.transform.parent = placementParent.transform;

			// One or more outline objects for trailer(s)
            GameObject[] trailerOutlines = null;
			
            if (GameManager.Instance.Trailers != null)
            {
                trailerOutlines = new GameObject[GameManager.Instance.Trailers.Length];

                for (int i = 0; i < trailerOutlines.Length; i++)
                {
                    // Names get two digits, e.g. TrailerOutline00, TrailerOutline01.
                    trailerOutlines [i] = new GameObject ("TrailerOutline" + i.ToString ("D2"));
                    trailerOutlines [i].transform.parent = placementParent.transform;
                    trailerOutlines [i].transform.localPosition = GameManager.Instance.Trailers [i].transform.localPosition;
                }
            }

            // Load vehicle size data saved in GameManager
            VehicleSize vehicleSize = GameManager.Instance.VehicleSize;

            //big pointer
            cabinOutline.transform.localPosition = GameManager.Instance.Vehicle.transform.localPosition;
            // The arrow starts at the centre of the whole vehicle, flattened to ground level.
            pointerArrow = CreatePointer(vehicleSize.totalBounds.center, placementParent.transform);

            // Create outlines for cabin
			CreateOutlineTile (vehicleSize.cabBounds.center + Vector3.forward * (vehicleSize.cabBounds.extents [axisForward] + defaultOutlineWidth / 2), vehicleSize.cabBounds.size [axisSideways] + defaultOutlineWidth * 2, defaultOutlineWidth, cabinOutline.transform, "CabinFront");
			// Side tiles use the full vehicle half width so they line up with the trailer side
			// tiles.
			CreateOutlineTile (vehicleSize.cabBounds.center + Vector3.left * (vehicleSize.totalBounds.extents[axisSideways] + defaultOutlineWidth / 2), defaultOutlineWidth, vehicleSize.cabBounds.size [axisForward], cabinOutline.transform, "CabinLeft");
			CreateOutlineTile (vehicleSize.cabBounds.center + Vector3.right * (vehicleSize.totalBounds.extents[axisSideways] + defaultOutlineWidth / 2), defaultOutlineWidth, vehicleSize.cabBounds.size[axisForward], cabinOutline.transform, "CabinRight");

            // If stretchable area is assigned be level designer, create and adjust it to the end zone area
            if (stretchableArea != null)
            {
                stretchableAreaInstance = Instantiate (stretchableArea) as WaypointVisual;
                stretchableAreaInstance.transform.parent = placementParent.transform;
                // The zone is one outline width larger on every side than the vehicle bounds.
                stretchableAreaInstance.Size = vehicleSize.totalBounds.size + Vector3.one * defaultOutlineWidth * 2;

                // Only the height is zeroed, in the parent's local space, to keep the zone on the
                // ground.
                Vector3 cntr = placementParent.transform.InverseTransformPoint (vehicleSize.totalBounds.center);
                cntr.y = 0;
                cntr = placementParent.transform.TransformPoint (cntr);
                stretchableAreaInstance.Position = cntr;
                stretchableAreaInstance.transform.localRotation = placementParent.transform.localRotation;
                // Hidden until every waypoint is visited.
                stretchableAreaInstance.Enabled = false;
            }

            // If trailer prafab is not empty create and place outlines for it
            if (GameManager.Instance.Trailers != null)
            {
                // Trailer side length is total length minus cab length minus half the gap; e.g. 12
                // total, 4 cab, 0.5 gap gives 7.75.
                float spacedLength = vehicleSize.totalBounds.size[axisForward] - vehicleSize.cabBounds.size [axisForward] - trailerCabSpacing / 2;
                // Centre of the side tiles, pushed back from the vehicle centre; all trailer tiles
                // go under the first trailer outline only.
                Vector3 startPoint = vehicleSize.totalBounds.center + Vector3.back * (vehicleSize.totalBounds.extents[axisForward] - spacedLength / 2 + trailerCabSpacing);

                CreateOutlineTile (startPoint + Vector3.left * ((vehicleSize.totalBounds.extents[axisSideways] + defaultOutlineWidth / 2)), defaultOutlineWidth, spacedLength, trailerOutlines[0].transform, "TrailerLeft");
                CreateOutlineTile (startPoint + Vector3.right * ((vehicleSize.totalBounds.extents[axisSideways] + defaultOutlineWidth / 2)), defaultOutlineWidth, spacedLength, trailerOutlines[0].transform, "TrailerRight");
                CreateOutlineTile (vehicleSize.totalBounds.center + Vector3.back * (vehicleSize.totalBounds.extents[axisForward] + defaultOutlineWidth / 2), vehicleSize.totalBounds.size[axisSideways] + defaultOutlineWidth * 2, defaultOutlineWidth, trailerOutlines[0].transform, "TrailerBack");

            }
            else // Create outline for the of rear side of the cab
            {
				// Without trailers the cab outline is closed at its rear face instead.
				CreateOutlineTile (vehicleSize.cabBounds.center + Vector3.back * (vehicleSize.cabBounds.extents [axisForward] + defaultOutlineWidth / 2), vehicleSize.totalBounds.size [axisSideways] + defaultOutlineWidth * 2, defaultOutlineWidth, cabinOutline.transform, "CabinBack");
            }

            // In order to plave outlines on the ground zero Y value is forced
            Vector3 relativePos = cabinOutline.transform.localPosition;
            relativePos.y = 0;
            cabinOutline.transform.localPosition = relativePos;

			CreatePlacementTrigger (cabinOutline, vehicleSize.cabBounds, "TruckPlacement");

            if (trailerOutlines != null)
            {
                for (int i = 0; i < trailerOutlines.Length; i++) // In order to plave outlines on the ground zero Y value is forced
                {
                    relativePos = trailerOutlines [i].transform.localPosition;
                    relativePos.y = 0;
                    trailerOutlines [i].transform.localPosition = relativePos;
                }
            }

            // Creates triggers that detects that vehicle outlines are occupied when game is played on the level and it is the placement stage
            if (trailerOutlines != null)
            {
                for (int i = 0; i < GameManager.Instance.Trailers.Length; i++)
                {
                    // trailersBounds must have at least as many entries as Trailers.
                    CreatePlacementTrigger (trailerOutlines [i], vehicleSize.trailersBounds[i], "TrailerPlacement");
                }
            }

            // Moved onto this object last so all outlines follow its position and rotation.
            placementParent.transform.position = transform.position;
            placementParent.transform.rotation = transform.rotation;
            placementParent.transform.parent = transform;
            
            // The arrow starts 80% of the half length behind the centre and travels 80% of the
            // full length, e.g. for a 10 long vehicle from -4 to +4.
            MoveArrow (new Vector3 (pointerArrow.transform.localPosition.x, 0, pointerArrow.transform.localPosition.z - vehicleSize.totalBounds.extents.z*0.8f), vehicleSize.totalBounds.size.z);
        }

        /// <summary>
        /// Get the root of level element the target game object is attached to
        /// </summary>
        /// <returns>Returns the root of level element</returns>
        /// <param name="child">Child game object attached to level element</param>
        private Transform GetLevelElementRoot(Transform child)
        {
            // Returns null when no ancestor carries a LevelElement; the child itself is never
            // checked.
            if (child.parent == null)
            {
                return(null);
            }

            LevelElement le = child.parent.gameObject.GetComponent<LevelElement>();
            
            if (le != null)
            {
                return(child.parent);
            }

            return GetLevelElementRoot(child.parent);
        }

        /// <summary>
        /// This generic algorithm creates triggers attached to vehicle outlines used in game play stage
        /// for calculating total score and level completition
        /// </summary>
        /// <param name="outlineObject">Container of trigger script which represents outline plate</param>
        /// <param name="outlineBounds">Outline plate bounds</param>
        /// <param name="outlineTag">Tag that this trigger should be marked with</param>
        private void CreatePlacementTrigger(GameObject outlineObject, Bounds outlineBounds, string outlineTag)
        {
            // Tag marks the trigger as cab or trailer slot; the tag must be defined in the
            // project.
            BoxCollider bc = outlineObject.AddComponent<BoxCollider>();
            bc.isTrigger = true;
            bc.tag = outlineTag;
            bc.size = outlineBounds.size;
            // The centre is converted to the outline's local space by subtracting its world
            // position, which holds only while the parent is unrotated and unscaled, as before the
            // move at the end of SetupPlacement.
            bc.center = outlineBounds.center - outlineObject.transform.position;
        }

        /// <summary>
        /// Create default size tiles that cover the bounds of a model of a track and its trailer.
        /// </summary>
        /// <param name="position">Outline tile position in the world space</param>
        /// <param name="width">Outline width</param>
        /// <param name="heigth">Outline heigth</param>
        /// <param name="outlineParent">Parent object in prefab hierarchy</param>
        /// <param name="name">Name to be set to the outline tile object</param>
        private void CreateOutlineTile(Vector3 position, float width, float heigth, Transform outlineParent, string name)
        {
            GameObject outline = Instantiate (outlineTile) as GameObject;
            outline.name = name;
            outline.transform.parent = outlineParent;

            Vector3 scale = Vector3.one;

            Bounds b = Util.CalculateObjectBounds (outline);
            // Scale is derived from the tile model's own bounds so any tile prefab ends up the
            // requested size; a zero-size model would divide by zero.
            scale = new Vector3 (width / b.size.x, 1, heigth / b.size.z);

            outline.transform.position = position;
            outline.transform.localScale = scale;

            //for placement zone not to be on a water surface we force Y = 0.0f
            Vector3 relativePos = outline.transform.localPosition;
            // Y is forced to zero locally so tiles lie at the parent's ground level.
            relativePos.y = 0;
            outline.transform.localPosition = relativePos;
        }

        /// <summary>
        /// Create thw when middle pointing arrow where the track should stop in order to place itself inside the end zone area
        /// </summary>
        /// <returns>Instantiated arrow pointer</returns>
        /// <param name="position">Arrow starting position</param>
        /// <param name="outlineParent">Parent container of the arrow object</param>
        private GameObject CreatePointer(Vector3 position, Transform outlineParent)
        {
            GameObject outline = Instantiate (pointer) as GameObject;
            outline.transform.parent = outlineParent;
            
            position.y = 0;
            outline.transform.position = position;
            
            return outline;
        }
        
        /// <summary>
        /// Create a simple animation iTween between two points of the pointer arrow to attract user' attention
        /// </summary>
        /// <param name="startingPos">Arrow starting position</param>
        /// <param name="boxSize">Arra block size</param>
        private void MoveArrow(Vector3 startingPos, float boxSize) 
        {
            pointerArrow.transform.localPosition = startingPos;
            Vector3 targetPos = new Vector3 (startingPos.x, startingPos.y, startingPos.z + boxSize * 0.8f);
            // Loops from start to target every 2 seconds, jumping back to the start each cycle.
            iTween.MoveTo(pointerArrow, iTween.Hash("position", targetPos, "islocal", true, "time", 2.0f, "looptype", iTween.LoopType.loop));
        }

    }
}
