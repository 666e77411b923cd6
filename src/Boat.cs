/*
 * Maps a Vehicle's steering sensitivity and reverse mode onto the BoatController on the same
 * GameObject, which is looked up lazily and cached.
 */
using UnityEngine;

public class Boat : Vehicle
{
    private BoatController boatController = null;

    public BoatController BoatController
    {
        get
        {
            // Unity's == null also triggers a fresh lookup once the cached component has been
            // destroyed.
            if (boatController == null)
            {
                boatController = GetComponent<BoatController>();
            }
            return boatController;
        }
    }

    public override float SteeringSensitivity
    {
        get
        {
            if (BoatController)
            {
                return BoatController.steerSensivity;
            }
            else
            {
                // Falls back to the base Vehicle value when no BoatController exists.
                return base.SteeringSensitivity;
            }
        }

        set
        {
            base.SteeringSensitivity = value;
            if (BoatController)
            {
                boatController.steerSensivity = value;
            }
        }
    }

    public override bool ManualReverse
    {
        get
        {
            // Manual reverse is the inverse of the controller's autoReverse flag.
            return !BoatController.autoReverse;
        }

        set
        {
            BoatController.autoReverse = !value;
        }
    }
}
