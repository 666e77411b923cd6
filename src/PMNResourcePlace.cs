/// <summary>
/// Where a resource is read from: a Unity resource, a normal file or a URL.
/// </summary>
public enum PMNResourcePlace
{
    unity_resource = 0,
    normal_file = 1,
    url = 2
}
