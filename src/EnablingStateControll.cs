/*
 * Shows one GameObject per state: each change deactivates every entry in states, then activates
 * states[State].
 */
using UnityEngine;

public class EnablingStateControll : StateControll
{
    public GameObject[] states;

    protected override void OnStateChange()
    {
        HideStates();

        states[State].SetActive(true);

        base.OnStateChange();
    }

    private void HideStates() {
        foreach (GameObject state in states) {
            state.SetActive(false);
        }
    }
}
