/// <summary>
/// After base press handling, requests a Facebook like through SocialAgent.
/// </summary>
public class FacebookLikeCommand : ButtonCommand {
    protected override void HandlePressed (Button button)
    {
        base.HandlePressed (button);
        PluginAgents.SocialAgent.LikeFacebook();
    }
}
