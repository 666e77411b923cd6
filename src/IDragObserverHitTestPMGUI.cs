/*
 * Same ref position hit test as IDragObserverHitTest, returning ObserverColliderPMGUI.
 */
using UnityEngine;

public interface IDragObserverHitTestPMGUI
{
	ObserverColliderPMGUI HitTest(ref Vector3 position);
}
