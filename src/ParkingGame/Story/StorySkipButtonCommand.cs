/*
 * Skip button: after the base press handling, asks the shared StoryManager instance to skip the
 * dialog.
 */
using UnityEngine;
using UnityEngine.UI;
using ParkingGame.Story;

namespace ParkingGame.Story {
public class StorySkipButtonCommand : ButtonCommand
{
    protected override void HandlePressed( Button button ) {
        base.HandlePressed( button );
        StoryManager.Instance.SkipDialog();
    }
}
}
