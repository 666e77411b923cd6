/*
 * Shared Facebook layer types: callback delegates, HTTP, action and share dialog enums, and result
 * interfaces that all extend IResult, so one generic delegate can deliver any of them. Request
 * handling, scheduling, Android static calls and platform handlers are declared as interfaces. For
 * Gameroom and mobile, a raw-string callback interface is paired with one that takes
 * ResultContainer values.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Facebook.Unity
{
    /// <summary>
    /// The IResult constraint limits T to IResult or its derived types, so every callback can read
    /// Error, RawResult and Cancelled whatever T is.
    /// </summary>
    public delegate void FacebookDelegate<T>(T result) where T : IResult;

    internal enum FacebookUnityPlatform
    {
        Unknown = 0,
        Android = 1,
        IOS = 2,
        WebGL = 3,
        Gameroom = 4
    }

    public delegate void HideUnityDelegate(bool isUnityShown);

    public delegate void InitDelegate();

    public enum HttpMethod
    {
        GET = 0,
        POST = 1,
        DELETE = 2
    }

    public enum OGActionType
    {
        SEND = 0,
        ASKFOR = 1,
        TURN = 2
    }

    public enum ShareDialogMode
    {
        AUTOMATIC = 0,
        NATIVE = 1,
        WEB = 2,
        FEED = 3
    }

    /// <summary>
    /// Base contract for every callback result: Error and Cancelled report the outcome, and
    /// RawResult keeps the response string.
    /// </summary>
    public interface IResult
    {
        string Error { get; }

        IDictionary<string, object> ResultDictionary { get; }

        string RawResult { get; }

        bool Cancelled { get; }
    }

    public interface IAccessTokenRefreshResult : IResult
    {
        AccessToken AccessToken { get; }
    }

    public interface IAppLinkResult : IResult
    {
        string Url { get; }

        string TargetUrl { get; }

        string Ref { get; }

        IDictionary<string, object> Extras { get; }
    }

    public interface IAppRequestResult : IResult
    {
        string RequestID { get; }

        IEnumerable<string> To { get; }
    }

    public interface IGraphResult : IResult
    {
        IList<object> ResultList { get; }

        Texture2D Texture { get; }
    }

    public interface IGroupCreateResult : IResult
    {
        string GroupId { get; }
    }

    public interface IHasLicenseResult : IResult
    {
        bool HasLicense { get; }
    }

    internal interface IInternalResult : IResult
    {
        string CallbackId { get; }
    }

    public interface ILoginResult : IResult
    {
        AccessToken AccessToken { get; }
    }

    public interface IPayResult : IResult
    {
        long ErrorCode { get; }
    }

    public interface IShareResult : IResult
    {
        string PostId { get; }
    }

    /// <summary>
    /// Both overloads default their third and fourth parameters. A call with only url and method,
    /// or with a bare null third argument, cannot choose between them, so callers pass a typed form
    /// or name the parameter.
    /// </summary>
    public interface IAsyncRequestStringHandler
    {
        void Request(Uri url, HttpMethod method, WWWForm query = null, FacebookDelegate<IGraphResult> callback = null);

        void Request(Uri url, HttpMethod method, IDictionary<string, string> formData = null, FacebookDelegate<IGraphResult> callback = null);
    }

    internal interface IAsyncRequestStringWrapper
    {
        void Request(Uri url, HttpMethod method, WWWForm query = null, FacebookDelegate<IGraphResult> callback = null);

        void Request(Uri url, HttpMethod method, IDictionary<string, string> formData = null, FacebookDelegate<IGraphResult> callback = null);
    }

    internal interface IFacebookScheduler
    {
        void Schedule(Action action, long delay = 0);
    }

    /// <summary>
    /// Returns an IFacebookScheduler, so callers can get a scheduler without naming a concrete
    /// type.
    /// </summary>
    internal interface IFacebookSchedulerFactory
    {
        IFacebookScheduler GetInstance();
    }
}

namespace Facebook.Unity.Gameroom
{
    internal interface IGameroomFacebook : IPayFacebook, IFacebook
    {
        void PayPremium(FacebookDelegate<IPayResult> callback);

        void HasLicense(FacebookDelegate<IHasLicenseResult> callback);
    }

    /// <summary>
    /// Combines the Gameroom API with result handling and adds pipe polling.
    /// HaveReceivedPipeResponse reports whether a response has arrived, and GetPipeResponse fetches
    /// one by callback id.
    /// </summary>
    internal interface IGameroomFacebookImplementation : IGameroomFacebook, IGameroomFacebookResultHandler, IPayFacebook, IFacebook, IFacebookResultHandler
    {
        bool HaveReceivedPipeResponse();

        string GetPipeResponse(string callbackId);
    }
}

namespace Facebook.Unity.Mobile
{
    /// <summary>
    /// Mirrors IMobileFacebookResultHandler method for method, but each method receives a raw
    /// string message instead of a ResultContainer.
    /// </summary>
    internal interface IMobileFacebookCallbackHandler : IFacebookCallbackHandler
    {
        void OnAppInviteComplete(string message);

        void OnFetchDeferredAppLinkComplete(string message);

        void OnRefreshCurrentAccessTokenComplete(string message);
    }

    internal interface IMobileFacebookResultHandler : IFacebookResultHandler
    {
        void OnAppInviteComplete(ResultContainer resultContainer);

        void OnFetchDeferredAppLinkComplete(ResultContainer resultContainer);

        void OnRefreshCurrentAccessTokenComplete(ResultContainer resultContainer);
    }
}

namespace Facebook.Unity.Mobile.Android
{
    /// <summary>
    /// The generic CallStatic takes no arguments and returns a T. The void overload passes any
    /// number of arguments through params.
    /// </summary>
    internal interface IAndroidWrapper
    {
        T CallStatic<T>(string methodName);

        void CallStatic(string methodName, params object[] args);
    }
}
