/// <summary>
/// Feature keys queried by IsFunctionalityEnable and IsFunctionalityEnableInReview.
/// </summary>
public enum PMFunctionality
{
    banners = 0,
    interestitials = 1,
    videos = 2,
    more_games = 3,
    offer_walls = 4,
    interactive_icons = 5,
    game_center = 6,
    facebook = 7
}
