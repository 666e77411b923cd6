/// <summary>
/// Control-surface pivots: left and right aileron, rudder and stabilator.
/// </summary>
public enum ModelPivotType
{
    PivotLAileron = 0,
    PivotRAileron = 1,
    PivotRudder = 2,
    PivotStabilator = 3
}
