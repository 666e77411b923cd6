// Stand-in for the Valvitix banner-ad SDK: no ad network is reached; each request prints what it would show.
using UnityEngine;

/// <summary>Banner, full-screen and popup ads, and the sequences that pace them.</summary>
public class ValvitixBanner
{
	public enum SEQ_TYPE { MAIN_MENU }

	static ValvitixBanner instance;
	public static ValvitixBanner Instance { get { return instance ?? (instance = new ValvitixBanner()); } }

	public string moreScreenSeqString = string.Empty;
	public string backgroundSeqString = string.Empty;
	public string mainMenuSeqString = string.Empty;

	public void ShowFullScreen() { Debug.Log("ValvitixBanner: no full-screen ad available"); }
	public void ShowSmallBanner() { Debug.Log("ValvitixBanner: no banner available"); }
	public void ShowPopUp() { Debug.Log("ValvitixBanner: no popup ad available"); }
	public void ShowSmallBannerWithSpecificPosition(int x, int y, int width, int height) { Debug.Log("ValvitixBanner: no banner available at " + x + "," + y + " " + width + "x" + height); }
	public void UpdateSequences() { Debug.Log("ValvitixBanner: sequences " + mainMenuSeqString + " / " + moreScreenSeqString + " / " + backgroundSeqString); }
	public void SeqAction(SEQ_TYPE type) { Debug.Log("ValvitixBanner: sequence step " + type + " (no ad)"); }
}
