/*
 * Keeps a SlideList focused on the element whose GarageVehicleTypeID matches the garage config's
 * current vehicle type. This happens both when the list is built and whenever the type changes
 * elsewhere. The list is taken from the same object if it is not assigned, and nothing is
 * subscribed when none is found.
 */
using UnityEngine;
using System;
using Garage;

public class RefreshCurrentGarageVehicleOnSlideListWhenItWasChangedOutside : MonoBehaviour {
    public SlideList slideList;

	void Awake() {
        if (slideList == null) {
            slideList = GetComponent<SlideList>();
        }
        if (slideList != null) {
            slideList.ListCreated += ChangeElementOnSlideListToAcctual;
            GarageConfigDataManager.Instance.Config.CurrentGarageVehicleTypeChanged += HandleCurrentGarageVehicleTypeChanged;
        }
    }

    void HandleCurrentGarageVehicleTypeChanged(VehicleType obj) {
        if (slideList != null) {
            ChangeElementOnSlideListToAcctual();
        }
    }

    void ChangeElementOnSlideListToAcctual() {
        // Only a defined VehicleType is searched for. The first matching element wins, and every
        // element is expected to carry a GarageVehicleTypeID.
        if (Enum.IsDefined(typeof(VehicleType), GarageConfigDataManager.Instance.Config.CurrentVehicleType)) {
            foreach (ListElement item in slideList.elements) {
                if (item.GetComponent<GarageVehicleTypeID>().vehicleType == GarageConfigDataManager.Instance.Config.CurrentVehicleType) {
                    slideList.SetCurrentElement(slideList.elements.IndexOf(item));
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Both the ListCreated handler and the garage config handler are removed here.
    /// </summary>
    void OnDestroy() {
        if (slideList != null) {
            slideList.ListCreated -= ChangeElementOnSlideListToAcctual;
        }
        GarageConfigDataManager.Instance.Config.CurrentGarageVehicleTypeChanged -= HandleCurrentGarageVehicleTypeChanged;
    }
}
