/*
 * Finds the Transform of an object tagged anchorTag on first access and caches it; while none is
 * found, each access searches again.
 */
using UnityEngine;
using ParkingGame.Cameras;
[ExecuteInEditMode]
public class AnchorToOtherObject : MonoBehaviour
{
    public bool individualRotation;
    public string anchorTag = string.Empty;
    private Transform anchorTransform;

    private Transform AnchorTransform
    {
        get
        {
            if (anchorTransform == null)
            {
                var parentGo = GameObject.FindWithTag(anchorTag);
                if (parentGo != null)
                {
                    anchorTransform = parentGo.transform;
                }
            }
            return anchorTransform;
        }
    }
}
