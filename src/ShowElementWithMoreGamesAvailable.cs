/*
 * Activates its game object when AdManager reports more games available, or does the reverse when
 * stateWithMoreGames is false. Awake either runs Init now or subscribes it, Init unsubscribes
 * itself, and OnEnable rechecks only after initialization.
 */
using UnityEngine;

public class ShowElementWithMoreGamesAvailable : MonoBehaviour
{
    public bool stateWithMoreGames = true;

    private void Awake()
    {
        if (ApplicationInitialization.IsInitialized)
        {
            Init();
        }
        else
        {
            ApplicationInitialization.InitializedEvent += Init;
        }
    }

    private void OnEnable()
    {
        if (ApplicationInitialization.IsInitialized)
        {
            SetState();
        }
    }

    private void OnDestroy()
    {
        // This is needed when the object is destroyed before initialization fires.
        ApplicationInitialization.InitializedEvent -= Init;
    }

    private void Init()
    {
        ApplicationInitialization.InitializedEvent -= Init;
        SetState();
    }

    private void SetState()
    {
        SetState(AdManager.IsMoreGamesAvailable());
    }

    private void SetState(bool elementState)
    {
        if (elementState)
        {
            gameObject.SetActive(stateWithMoreGames);
        }
        else
        {
            gameObject.SetActive(!stateWithMoreGames);
        }
    }

}
