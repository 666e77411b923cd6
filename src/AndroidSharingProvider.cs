/*
 * Sends share and mail requests to a native Android plugin, recording each share through
 * AppsFlyerProvider before the panel opens. The array overloads join their items into one message
 * with no separator. After each share call, and before the mail composer in SendEmail,
 * FalseBackFromBackgroundEvent is raised to any subscribers. Initialize has to run first for
 * SendEmail to raise the event, because it stores the static instance.
 */
using UnityEngine;

public class AndroidSharingProvider : MonoBehaviour
{
    public event AdAction FalseBackFromBackgroundEvent;
    void OnFalseBackFromBackground()
    {
        if (FalseBackFromBackgroundEvent != null) FalseBackFromBackgroundEvent();
    }
    /// <summary>
    /// Set only by Initialize, and the most recent call wins; while it is null, SendEmail opens the
    /// composer without raising the event.
    /// </summary>
    static AndroidSharingProvider instance = null;
    public void Initialize(Transform parent)
    {
        instance = this;

        if (BRANODEX.Utils.PMLogger.DEBUG)
        {
            BRANODEX.Utils.PMLogger.Log("Start initializaing sharing");
        }

        if (parent != null)
        {
            // With a null parent the object keeps its current place in the hierarchy.
            this.transform.parent = parent;
        }

        if (BRANODEX.Utils.PMLogger.DEBUG)
        {
            BRANODEX.Utils.PMLogger.Log("End initializaing sharing");
        }
    }
    public void OpenSharePanel(string[] shareItems)
    {
        AppsFlyerProvider.TrackShare();
        System.Text.StringBuilder itemString = new System.Text.StringBuilder();
        // The items are appended with nothing between them, so {"Hi ", "link"} becomes "Hi link";
        // a null array throws here before the panel opens.
        for (int i = 0; i < shareItems.Length; i++)
        {
            itemString.Append(shareItems[i]);
        }
        ValvitixAndroidNative.Instance.OpenSharePanel(itemString.ToString(), string.Empty, "Sharing");
        // Raised once the native call returns, with no check on whether sharing succeeded.
        OnFalseBackFromBackground();
    }
    public void OpenSharePanel(string shareMsg, Texture2D tex, string mailTitle)
    {
        AppsFlyerProvider.TrackShare();

        ValvitixAndroidNative.Instance.OpenSharePanel(shareMsg, mailTitle, tex, "Sharing");
        OnFalseBackFromBackground();
    }
    public void OpenSharePanel(string[] shareItems, string mailTitle)
    {
        AppsFlyerProvider.TrackShare();
        System.Text.StringBuilder itemString = new System.Text.StringBuilder();
        for (int i = 0; i < shareItems.Length; i++)
        {
            itemString.Append(shareItems[i]);
        }
        ValvitixAndroidNative.Instance.OpenSharePanel(itemString.ToString(), mailTitle, "Sharing");
        OnFalseBackFromBackground();
    }
    /// <summary>
    /// The position is never used, so this acts like the single-array overload.
    /// </summary>
    public void OpenSharePanel(string[] shareItems, Vector2 position)
    {
        AppsFlyerProvider.TrackShare();
        System.Text.StringBuilder itemString = new System.Text.StringBuilder();
        for (int i = 0; i < shareItems.Length; i++)
        {
            itemString.Append(shareItems[i]);
        }
        ValvitixAndroidNative.Instance.OpenSharePanel(itemString.ToString(), string.Empty, "Sharing");
        OnFalseBackFromBackground();
    }
    public void OpenSharePanel(string[] shareItems, string mailTitle, Vector2 position)
    {
        AppsFlyerProvider.TrackShare();
        System.Text.StringBuilder itemString = new System.Text.StringBuilder();
        for (int i = 0; i < shareItems.Length; i++)
        {
            itemString.Append(shareItems[i]);
        }
        ValvitixAndroidNative.Instance.OpenSharePanel(itemString.ToString(), mailTitle, "Sharing");
        OnFalseBackFromBackground();
    }

    public static void SendEmail(string body, string email, string subject)
    {
        if (instance != null) instance.OnFalseBackFromBackground();
        // The subject gets a prefix, so "v2" is sent as "RATE GAME v2".
        PluginManager.ShowMailComposer(email, "RATE GAME " + subject, body, false);
    }
}
