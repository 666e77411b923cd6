/// <summary>
/// Facebook user id and name, carried by FacebookLoginCompletedEvent.
/// </summary>
public struct PMFacebookInfo
{
    public string id;
    public string name;
}
