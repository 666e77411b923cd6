/*
 * Persists an integer control state as a remote int preference. Awake loads the stored value as
 * the control's default, and each state change saves the new value. SetValue, which is empty here
 * for subclasses to fill, is called on state changes and on level loads.
 */
using UnityEngine;
using ParkingGame.Gameplay;

public class PrefStateControlCommand : StateControlCommand {

    public PrefNamesInt pref;

    protected override void Awake () {
        base.Awake();

        controll.defaultState = PluginAgents.RemotePrefsAgent.GetInt(pref.ToString(), controll.defaultState);

        if (GameManager.Instance != null) {
            GameManager.Instance.LevelLoaded += HandleLevelLoaded;
        }
    }

    void HandleLevelLoaded () {
        SetValue(controll.State);
    }

    protected virtual void SetValue (int val) {
        //set value depending on the resource
    }

    protected override void HandleControllStateChange (int state, int lastState) {
        base.HandleControllStateChange(state, lastState);
        
        PluginAgents.RemotePrefsAgent.SetInt(pref.ToString(), state);
        SetValue(state);
    }
}
