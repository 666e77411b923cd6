/*
 * Stores a switch button's on/off state as a remote float preference and applies it as an integer
 * audio volume. Awake loads the stored value as the default, Start applies it, and toggles and
 * level loads reapply it.
 */
using UnityEngine;
using ParkingGame.Gameplay;
using ParkingGame;

public class FloatPrefSwitchButtonCommand : SwitchButtonCommand {
    public PrefNames pref;

    protected override void Awake () {
        base.Awake();

        // Any stored value other than 0 counts as on; the current default, converted to an int, is
        // the fallback.
        button.defaultState = (PluginAgents.RemotePrefsAgent.GetFloat(pref.ToString(), Util.BoolToInt(button.defaultState)) == 0) ? false : true;

    }

    private void Start () {
        // The saved value goes to its resource at once.
        SetValue(button.defaultState);

        if (GameManager.Instance != null) {
            GameManager.Instance.LevelLoaded += HandleLevelLoaded;
        }
    }

    void HandleLevelLoaded () {
        SetValue(button.State);
    }

    protected virtual void SetValue (bool val) {
        //set value depending on the resource
        AudioManager.Instance.ChangeVolume(pref, Util.BoolToInt(val));
    }

    protected override void HandleButtonStateChange (bool obj, SwitchButton button) {
        base.HandleButtonStateChange(obj, button);

        PluginAgents.RemotePrefsAgent.SetFloat(pref.ToString(), Util.BoolToInt(obj));
        SetValue(obj);
    }
}
