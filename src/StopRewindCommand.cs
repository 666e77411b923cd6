/*
 * Button command that stops rewinding with the stopMethod chosen on this component, after the base
 * press handling.
 */
using UnityEngine;
using UnityEngine.UI;

public class StopRewindCommand : ButtonCommand
{
    public GameStateRecorder.StopRewindMethod stopMethod;

	protected override void HandlePressed(Button button)
    {
        base.HandlePressed(button);
        GameStateRecorder.Instance.StopRewind(stopMethod);
    }
}
