using ParkingGame;
using ParkingGame.Gameplay;

public class OpenUnlockLevelMenu : ButtonCommand
{
  public bool autoLoadLevel = true;

  protected override void HandlePressed(Button button)
  {
    base.HandlePressed(button);
    // The level number passed is LevelIndex + 2, one higher than the LevelIndex + 1 that SkipLevel
    // unlocks.
    UnlockLevel.Instance.OpenMenu(GameManager.Instance.LevelIndex + 2, autoLoadLevel);
  }
}
