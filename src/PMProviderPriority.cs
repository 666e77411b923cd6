/// <summary>
/// When a provider starts: at start, when idle, on demand or never.
/// </summary>
public enum PMProviderPriority
{
    on_start = 0,
    on_idle = 1,
    on_demand = 2,
    never = 3
}
