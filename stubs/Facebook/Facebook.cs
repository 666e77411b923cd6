// Stand-in for the Facebook SDK for Unity: the types the game's Facebook layer names as bases, parameters and return types.
namespace Facebook.Unity
{
    /// <summary>A Facebook access token.</summary>
    public class AccessToken
    {
    }

    /// <summary>The raw result of a Facebook call, as handed to result handlers.</summary>
    public class ResultContainer
    {
    }

    public interface IFacebook
    {
    }

    public interface IPayFacebook
    {
    }

    public interface IFacebookResultHandler
    {
    }

    public interface IFacebookCallbackHandler
    {
    }
}

namespace Facebook.Unity.Gameroom
{
    public interface IGameroomFacebookResultHandler
    {
    }
}
