/// <summary>
/// Menu window kinds: normal, popup or independent; normal is the default.
/// </summary>
public enum MenuWindowType
{
    NormalWindow = 0,
    PopupWindow = 1,
    IndependentWindow = 2
}
