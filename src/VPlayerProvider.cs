/*
 * Sets up a music-streaming player once per process after consent is given. Initialize returns
 * early without consent, in review mode, or once setup has already run. Otherwise it creates the
 * player object only when the device localization appears in the configured semicolon-separated
 * list.
 */
using ValvitixExtension;
using UnityEngine;

public class VPlayerProvider : MonoBehaviour, IProvider, IConsent
{
    /// <summary>
    /// Static, so once any instance has finished Initialize, other provider instances also skip
    /// setup.
    /// </summary>
    private static bool alreadyInitialized = false;
    private bool consent;
    private bool isProviderEnable;
    public bool IsProviderEnable
    {
        get { return isProviderEnable; }
        set { isProviderEnable = value; }
    }

    public event AdAction FalseBackFromBackgroundEvent;

    public void Initialize(Transform parent, string[] ids)
    {
        // SetConsent(true) must come before Initialize, or the call does nothing; a later call can
        // still initialize.
        if (!consent)
        {
            return;
        }
        if (PluginManager.IsInReview())
        {
            Debug.LogError("==== vplayer is in review");
            return;
        }
        if (alreadyInitialized)
        {
            return;
        }
        Debug.Log("==== vplayer init provider");
        transform.parent = parent;

        //Get the localization from the config file.
        if (AvailableLocalization(PluginManager.GetParameter("Valinta_AvailableLocalizations")))
        {
            GameObject playerObj = new GameObject("VPlayer");
            playerObj.transform.parent = transform;
            ValintaMusicStreaming.ValintaPlayer player =
                playerObj.AddComponent<ValintaMusicStreaming.ValintaPlayer>();
            // Only the first id is used, so ids must hold at least one entry.
            player.ValintaApplicationID = ids[0];
            player.InitComponents();
            BRANODEX.VPlayer.Initialize();
        }
        // Marked initialized and enabled even when the localization check failed and no player was
        // created.
        alreadyInitialized = true;
        isProviderEnable = true;
    }

    private bool AvailableLocalization(string localizations)
    {
        // An empty parameter disables the player. Otherwise a listed entry must equal the device
        // localization exactly, so "en;de" matches "de" but not "DE".
        if (localizations == string.Empty)
        {
            return false;
        }
        string[] divLocalizations = localizations.Split(new char[] {';'});
        for (int i = 0; i < divLocalizations.Length; i++)
        {
        }
        for (int i = 0; i < divLocalizations.Length; i++)
        {
            if (divLocalizations[i] == PluginManager.GetDeviceLocalization())
            {
                return true;
            }
        }
        return false;
    }

    public void SetConsent(bool hasConsent)
    {
        consent = hasConsent;
    }

    public void ChangeConsent(bool changeConsent)
    {
    }
}
