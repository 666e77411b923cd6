/// <summary>
/// Activity tied to a plugin tag, which the tracker matches when stopping by type and tag; its
/// cached text is the type followed by the tag.
/// </summary>
public class PMPluginActivity : PMActivity
{
    protected string pluginTag;

    public PMPluginActivity(PMActivityType activityType, string pluginTag)
        : base(activityType)
    {
        this.pluginTag = pluginTag;
    }

    public string PluginTag
    {
        get { return pluginTag; }
    }

    public override string ToString()
    {
        if (toStringValue == null)
        {
            toStringValue = activityType.ToString() + " " + pluginTag;
        }
        return toStringValue;
    }
}
