/// <summary>
/// Facebook profile image sizes; large is 0 and therefore the default value.
/// </summary>
public enum FacebookProfileImageSize
{
	large = 0,
	normal = 1,
	small = 2,
	square = 3
}
