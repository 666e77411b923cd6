/*
 * After every Update each frame, copies the selected local Euler axes of anchor's rotation onto
 * this object's local rotation, keeping its other axes. Nothing happens while anchor is unset or
 * destroyed.
 */
using UnityEngine;

public class FolowObjectRotation : MonoBehaviour
{
    #region INSPECTOR SETTINGS

    public Transform anchor;
    public bool axisX = false;
    public bool axisY = false;
    public bool axisZ = false;

    #endregion

    private Vector3 rotation = Vector3.zero;
    #region EDITOR
    private void LateUpdate()
    {
        if (anchor)
        {
            // The object's own angles are read fresh each frame, so axes that are not selected
            // keep their current values.
            rotation = transform.localRotation.eulerAngles;

            if (axisX)
            {
                rotation.x = anchor.localRotation.eulerAngles.x;
            }

            if (axisY)
            {
                rotation.y = anchor.localRotation.eulerAngles.y;
            }

            if (axisZ)
            {
                rotation.z = anchor.localRotation.eulerAngles.z;
            }
            transform.localRotation = Quaternion.Euler(rotation);
        }
    }
    #endregion
}
