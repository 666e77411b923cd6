/// <summary>
/// Icon placement for each scene menu, numbered 2 to 5; 0 and 1 have no name.
/// </summary>
public enum IconPlacementVariant
{
    CommonSceneLevelsMenu = 2,
    MenuScenePlayMenu = 3,
    GameSceneEndGameMenu = 4,
    MenuSceneGarageMenu = 5
}
