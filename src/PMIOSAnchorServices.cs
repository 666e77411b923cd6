/*
 * A Unity component whose OnAnchorSeriviceFinishedWork method invokes
 * AnchorSeriviceFinishedWorkEvent when a handler is assigned.
 */
using UnityEngine;

public class PMIOSAnchorServices : MonoBehaviour {

    public AdAction AnchorSeriviceFinishedWorkEvent;

    void OnAnchorSeriviceFinishedWork()
    {
        // Invoking an unassigned delegate would throw a NullReferenceException, so the call is
        // skipped when it is null.
        if (AnchorSeriviceFinishedWorkEvent != null)
        {
            AnchorSeriviceFinishedWorkEvent();
        }
    }
}
