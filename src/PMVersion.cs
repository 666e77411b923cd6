/// <summary>
/// Both values are constants, so any code using them copies the values in when it is built.
/// </summary>
public class PMVersion
{
	public const string Version = "2.74.2";
	public const bool IsDevelopment = false;
}
