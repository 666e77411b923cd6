/*
 * Shows or hides its own GameObject by Facebook-like status. When the like offer is disabled or
 * the user has liked, active becomes stateWithFacebookLiked, and otherwise its opposite. This is
 * re-evaluated on every enable, when application initialization finishes and when a like is
 * reported.
 */
using UnityEngine;

public class ShowElementWithFacebookLiked : MonoBehaviour {

    //True if the menu will be shown when the user has liked us on facebook
    public bool stateWithFacebookLiked = false;
    
	void Awake () {
        ApplicationInitialization.InitializedEvent += SetState;
        PluginAgents.SocialAgent.FacebookLiked += OnFacebookLiked;
    }

    void OnEnable () {
        SetState();
    }

    void OnDestroy () {
        ApplicationInitialization.InitializedEvent -= SetState;
        PluginAgents.SocialAgent.FacebookLiked -= OnFacebookLiked;
    }

    void OnFacebookLiked () {
        SetState();
    }
    
    void SetState () {
        if (! PluginAgents.SocialAgent.IsFacebookBribeEnabled() || PluginAgents.SocialAgent.IsFacebookLiked()) {
            this.gameObject.SetActive(stateWithFacebookLiked);

        } else {
            this.gameObject.SetActive(! stateWithFacebookLiked);
        }
    }
}
