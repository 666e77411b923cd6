/*
 * Runs a redeem-a-code flow and a profile upload/download through one GameObject that hosts the
 * coroutines, and reports every outcome through static events. InitIfDoesntExist must run first;
 * until then the static entry points do nothing. Redeeming goes from getRewardForCode to a native
 * prompt, then PromptFinnished, then GetRewardFromServer, which signs the request with an hourly
 * MD5 token and raises a success event per integer reward or a failure event with a code. Profile
 * calls POST form data to read or write endpoints, each with its own remote-parameter URL and key,
 * and parse a JSON reply carrying a Success flag.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

public class PMRewardForCode : MonoBehaviour {
    /// <summary>
    /// Singleton that the static API forwards to; it is assigned only in InitIfDoesntExist and
    /// stays null until then.
    /// </summary>
    private static PMRewardForCode instance = null;

    /// <summary>
    /// The reward and profile server, from the setting PM_REWARD_SERVER (an address on this machine);
    /// the remote parameters PM_REWARD_URL, PM_GET_PRO_URL and PM_SEND_PRO_URL still take precedence.
    /// </summary>
    public static string server = Environment.GetEnvironmentVariable("PM_REWARD_SERVER") ?? "http://127.0.0.1";
    /// <summary>
    /// Failure events carry a short code: the server's Error string, or one set here such as
    /// UNDEFINED ERROR, WWW ERROR or SERVICE_NOT_WORK.
    /// </summary>
    public static event AdActionString FailToGetRewardEvent;
    public static event AdActionString FailToSendProfileEvent;
    public static event AdActionString FailToGetProfileEvent;
    /// <summary>
    /// Raised once per reward entry whose value parses as an int, so one redeemed code can raise it
    /// several times.
    /// </summary>
    public static event AdAction<string, int> GetRewardSuccessEvent;
    public static event AdAction<string> GetProfileSuccessEvent;
    public static event AdAction<string> SendProfileSuccessEvent;

    /// <summary>
    /// Each On* helper checks the event for null before raising it, so an outcome with no
    /// subscribers is simply dropped.
    /// </summary>
    private static void OnFailToGetReward(string failCode) {
        if( FailToGetRewardEvent != null )
            FailToGetRewardEvent( failCode );
    }

    private static void OnGetRewardSuccess(string rewardType, int count) {
        if (BRANODEX.Utils.PMLogger.DEBUG)
            BRANODEX.Utils.PMLogger.Log("PMRewardForCode : OnGetRewardSuccess : "+rewardType+" : "+count );
        if( GetRewardSuccessEvent != null )
            GetRewardSuccessEvent( rewardType, count );
    }

    private static void OnFailToSendProfile(string failCode) {
        if (FailToSendProfileEvent != null)
            FailToSendProfileEvent(failCode);
    }

    private static void OnGetProfileSuccess(string profile) {
        if (BRANODEX.Utils.PMLogger.DEBUG)
            BRANODEX.Utils.PMLogger.Log("PMRewardForCode : OnGetProfileSuccess : " + profile);
        if (GetProfileSuccessEvent != null) {
            GetProfileSuccessEvent(profile);
        }
    }

    private static void OnFailToGetProfile(string failCode) {
        if (FailToGetProfileEvent != null)
            FailToGetProfileEvent(failCode);
    }

    private static void OnSendProfileSuccess(string code) {
        if (BRANODEX.Utils.PMLogger.DEBUG)
            BRANODEX.Utils.PMLogger.Log("PMRewardForCode : OnSendProfileSuccess : " + code);

        if (SendProfileSuccessEvent != null) {
            SendProfileSuccessEvent(code);
        }

    }

    /// <summary>
    /// Creates the host object once; later calls are ignored, even with a different parent. A null
    /// parent leaves the object at the scene root.
    /// </summary>
    public static void InitIfDoesntExist(Transform parent) {
        if (instance == null) {
            GameObject go = new GameObject("RewardForCode", typeof(PMRewardForCode));
            instance = go.GetComponent(typeof(PMRewardForCode)) as PMRewardForCode;
            if (parent != null)
                instance.transform.parent = parent;
        }
    }

    /// <summary>
    /// Like the other static entry points, does nothing before InitIfDoesntExist has run, so
    /// callers get no event at all in that case.
    /// </summary>
    public static void GetRewardForCode() {
        if( instance != null )
            instance.getRewardForCode();
    }

    public static void SendProfile(string profile) {
        if( instance != null )
            instance.StartCoroutine(instance.SendProfileCoroutine(profile));
    }

    public static void GetProfile(string code) {
        if (instance != null)
            instance.StartCoroutine(instance.GetProfileCoroutine(code));
    }

    /// <summary>
    /// Downloads a profile by its code: POSTs datapoint=&lt;code&gt; to the read endpoint and
    /// raises GetProfileSuccessEvent with the reply's contents value, or FailToGetProfileEvent.
    /// </summary>
    IEnumerator GetProfileCoroutine(string code) {
        string url = server + "/GameProfiles/Profile/read";
        // A non-empty remote parameter replaces the default URL built from server.
        if (PluginManager.GetRemoteParameter("PM_GET_PRO_URL") != string.Empty)
            url = PluginManager.GetRemoteParameter("PM_GET_PRO_URL");

        // Token base from local time fields joined by dashes without zero padding, so hour 9 ends
        // in -9 rather than -09; the token and signature change every hour.
        string day = DateTime.Now.Year + "-" + DateTime.Now.Month + "-" + DateTime.Now.Day + "-" + DateTime.Now.Hour;

        string prvkey = "YOUR_PRIVATE_KEY";
        if (PluginManager.GetRemoteParameter("PM_GET_PRO_PRIVKEY") != string.Empty)
            prvkey = PluginManager.GetRemoteParameter("PM_GET_PRO_PRIVKEY");
        // The signature r is the lowercase hex MD5 of key, an underscore and t; for example key K
        // and token T hash the ASCII text K_T.
        url = url + "?t=" + day + "&r=" + MD5(prvkey + "_" + day);

        string rawText = "datapoint=" + code;
        byte[] rawData = System.Text.Encoding.ASCII.GetBytes(rawText);

        // Passing a body makes WWW send a POST rather than a GET.
        WWW www = new WWW(url, rawData);
        yield return www;

        // A transport error or any non-empty error string skips parsing and reports UNDEFINED
        // ERROR.
        if (www.isDone && string.IsNullOrEmpty(www.error)) {
            try {
                // Any exception while parsing or casting, such as a Success value that is not a
                // bool, is caught below and reported as WWW ERROR.
                Dictionary<string, object> dict = MiniJSON.Json.Deserialize(www.text) as Dictionary<string, object>;
                // A reply without a Success key fails even if it has contents; Success true still
                // needs a contents key to count as success.
                if (dict.ContainsKey("Success")) {
                    if (!(bool)dict["Success"]) {
                        OnFailToGetProfile(dict["Error"].ToString());
                        yield break;
                    }
                }
                else {
                    OnFailToGetProfile("UNDEFINED ERROR");
                    yield break;
                }

                if (dict.ContainsKey("contents")) {
                    OnGetProfileSuccess(dict["contents"].ToString());
                }
                else {
                    OnFailToGetProfile("UNDEFINED ERROR");
                }
            }
            catch (Exception ex) {
                Debug.Log("OnFailToGetProfile ERROR while parsing application ");
                Debug.Log(ex.StackTrace);
                OnFailToGetProfile("WWW ERROR");
            }
        }
        else {
            OnFailToGetProfile("UNDEFINED ERROR");
        }
    }

    /// <summary>
    /// Uploads a profile: URL-escapes it, POSTs contents=&lt;escaped&gt; to the write endpoint and,
    /// on success, raises SendProfileSuccessEvent with the datapoint value from the reply.
    /// </summary>
    IEnumerator SendProfileCoroutine(string profile) {
        string url = server + "/GameProfiles/Profile/write";
        if (PluginManager.GetRemoteParameter("PM_SEND_PRO_URL") != string.Empty)
            url = PluginManager.GetRemoteParameter("PM_SEND_PRO_URL");

        string day = DateTime.Now.Year + "-" + DateTime.Now.Month + "-" + DateTime.Now.Day + "-" + DateTime.Now.Hour;

        string prvkey = "YOUR_PRIVATE_KEY";
        if (PluginManager.GetRemoteParameter("PM_SEND_PRO_PRIVKEY") != string.Empty)
            prvkey = PluginManager.GetRemoteParameter("PM_SEND_PRO_PRIVKEY");
        url = url + "?t=" + day + "&r=" + MD5(prvkey + "_" + day);

        // Escaping first keeps &, = and non-ASCII characters in the profile from breaking the form
        // body or being lost in the ASCII conversion.
        profile = WWW.EscapeURL(profile);
        string rawText = "contents=" + profile;
        byte[] rawData = System.Text.Encoding.ASCII.GetBytes(rawText);

        WWW www = new WWW(url, rawData);
        yield return www;
        if (www.isDone && string.IsNullOrEmpty(www.error)) {
            try {
                Dictionary<string, object> dict = MiniJSON.Json.Deserialize(www.text) as Dictionary<string, object>;
                // Unlike the read path, a missing Success key is tolerated: a datapoint alone is
                // enough, and only Success false or a missing datapoint counts as failure.
                if (dict.ContainsKey("Success")) {
                    if (!(bool)dict["Success"]) {
                        OnFailToSendProfile(dict["Error"].ToString());
                    }
                    else if (dict.ContainsKey("datapoint")) {
                        OnSendProfileSuccess(dict["datapoint"].ToString());
                    }
                    else {
                        OnFailToSendProfile("UNDEFINED ERROR");
                    }
                }
                else if (dict.ContainsKey("datapoint")) {
                    OnSendProfileSuccess(dict["datapoint"].ToString());
                }
                else {
                    OnFailToSendProfile("UNDEFINED ERROR");
                }
            }
            catch (Exception ex) {
                Debug.Log("Send Profile ERROR while parsing application ");
                Debug.Log(ex.StackTrace);
                OnFailToSendProfile("WWW ERROR");
            }
        }
        else {
            OnFailToSendProfile("UNDEFINED ERROR");

        }
    }

    /// <summary>
    /// Both prompt handlers detach both subscriptions, so a closed prompt leaves nothing attached
    /// for the next one; cancelling only logs and raises no failure event.
    /// </summary>
    void PromptCancelled() {
        PluginManager.PromptCancelledEvent -= PromptCancelled;
        PluginManager.PromptWithOneFieldFinishedEvent -= PromptFinnished;
        if (BRANODEX.Utils.PMLogger.DEBUG)
            BRANODEX.Utils.PMLogger.Log("PMRewardForCode : PromptCancelledEvent");
    }

    void PromptFinnished(string text) {
        PluginManager.PromptCancelledEvent -= PromptCancelled;
        PluginManager.PromptWithOneFieldFinishedEvent -= PromptFinnished;
        if (BRANODEX.Utils.PMLogger.DEBUG)
            BRANODEX.Utils.PMLogger.Log("PMRewardForCode : PromptWithOneFieldFinishedEvent : "+text);
        // Goes through instance, which is this same component when it was created by
        // InitIfDoesntExist.
        instance.GetReward(text);

    }

    /// <summary>
    /// Title and message fall back to built-in text unless their remote parameters are non-empty;
    /// handlers are attached before ShowPrompt so an immediate answer still reaches
    /// PromptFinnished.
    /// </summary>
    void getRewardForCode() {
        if (BRANODEX.Utils.PMLogger.DEBUG)
            BRANODEX.Utils.PMLogger.Log("PMRewardForCode : getRewardForCode");

        string title = "Redeem Code";
        if (PluginManager.GetRemoteParameter("PM_REWARD_TITLE") != string.Empty)
            title = PluginManager.GetRemoteParameter("PM_REWARD_TITLE");

        string pushMessage = "Enter the code to get your reward";
        if (PluginManager.GetRemoteParameter("PM_REWARD_MESSAGE") != string.Empty)
            pushMessage = PluginManager.GetRemoteParameter("PM_REWARD_MESSAGE");

        PluginManager.PromptCancelledEvent += PromptCancelled;
        PluginManager.PromptWithOneFieldFinishedEvent += PromptFinnished;

        PluginManager.ShowPrompt(title, pushMessage, string.Empty, false);
    }

    void GetReward(string code) {
            StartCoroutine(GetRewardFromServer(code));
    }

    /// <summary>
    /// Redeems a code with a GET to &lt;url&gt;/send carrying code, t and r, where r hashes key,
    /// code and token joined by underscores, binding the code into the signature; key K, code ABC
    /// and token T hash K_ABC_T.
    /// </summary>
    IEnumerator GetRewardFromServer(string code) {
        string url = server + "/CodeRewards/Rewards";
        if (PluginManager.GetRemoteParameter("PM_REWARD_URL") != string.Empty)
            url = PluginManager.GetRemoteParameter("PM_REWARD_URL");

        string day = DateTime.Now.Year + "-" + DateTime.Now.Month + "-" + DateTime.Now.Day + "-" + DateTime.Now.Hour;

        string prvkey = "YOUR_PRIVATE_KEY";
        if (PluginManager.GetRemoteParameter("PM_REWARD_PRIVKEY") != string.Empty)
            prvkey = PluginManager.GetRemoteParameter("PM_REWARD_PRIVKEY");
        // The /send suffix is appended even when PM_REWARD_URL overrides the base URL.
        url = url + "/send?code=" + code + "&t=" + day + "&r=" + MD5(prvkey + "_" + code + "_" + day);

        if (BRANODEX.Utils.PMLogger.DEBUG)
            BRANODEX.Utils.PMLogger.Log("PMRewardForCode : GetRewardFromServer : " + url);

        WWW www = new WWW(url);

        // Popups are shown unless the remote parameter is exactly FALSE; the failure events fire
        // either way.
        bool showFailPopup = true;
        if (PluginManager.GetRemoteParameter("PM_REWARD_SHOW_FAIL") == "FALSE")
            showFailPopup = false;

        yield return www;

        if (www.isDone && string.IsNullOrEmpty(www.error)) {
            Debug.Log("PMRewardForCode : GetRewardFromServer : " + www.text);
            try {
                Dictionary<string, object> dict = MiniJSON.Json.Deserialize(www.text) as Dictionary<string, object>;
                if (dict.ContainsKey("Success")) {
                    if (!(bool)dict["Success"]) {
                        // WRONG_CODE and CODE_USED get their own popup text, while every other
                        // Error, including AUTHORIZATION_FAILED and CAMPAIGN_DISABLED, gets the
                        // generic popup through GetRewardFail; in each case the Error string
                        // becomes the fail code.
                        if (dict["Error"].ToString() == "AUTHORIZATION_FAILED") {
                            GetRewardFail("AUTHORIZATION_FAILED",showFailPopup);
                        }
                        else if (dict["Error"].ToString() == "CAMPAIGN_DISABLED") {
                            GetRewardFail("CAMPAIGN_DISABLED", showFailPopup);
                        }
                        else if (dict["Error"].ToString() == "WRONG_CODE") {
                            Debug.LogWarning("WARNING problem with connections to get REWARD ");
                            if (showFailPopup)
                                PluginManager.ShowPopup("REDEEM ERROR", "WRONG CODE, PLEASE TRY AGAIN", "OK");
                            OnFailToGetReward("WRONG_CODE");
                        }
                        else if (dict["Error"].ToString() == "CODE_USED") {
                            Debug.LogWarning("WARNING problem with connections to get REWARD ");
                            if (showFailPopup)
                                PluginManager.ShowPopup("REDEEM ERROR", "This Code has already been Redeemed", "OK");
                            OnFailToGetReward("CODE_USED");
                        }
                        else {
                            GetRewardFail(dict["Error"].ToString(), showFailPopup);
                        }
                    } else if ((bool)dict["Success"]) {
                        // Rewards maps a type name to a count; {"coins":100,"gems":"5"} raises the
                        // success event twice, with (coins,100) and (gems,5). Values that don't
                        // parse as int are skipped, and an empty object raises no event at all.
                        Dictionary<string, object> rewards = dict["Rewards"] as Dictionary<string, object>;
                        string[] keys = new string[rewards.Keys.Count];
                        rewards.Keys.CopyTo(keys, 0);
                        for (int i = 0; i != keys.Length; i++) {
                            int k = 0;
                            if (int.TryParse(rewards[keys[i]].ToString(),out k))
                                OnGetRewardSuccess(keys[i], k);
                        }
                    }
                    else
                        GetRewardFail(showFailPopup);
                }
                else
                    GetRewardFail(showFailPopup);
            }catch (Exception ex) {
                Debug.Log("GetRewardFromServer ERROR while parsing application ");
                Debug.Log(ex.StackTrace);
                GetRewardFail(showFailPopup);
            }
        }
        else {
            GetRewardFail(showFailPopup);
        }
    }

    /// <summary>
    /// Common failure path: logs a warning, optionally shows the generic service popup, then raises
    /// FailToGetRewardEvent with failCode.
    /// </summary>
    void GetRewardFail(string failCode, bool showFailPopup) {
        Debug.LogWarning("WARNING problem with connections to get REWARD ");
        if (showFailPopup)
            PluginManager.ShowPopup("REDEEM ERROR", "SERVICE UNAVAILABLE, PLEASE TRY AGAIN LATER", "OK");
        OnFailToGetReward(failCode);
    }

    /// <summary>
    /// Used for transport, parse and missing-Success failures, which all report SERVICE_NOT_WORK.
    /// </summary>
    void GetRewardFail(bool showFailPopup) {
        GetRewardFail("SERVICE_NOT_WORK", showFailPopup);
    }

    /// <summary>
    /// Returns 32 lowercase hex characters: the 16-byte digest of the ASCII text, which
    /// BitConverter writes as dash-separated pairs, with dashes removed and letters lowered.
    /// </summary>
    private string MD5(string textToHash) {
        byte[] textBytes = System.Text.Encoding.ASCII.GetBytes(textToHash);
        byte[] hash = ((HashAlgorithm)System.Security.Cryptography.MD5.Create()).ComputeHash(textBytes);
        string ret = BitConverter.ToString(hash).Replace("-", string.Empty).ToLower();
        return ret;
    }
}
