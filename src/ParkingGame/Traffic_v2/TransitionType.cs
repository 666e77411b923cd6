namespace ParkingGame.Traffic_v2
{
	/// <summary>
	/// Shape of the path between two points.
	/// </summary>
	public enum TransitionType
	{
		Line,
		CurveBezier2, // 2 control points
		CurveBezier3 // 3 control points
	}
}
