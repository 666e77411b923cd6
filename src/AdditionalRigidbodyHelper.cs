/*
 * Wakes every sleeping Rigidbody in this object's hierarchy each time the GameManager reports a
 * level load. The bodies are gathered once in Awake, and the handler is removed in OnDestroy.
 */
using ParkingGame.Gameplay;
using UnityEngine;

public class AdditionalRigidbodyHelper : MonoBehaviour {

    private Rigidbody[] rigidbodies;

    private void Awake()
    {
        // The array is fixed at Awake, so bodies added as children later are never woken.
        // GetComponentsInChildren also includes a Rigidbody on this object itself.
        rigidbodies = GetComponentsInChildren<Rigidbody>();
        GameManager.Instance.LevelLoaded += HandleLevelLoaded;
    }

    private void OnDestroy()
    {
        if (GameManager.Instance != null)
        {
            GameManager.Instance.LevelLoaded -= HandleLevelLoaded;
        }
    }

    private void HandleLevelLoaded()
    {
        for (int i = 0; i < rigidbodies.Length; i++)
        {
            if (rigidbodies[i].IsSleeping())
            {
                rigidbodies[i].WakeUp();
            }
        }
    }
}
