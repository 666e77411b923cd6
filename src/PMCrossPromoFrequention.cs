/// <summary>
/// Display frequency. once_per_specified_time is -1, set apart from the fixed rates 1 to 3.
/// </summary>
public enum PMCrossPromoFrequention
{
    once_per_specified_time = -1,
    everytime = 1,
    once_per_hour = 2,
    once_per_day = 3
}
