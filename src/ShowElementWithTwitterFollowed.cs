/*
 * Toggles its own GameObject from Twitter-follow status. If the follow offer is off or the user
 * already follows, active becomes stateWithTwitterFollowed, and otherwise its negation. SetState
 * reruns on each enable, at the end of application initialization and whenever a follow is
 * reported.
 */
using UnityEngine;

public class ShowElementWithTwitterFollowed : MonoBehaviour {

    //True if the menu will be shown when the user has followed us on twitter
    public bool stateWithTwitterFollowed = false;
    
	void Awake () {
        ApplicationInitialization.InitializedEvent += SetState;
        PluginAgents.SocialAgent.TwitterFollowed += OnTwitterFollowed;
    }

    void OnEnable () {
        SetState();
    }

    void OnDestroy () {
        ApplicationInitialization.InitializedEvent -= SetState;
        PluginAgents.SocialAgent.TwitterFollowed -= OnTwitterFollowed;
    }

    void OnTwitterFollowed () {
        SetState();
    }
    
    void SetState () {
        if (! PluginAgents.SocialAgent.IsTwitterBribeEnabled() || PluginAgents.SocialAgent.IsTwitterFollowed()) {
            this.gameObject.SetActive(stateWithTwitterFollowed);

        } else {
            this.gameObject.SetActive(! stateWithTwitterFollowed);
        }
    }
}
