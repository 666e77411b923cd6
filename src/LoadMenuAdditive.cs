/*
 * Loads the game scene additively, alongside the current scene, when this component starts.
 */
using UnityEngine;
using ParkingGame.Gameplay;

public class LoadMenuAdditive : MonoBehaviour
{
    void Start()
    {
        UnitySceneManager.LoadUnitySceneAdditive(UnitySceneManager.GameSceneName);
    }
}
