/*
 * Shrinks this GameObject when a touch goes down, scales it back to full size when the touch is
 * cancelled, and passes a touch release to the assigned icon's Clicked one frame later. Touch
 * events come from the ObserverColliderPMGUI subscribed in Awake. AnimMaster returns an id for
 * each scale animation, kept in scaleDownId or scaleUpId, and its stop event resets the matching
 * id to -1. BlockIcon makes the touch handlers ignore input while a click is pending and is
 * cleared once Clicked has run. MouseDown, MouseExit and MouseUpAsButton let other callers run the
 * same actions with their own target scales.
 */
using UnityEngine;
using System.Collections;
using BRANODEX.Utils;

public class PMInteractiveIconController : MonoBehaviour
{
    public ObserverColliderPMGUI colliderPMGUI;

    private PMInteractiveIcon icon;
    private int scaleUpId = -1, scaleDownId = -1;
    public bool BlockIcon;

    const float SCALE_TO_VALUE = 0.9f;
    const float SCALE_SPEED = 0.1f;

    private static bool clickRegistered = false;

    public PMInteractiveIcon InteractiveIcon
    {
        get
        {
            return this.icon;
        }
        set
        {
            this.icon = value;
        }
    }

    void Awake()
    {
        // When no collider is set in the inspector, one is looked up on the first child, trying
        // ObserverColliderPMGUI first and then ExtendedObserverColliderPMGUI.
        if (colliderPMGUI == null) {
            PMLogger.LogWarning("InteractiveIcon [ " + transform.name + " ] MISSING ColliderPMGUI! ATTACH IT! FIXING!", this);
            GetColliderPMGUI();
        }


        colliderPMGUI.TouchDown     += HandleTouchDown;
        colliderPMGUI.TouchUp       += HandleTouchUp;
        colliderPMGUI.TouchCancel   += HandleTouchCancel;

        // AnimMaster passes the id of a stopped animation, and EndOfAnim uses it to reset the
        // stored id that matches.
        AnimMaster.stopAnimationEvent += new StopAnimMasterCoroutine(EndOfAnim);
    }

    void GetColliderPMGUI()
    {
        Transform texture = transform.GetChild(0);
        if (texture == null) {
            PMLogger.LogWarning("Interactive Icon [ " + transform.name + " ] MISSING TEXTURE! You must FIX IT!", this);
        }
        else {
            colliderPMGUI = texture.GetComponent<ObserverColliderPMGUI>();
            if (colliderPMGUI == null) {
                colliderPMGUI = texture.GetComponent<ExtendedObserverColliderPMGUI>();
            }
        }
    }

    void HandleTouchCancel(ObserverTouchPMGUI touch)
    {
        // Only a running shrink is stopped before the icon grows back to Vector3.one at half
        // SCALE_SPEED.
        if (scaleDownId != -1) {
            AnimMaster.StopCoroutine(scaleDownId);
        }

        scaleUpId = AnimMaster.ScaleTo(this.gameObject, Vector3.one, SCALE_SPEED / 2);
    }

    void HandleTouchDown(ObserverTouchPMGUI touch)
    {
        if (!this.gameObject.activeSelf)
        {
            return;
        }
        if (BlockIcon)
        {
            return;
        }

        // Shrinks x and y to 0.9 while z stays at 1.
        scaleDownId = AnimMaster.ScaleTo(this.gameObject, new Vector3(SCALE_TO_VALUE, SCALE_TO_VALUE, 1f), SCALE_SPEED / 2);
    }

    void HandleTouchUp(ObserverTouchPMGUI touch)
    {
        if (!this.gameObject.activeSelf)
        {
            return;
        }
        if (BlockIcon)
        {
            return;
        }

        if (!clickRegistered)
        {
            RegisterClick();
        }
    }

    public int MouseDown(Vector3 targetScale)
    {
        if (BlockIcon)
        {
            // Returns -1 when blocked, the same value the id fields use for no running animation.
            return -1;
        }

        scaleDownId = AnimMaster.ScaleTo(this.gameObject, targetScale, SCALE_SPEED / 2);

        return scaleDownId;
    }

    public int MouseExit(Vector3 targetScale)
    {
        scaleUpId = AnimMaster.ScaleTo(this.gameObject, targetScale, SCALE_SPEED / 2);

        return scaleUpId;
    }

    public void MouseUpAsButton()
    {
        ClickHandle();
    }

    void ClickHandle()
    {
        StartCoroutine(WaitOneFrameBeforeClick());
    }

    IEnumerator WaitOneFrameBeforeClick()
    {
        // Waits until the end of the current frame before Clicked is called.
        yield return new WaitForEndOfFrame();

        if (icon != null)
        {
            icon.Clicked();
        }
        // Cleared after the click so that touches are handled again.
        BlockIcon = false;
    }

    void RegisterClick()
    {
        // A release is ignored while the icon has touches turned off, and BlockIcon is left
        // unchanged.
        if (!icon.TouchesOn)
        {
            return;
        }

        // Set before the deferred click so that later touch downs and ups are ignored until
        // WaitOneFrameBeforeClick clears it.
        BlockIcon = true;
        ClickHandle();
    }

    private void EndOfAnim(int id)
    {
        // Each call clears at most one id, and an id that matches neither field is ignored.
        if (this.scaleDownId == id)
        {
            this.scaleDownId = -1;
        }
        else if (this.scaleUpId == id)
        {
            this.scaleUpId = -1;
        }

    }
}
