/*
 * Counts vehicle colliders inside the area and shows the end-zone warning only when that count
 * rises from zero; the base class sets the count back to zero when the game restarts.
 */
using UnityEngine;

public class EndGameWarningTrigger : VehicleActionTrigger
{
    private int collidersInWarningArea;

    protected override void ResetTriggerState()
    {
        this.collidersInWarningArea = 0;
    }

    protected override void VehicleEnteredTrigger(Collider collider)
    {
        if (this.collidersInWarningArea == 0)
        {
            MessageDisplayManager.Instance.DisplayMessage(
                MiscTexts.levelEndZoneWarning,
                MessageStyle.Warning,
                0.25f,
                2f);
        }
        this.collidersInWarningArea++;
    }

    protected override void VehicleExitedTrigger(Collider collider)
    {
        this.collidersInWarningArea--;
    }
}
