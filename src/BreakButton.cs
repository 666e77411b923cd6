/*
 * A touch button that brakes the plane and then hides itself. Other code reveals or hides it
 * through the static Show and Hide, which reach it through a lazily found instance.
 */
using UnityEngine;

public class BreakButton : MonoBehaviour
{
    private static BreakButton instance;
    public static BreakButton Instance
    {
        get
        {
            if (instance == null)
            {
                // FindObjectOfType returns only active objects, so Start records the instance
                // before it hides the button.
                instance = FindObjectOfType(typeof(BreakButton)) as BreakButton;
            }
            return instance;
        }
    }
    private ObserverCollider oc;
    // Use this for initialization
    void Start()
    {
        oc = GetComponent<ObserverCollider>();
        oc.TouchDown += HandleTouchDown;
        instance = this;
        hide();
    }

    private void HandleTouchDown(ObserverTouch touch)
    {
        // Only a touch on the collider named BreakButton brakes the plane.
        if(touch.touchCollider.name == "BreakButton")
        {
            FlyScript.BreakAirplane();
            hide();
        }
    }

    private void OnDestroy()
    {
        // Unsubscribing stops the ObserverCollider from calling into a destroyed button.
        oc.TouchDown -= HandleTouchDown;
    }

    void show()
    {
        gameObject.SetActive(true);
    }

    void hide()
    {
        gameObject.SetActive(false);
    }

    public static void Show()
    {
        Instance.show();
    }

    public static void Hide()
    {
        Instance.hide();
    }
}
