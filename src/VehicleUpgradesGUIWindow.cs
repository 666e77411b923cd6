/*
 * Declares a window type on OnGUIWindow that adds no members of its own.
 */
using UnityEngine;
using UnityEngine.UI;

public class VehicleUpgradesGUIWindow : OnGUIWindow
{
}
