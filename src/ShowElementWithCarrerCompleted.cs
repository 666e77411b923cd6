/*
 * Swaps the renderer's material by whether a mode counts as done. The mode is done when no level
 * of gameMode is locked (at Normal difficulty, for the car) or when the IAP item or its
 * dependencies are purchased; in that case normalMaterial is applied. Otherwise dissabledMaterial
 * is applied, but only when the device performance class is above performanceClass. Checks run on
 * Awake, on enable, after initialization and after performance class changes. A successful
 * purchase instead sets the state from the purchased ID alone.
 */
using ParkingGame.Scoring;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ShowElementWithCarrerCompleted : MonoBehaviour
{
    public IAP.IAPItemID itemID;
    public bool stateWithIAP;
    public GameMode gameMode;
    public bool xmlControlled;
    /// <summary>
    /// Overwritten by every StoreCheck call.
    /// </summary>
    private List<LevelScoreData> CurrentModeScoreData;
    public Material dissabledMaterial;
    public Material normalMaterial;
    public Performance.DevicePerformanceClass performanceClass;

    protected void Awake()
    {
        IAP.StoreManager.Instance.InAppPurchuaseSuccess += HandleStoreManagerInstanceInAppPurchuaseSuccess;
        Performance.DevicePerformance.Instance.PerformanceClassChanged += HandlePerformanceClassChanged;

        if (ApplicationInitialization.IsInitialized)
        {
            Init();
        }
        else
        {
            SetState(StoreCheck());
            ApplicationInitialization.InitializedEvent += Init;
        }
    }

    void HandlePerformanceClassChanged()
    {
        SetState(StoreCheck());
    }

    protected void OnEnable()
    {
        SetState(StoreCheck());
    }

    protected void OnDestroy()
    {
        if (IAP.StoreManager.Instance != null)
        {
            IAP.StoreManager.Instance.InAppPurchuaseSuccess -= HandleStoreManagerInstanceInAppPurchuaseSuccess;
        }

        ApplicationInitialization.InitializedEvent -= Init;
        Performance.DevicePerformance.Instance.PerformanceClassChanged -= HandlePerformanceClassChanged;
    }

    private void Init()
    {
        ApplicationInitialization.InitializedEvent -= Init;
        SetState(StoreCheck());
    }

    /// <summary>
    /// When inAppState is false and the performance class is not above performanceClass, the
    /// current material is left unchanged.
    /// </summary>
    protected void SetState(bool inAppState)
    {
        if (inAppState)
        {
            
            gameObject.GetComponent<Renderer>().material = normalMaterial;
            
        }
        else if (Performance.DevicePerformance.Instance.PerformanceClass > performanceClass)
        {
            
            gameObject.GetComponent<Renderer>().material = dissabledMaterial;
        }
    }

    protected bool StoreCheck()
    {        
        // Scores are always loaded for Normal difficulty and the car, whatever the active level
        // settings are.
        CurrentModeScoreData = LevelScoreDataManager.Instance.LoadModeScores(gameMode, GameDifficulty.Normal, VehicleType.Car);
        // Starts true, so an empty score list counts as completed; any locked level clears it.
        bool boolean = true;
        for (int i = 0; i < CurrentModeScoreData.Count; i++)
        {
            if (CurrentModeScoreData[i].LevelState == LevelScoreData.State.Locked)
            {
                boolean = false;
            }            
        }

        // Because || short-circuits, the purchase check runs only when some level is locked.
        return boolean || IAP.StoreManager.Instance.ItemOrDependenciesPurchaseCheck(itemID, xmlControlled);
    }

    private void HandleStoreManagerInstanceInAppPurchuaseSuccess(string purchasedID)
    {
        bool match = itemID.ToString() == purchasedID;
        if (!match)
        {
            // Enum.Parse throws if purchasedID does not name an IAPItemID member.
            IAP.IAPItemID purchaseID = (IAP.IAPItemID)Enum.Parse(typeof(IAP.IAPItemID), purchasedID);
            match = IAP.StoreManager.Instance.ItemDependencyCheck(itemID, purchaseID);
        }

        // Here the state depends only on the purchase match, not on level completion.
        SetState(match);
    }

}
