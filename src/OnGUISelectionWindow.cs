/*
 * OnGUIWindow subclass that adds nothing to its base.
 */
using UnityEngine;

public class OnGUISelectionWindow : OnGUIWindow 
{
}
