/// <summary>
/// Two argumentless events a component raises to disable touches and to enable them again.
/// </summary>
public interface ITouchesDisablingPossible
{
    event AdAction TouchesEnableEvent;
    event AdAction TouchesDisableEvent;
}
