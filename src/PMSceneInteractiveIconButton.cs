/*
 * Adds press feedback to an icon whose parent holds a PMInteractiveIconController and a
 * GameObjectAnimationPMGUI. Pressing shrinks the icon to 90% of its target scale, dragging off
 * restores it and dragging back on shrinks it again, and a full click goes to the controller's
 * MouseUpAsButton.
 */
using UnityEngine;

public class PMSceneInteractiveIconButton : MonoBehaviour
{
  public bool iconEnabled = true; // Should turn off button in scene scripting

  /// <summary>
  /// ButtonPushed means the press is held with the pointer off the icon; ButtonPushedOverIcon means
  /// it is held over it.
  /// </summary>
  private enum PushStatus { ButtonReleased, ButtonPushed, ButtonPushedOverIcon };
  private PushStatus pushStatus = PushStatus.ButtonReleased;

  private bool initialized = false;
  private PMInteractiveIconController controller;
  private GameObjectAnimationPMGUI animationObject;
  private Vector3 originalScaleTo;
  private int lastAnimationId = 0;

  private void Awake()
  {
    Initialize();
  }

  void OnMouseDown()
  {
    if (initialized && iconEnabled)
    {
      PushIcon();
    }
    else
    {
      // A press before setup succeeds only retries the lookup, so that press itself gets no
      // feedback.
      Initialize();
    }
  }

  void OnMouseUp()
  {
    if (initialized && iconEnabled)
    {
      ReleaseIcon();
      pushStatus = PushStatus.ButtonReleased;
    }
  }

  void OnMouseEnter()
  {
    if (initialized && iconEnabled)
    {
      switch (pushStatus)
      {
        case PushStatus.ButtonPushed:
          {
            // While the previous scale animation is still running no new push starts, and the
            // status stays ButtonPushed.
            if (!IsDuringAnimation())
            {
              PushIcon();
            }
            break;
          }
      }
    }
  }

  void OnMouseExit()
  {
    if (initialized && iconEnabled)
    {
      switch (pushStatus)
      {
        case PushStatus.ButtonPushedOverIcon:
          {
            pushStatus = PushStatus.ButtonPushed;
            if (!IsDuringAnimation())
            {
              ReleaseIcon();
            }
            break;
          }
      }
    }
  }

  void OnMouseUpAsButton()
  {
    if (initialized && iconEnabled)
    {
      if (BRANODEX.Utils.PMLogger.DEBUG)
      {
        BRANODEX.Utils.PMLogger.Log("Clicked: " + animationObject.sceneIconId + " - " + animationObject.name, this);
      }
      controller.MouseUpAsButton();
    }
  }

  void Initialize()
  {
    controller = transform.parent.GetComponent<PMInteractiveIconController>();
    animationObject = transform.parent.GetComponent<GameObjectAnimationPMGUI>();
    if (controller != null && animationObject != null)
    {
      originalScaleTo = animationObject.GetScaleTo();
      initialized = true;
      // A negative sceneIconId disables the icon for good, since nothing here sets iconEnabled
      // back to true.
      if (animationObject.sceneIconId < 0)
      {
        iconEnabled = false;
      }
    }
  }

  void PushIcon()
  {
    // A target scale of (1,1,1) presses to (0.9,0.9,0.9); the returned id lets IsDuringAnimation
    // poll AnimMaster.
    lastAnimationId = controller.MouseDown(0.9f * originalScaleTo);
    pushStatus = PushStatus.ButtonPushedOverIcon;
  }

  void ReleaseIcon()
  {
    lastAnimationId = controller.MouseExit(originalScaleTo);
  }

  bool IsDuringAnimation()
  {
    return AnimMaster.CoroutineStillAlive(lastAnimationId);
  }
}
