/*
 * Button command that starts a rewind on the recorder after the base press handling.
 */
using UnityEngine;
using UnityEngine.UI;

public class StartRewindCommand : ButtonCommand
{
	protected override void HandlePressed(Button button)
    {
        base.HandlePressed(button);
        GameStateRecorder.Instance.StartRewind();
    }
}
