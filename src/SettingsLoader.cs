/*
 * Applies car and trailer tuning text to the scene's car and to the game manager's trailer. The
 * text either comes in directly or from a static copy cached after a web download. A single
 * instance registered in Awake runs the loading and the coroutine for the static entry points, so
 * those must not be called before Awake. LoadCarWWW fills the cache, and a later LoadCar(name,
 * false) applies it.
 */
using System.Collections;
using System;
using UnityEngine;
using ParkingGame.Gameplay;

public class SettingsLoader : MonoBehaviour
{
    public static readonly string trailerAppendix = "_trailer";
    static string settingsData;
    static string settingsDataTrailer;

#region MAIN
    static SettingsLoader instance;

    /// <summary>
    /// Found once through the Car property and reused until it is destroyed.
    /// </summary>
    static Car car;

    static Car Car
    {
        get 
        {
            if(car == null)
            {
                car = (Car)FindObjectOfType(typeof(Car));
            }
            return car;
        }
    }

    void Awake()
    {
        instance = this;
    }

    public string GetTrailerFileName(string name)
    {
        return name + trailerAppendix;
    }

    public static void LoadCar(string name, bool forceSettingsReload)
    {
        // Reapplies the cached download only when one exists and no reload is forced; otherwise
        // the call does nothing.
        if (settingsData != null && !forceSettingsReload)
        {
            instance.LoadFromData();
        }
    }

    public static void LoadCar(string carData, string trailerData)
    {
        if(!string.IsNullOrEmpty(carData))
        {
            instance.LoadFromData(carData, trailerData);
        }
    }

    void LoadFromData()
    {
        LoadFromData(settingsData, settingsDataTrailer);
    }

    void LoadFromData(string carData, string trailerData)
    {
        UnityCarSettingsProcessor processor = new UnityCarSettingsProcessor();
        
        CarDynamics carDynamics = Car.GetComponent<CarDynamics>();

        // Car settings are skipped when the car has no CarDynamics; the trailer is loaded only
        // when both a trailer and its text exist.
        if(carDynamics != null)
        {
            processor.LoadSetting(carData, carDynamics);
        }

        if(GameManager.Instance.Trailer != null && trailerData != null)
        {
            CarDynamics carDynamicsTr = GameManager.Instance.Trailer.GetComponent<CarDynamics>();
            processor.LoadSetting(trailerData, carDynamicsTr);
        }
    }
#endregion
    
    public static void LoadCarWWW(string name, Action<string> downloadCallback)
    {
        instance.StartCoroutine(LoadCarSettingsWWW(name, downloadCallback));
    }
    
    /// <summary>
    /// Folder address of the "&lt;car&gt;.txt" files, from PARKING_CAR_SETTINGS_URL (a file:// or local
    /// http address); null when unset, and then the request fails.
    /// </summary>
    public static string levelURL = Environment.GetEnvironmentVariable("PARKING_CAR_SETTINGS_URL");
    
    static IEnumerator LoadCarSettingsWWW(string carName, Action<string> downloadCallback)
    {
        Debug.Log("START REQUEST:" + levelURL + carName + ".txt");

        WWW dataRequest = new WWW(levelURL + carName + ".txt");

        // The car request finishes before the trailer request starts, so the two downloads run one
        // after the other.
        yield return dataRequest;

        WWW trailerDataRequest = null;

        if (GameManager.Instance.Trailer != null)
        {
            // The trailer file is the car name plus "_trailer", so car "sedan" requests
            // "sedan_trailer.txt".
            trailerDataRequest = new WWW(levelURL + instance.GetTrailerFileName(carName) + ".txt");
            yield return trailerDataRequest;
        }

        // Only the car request's error decides the outcome: the callback gets null on success and
        // a message otherwise, and a failed trailer request keeps whatever trailer text was cached
        // before.
        if (string.IsNullOrEmpty(dataRequest.error))
        {
            settingsData = dataRequest.text;

            if (GameManager.Instance.Trailer != null && string.IsNullOrEmpty(trailerDataRequest.error))
            {
                settingsDataTrailer = trailerDataRequest.text;
            }

            downloadCallback(null);
        }
        else
        {
            downloadCallback("CAR SETTING\nNOT FOUND");
        }
    }
}
