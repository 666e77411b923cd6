/*
 * Runs a level start countdown. When the vehicle loads, it finds the Car, blocks driving and shows
 * the red lights and frames. When the level loads, it restarts a coroutine that clears one red
 * light per second, turns the lights green and lets the car drive. After one more second it hides
 * the frames and text. Handlers subscribe to GameManager events in Awake and unsubscribe in
 * OnDestroy.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using ParkingGame;
using ParkingGame.Gameplay;

public class DelayStart : MonoBehaviour
{

    public int timeToStart = 3;
    public exSpriteFont number;
    Color greenCol = new Color(0f,1f,0f);
    Color redCol = new Color(1f,0f,0f);
    public GameObject[] GreenLights;
    public GameObject[] RedLights;
    public GameObject[] LightFrames;

    Car car;

    void Awake()
    {
        GameManager.Instance.VehicleLoaded += HandleVehicleLoaded;
        GameManager.Instance.LevelLoaded += HandleLevelLoaded;

        number.text = string.Empty;
    }

    void HandleLevelLoaded()
    {
        // Stopping by name first means a repeated level load cannot run two countdowns at once.
        StopCoroutine("WaitForStart");
        StartCoroutine("WaitForStart");
    }

    void HandleVehicleLoaded()
    {

        // This searches the scene, so the Car must exist when VehicleLoaded fires.
        car = FindObjectOfType(typeof(Car)) as Car;
        car.CanDrive = false;

        foreach (GameObject GO in RedLights)
        {
            GO.SetActive(true);
        }

        foreach (GameObject GO in GreenLights)
        {
            GO.SetActive(false);
        }

        foreach (GameObject GO in LightFrames)
        {
            GO.SetActive(true);
        }

    }

    void OnDestroy()
    {
        if(GameManager.Instance)
        {
            GameManager.Instance.VehicleLoaded -= HandleVehicleLoaded;
            GameManager.Instance.LevelLoaded -= HandleLevelLoaded;
        }
    }

    IEnumerator WaitForStart()
    {
        number.topColor = redCol;
        number.botColor = redCol;

        yield return new WaitForSeconds(1);

        // Index i-1 clears lights from last to first: with timeToStart 3 it clears RedLights[2],
        // [1], then [0]. RedLights needs at least timeToStart entries.
        for (int i = timeToStart; i > 0; i--)
        {
            number.text = i.ToString();

            RedLights[i - 1].SetActive(false);

            yield return new WaitForSeconds(1);
        }

        number.topColor = greenCol;
        number.botColor = greenCol;

        number.text = "GO!";
        // Exactly three green lights and three frames are indexed here.
        GreenLights[0].SetActive(true);
        GreenLights[1].SetActive(true);
        GreenLights[2].SetActive(true);

        // car is set in HandleVehicleLoaded, so the vehicle must load before the countdown ends.
        car.CanDrive = true;

        Debug.Log(car.Drivetrain.gear);

        yield return new WaitForSeconds(1);

        LightFrames[0].SetActive(false);
        LightFrames[1].SetActive(false);
        LightFrames[2].SetActive(false);

        number.text = string.Empty;
    }
}
