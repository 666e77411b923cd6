/*
 * Allows an action only once every N calls, where N is a remote parameter with a local default and
 * the call count is kept in remote prefs under the pref name.
 */
using UnityEngine;

public class IntervalAction
{
    public IntervalAction(PrefNamesInt prefName, RemoteParamName remoteParam, int defaultInterval)
    {
        this.IntervalPrefName = prefName.ToString();
        RemoteParamName = remoteParam;
        DefaultInterval = defaultInterval;
    }

    public string IntervalPrefName
    {
        get; private set;
    }

    public int DefaultInterval
    {
        get; private set;
    }

    public RemoteParamName RemoteParamName
    {
        get; private set;
    }

    /// <summary>
    /// Returns true if an interval has passed since the last action was sent
    /// </summary>
    public bool CanDoAction()
    {
        // Each call counts as an attempt, so the stored count rises even when false is returned.
        int actionCount = PluginAgents.RemotePrefsAgent.GetInt(IntervalPrefName);
        actionCount++;
        PluginAgents.RemotePrefsAgent.SetInt(IntervalPrefName, actionCount);

        int? remoteInt = PluginManagerUtil.GetRemoteParameterInt(RemoteParamName, DefaultInterval);

        // A remote value of 0 or less blocks the action every time, while a null value lets it run
        // on every call. With interval 3 and a stored count of 0, calls one and two return false
        // and call three returns true and resets the count.
        if ((remoteInt <= 0)
            || (remoteInt != null && actionCount < remoteInt))
        {
            return false;
        }

        this.Reset();
        return true;
    }

    public void Reset()
    {
        PluginAgents.RemotePrefsAgent.SetInt(IntervalPrefName, 0);
    }

    public void DecrementActionCount()
    {
        int actionCount = PluginAgents.RemotePrefsAgent.GetInt(IntervalPrefName);
        actionCount--;
        PluginAgents.RemotePrefsAgent.SetInt(IntervalPrefName, actionCount);
    }
}
