using UnityEngine;

/// <summary>
/// Class to test banner ad display
/// </summary>
public class ValvitixBannerGUI : MonoBehaviour {


	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Testing banner GUI with tester buttons
	/// </summary>
	void OnGUI() {
		float screenY =  5;
		float screenX =  5;

		// Buttons are doubled to 320x80 when either screen side is at least 960 pixels, otherwise
		// 160x40.
		float width		= ( (Screen.width >= 960 || Screen.height >= 960) ? 320 : 160);
		float height	= ( (Screen.width >= 960 || Screen.height >= 960) ?  80 :  40);
		// Each later button row moves down by the button height plus a 10 pixel gap, e.g. 90 on
		// large screens.
		float margin	= (height + 10);

		// Showing a test interstitial.
		if (GUI.Button (new Rect (screenX, screenY, width, height), "ValvitixFullScreen")) {
			ValvitixBanner.Instance.ShowFullScreen();
		}
		// Showing a test small banner.
		if (GUI.Button (new Rect (screenX, screenY += margin, width, height), "ValvitixSmallBanner")) {
			ValvitixBanner.Instance.ShowSmallBanner ();
		}
		// Showing a test pop up banner.
		if (GUI.Button (new Rect (screenX, screenY += margin, width, height), "ValvitixShowPopUp")) {
			ValvitixBanner.Instance.ShowPopUp();
		}

		// Showing a test small banner at a given position.
		if (GUI.Button (new Rect (screenX, screenY += margin, width, height), "ShowSmallBannerWithSpecificPosition")) {
			ValvitixBanner.Instance.ShowSmallBannerWithSpecificPosition(100, 175, 32 * 10, 5 * 10);
		}

		// The in-place "screenY += margin" in each Rect is what stacks the buttons; the order of
		// the buttons fixes their rows.
		if (GUI.Button (new Rect (screenX, screenY += margin, width, height), "Sequence test (122333444455555)"))
		{
			// All three sequence strings are set before UpdateSequences so it sees the new values
			// together.
			ValvitixBanner.Instance.moreScreenSeqString 	= "122333444455555";
			ValvitixBanner.Instance.backgroundSeqString 	= "122333444455555";
			ValvitixBanner.Instance.mainMenuSeqString 		= "122333444455555";

			ValvitixBanner.Instance.UpdateSequences();
			// The sequence is triggered only after UpdateSequences, so it runs against the updated
			// strings.
			ValvitixBanner.Instance.SeqAction(ValvitixBanner.SEQ_TYPE.MAIN_MENU);
		}
	}
		
}
