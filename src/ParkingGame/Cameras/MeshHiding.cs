/*
 * Serializable settings for hiding a mesh object, optionally with its child meshes, within a
 * distance.
 */
using UnityEngine;
namespace ParkingGame.Cameras
{
    [System.Serializable]
    public class MeshHiding
    {
        public bool enableMeshHiding = false;
        public GameObject meshObject;
        public float MeshHideDistance = .5f;
        public bool hideAllChildMesh = true;
    }
}
