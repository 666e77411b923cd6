/*
 * Base for trigger volumes that react only to colliders on the Vehicle layer and pass enters and
 * exits to subclass hooks. It subscribes to GameManager's GameRestart event so that
 * ResetTriggerState is called. If no GameManager exists at Awake, it first waits for InstanceInit
 * and then unsubscribes from that event.
 */
using UnityEngine;
using ParkingGame.Gameplay;

public abstract class VehicleActionTrigger : MonoBehaviour
{
    private int vehicleLayer;

    protected abstract void ResetTriggerState();

    protected abstract void VehicleEnteredTrigger(Collider collider);

    protected abstract void VehicleExitedTrigger(Collider collider);

    private void Awake()
    {
        this.vehicleLayer = LayerMask.NameToLayer("Vehicle");
        if (GameManager.Instance == null)
        {
            GameManager.InstanceInit += this.HandleInstanceInit;
        }
        else
        {
            this.AttachEventHandlers();
        }
    }

    private void OnDestroy()
    {
        // Unsubscribing here does no harm even if HandleInstanceInit has already removed itself.
        GameManager.InstanceInit -= this.HandleInstanceInit;
        this.DetachEventHandlers();
    }

    protected virtual void OnTriggerEnter(Collider collider)
    {
        if (collider.gameObject.layer == this.vehicleLayer)
        {
            this.VehicleEnteredTrigger(collider);
        }
    }

    protected virtual void OnTriggerExit(Collider collider)
    {
        if (collider.gameObject.layer == this.vehicleLayer)
        {
            this.VehicleExitedTrigger(collider);
        }
    }

    private void AttachEventHandlers()
    {
        GameManager.Instance.GameRestart += this.HandleGameRestart;
    }

    private void HandleInstanceInit()
    {
        // Removes itself so that a later InstanceInit does not attach a second GameRestart
        // handler.
        GameManager.InstanceInit -= this.HandleInstanceInit;
        this.AttachEventHandlers();
    }

    private void DetachEventHandlers()
    {
        if (GameManager.Instance != null)
        {
            GameManager.Instance.GameRestart -= this.HandleGameRestart;
        }
    }

    private void HandleGameRestart()
    {
        // Unity's overloaded null check skips a component that has already been destroyed.
        if (this != null)
        {
            this.ResetTriggerState();
        }
    }
}
