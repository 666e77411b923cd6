/*
 * On Awake only, activates its game object when the level's vehicle type appears in vehicles;
 * disableForSelected inverts that result.
 */
using UnityEngine;

public class EnableObjectForVehicle : MonoBehaviour {
	
	public VehicleType[] vehicles;
    public bool disableForSelected;	

    void Awake()
    {
        bool state = CheckVehicle();
        gameObject.SetActive(state);
    }

    private bool CheckVehicle()
    {
        foreach (VehicleType vehicle in vehicles)
        {
            if (Settings.GameSettings.Instance.levelSettings.VehicleType == vehicle)
            {
                return !disableForSelected;
            }            
        }

        // With no match, the object stays active only when disableForSelected is true.
        return disableForSelected;
    }

}
