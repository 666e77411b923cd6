/// <summary>
/// Direction as a sign: casting to int gives +1 or -1.
/// </summary>
public enum Direction
{
	Increasing = 1,
	Decreasing = -1
}
