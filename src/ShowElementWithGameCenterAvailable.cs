/*
 * Activates its game object when the leaderboard manager reports leaderboards available, or does
 * the reverse when stateWithGameCenter is false. The first check waits for application
 * initialization through a self-removing Init handler. Later enables recheck only once
 * initialization is done.
 */
using UnityEngine;

public class ShowElementWithGameCenterAvailable : MonoBehaviour
{
    public bool stateWithGameCenter = true;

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
        // This covers destruction that happens before initialization has fired.
        ApplicationInitialization.InitializedEvent -= Init;
    }

    private void Init()
    {
        ApplicationInitialization.InitializedEvent -= Init;
        SetState();
    }

    private void SetState()
    {
        SetState(LeaderboardManager.Instance.IsLeaderboardsAvailable());
    }

    private void SetState(bool elementState)
    {
        if (elementState)
        {
            gameObject.SetActive(stateWithGameCenter);
        }
        else
        {
            gameObject.SetActive(!stateWithGameCenter);
        }
    }

}
