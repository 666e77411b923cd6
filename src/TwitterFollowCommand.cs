/// <summary>
/// After base press handling, requests a Twitter follow through SocialAgent.
/// </summary>
public class TwitterFollowCommand : ButtonCommand {
    protected override void HandlePressed (Button button)
    {
        base.HandlePressed (button);
        PluginAgents.SocialAgent.FollowTwitter();
    }
}
