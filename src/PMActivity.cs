/// <summary>
/// Base for a tracked activity. Each instance takes the next number from a static counter as its
/// id, keeps its activity type, and caches the type's text on the first ToString call.
/// </summary>
public abstract class PMActivity
{
    private static int idEmitter = 0;

    protected PMActivityType activityType;
    protected int activityId;
    protected string toStringValue;

    public PMActivity(PMActivityType activityType)
    {
        this.activityType = activityType;
        this.activityId = idEmitter;
        idEmitter++;
    }

    public PMActivityType ActivityType
    {
        get { return activityType; }
    }

    public int ActivityId
    {
        get { return activityId; }
    }

    public override string ToString()
    {
        if (toStringValue == null)
        {
            toStringValue = activityType.ToString();
        }
        return toStringValue;
    }
}
