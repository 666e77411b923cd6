/// <summary>
/// Game phase written by SetGameState and read back by GetGameState.
/// </summary>
public enum PMGameState
{
    gameplay = 0,
    main_menu = 1,
    store = 2
}
