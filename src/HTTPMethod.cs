/// <summary>
/// HTTP verbs: GET is 0 and the default, POST is 1.
/// </summary>
public enum HTTPMethod
{
	GET,
	POST
}
