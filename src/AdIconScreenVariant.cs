/// <summary>
/// Screen aspect choices for ad icons; Aspect_Any, value zero, is the default.
/// </summary>
public enum AdIconScreenVariant  {
	Aspect_Any,
	Aspect_16x9,
	Aspect_4x3
}
