/*
 * Static wrappers that pass cross-promo video requests from C# to a Java plugin class through
 * Unity's Android JNI bridge. LoadStream turns its integer and enum arguments into strings before
 * the hand-off. ShowVideo fetches the running Unity activity and gives it to the plugin's
 * StartVideo.
 */
using UnityEngine;

public class CrossPromoAdsBinding : MonoBehaviour {

	#region Android (Java) Declarations

	private static void _LoadStream(string source, string duration, string exitTime, string loop, string type) {
		AndroidJavaClass jc = new AndroidJavaClass ("com.valvitix.cpads.CPVideoPlayerPlugin");
		jc.CallStatic ("LoadStream", new object[] {source, duration, exitTime, loop });		
	}

	#endregion
		
	#region Android (Java) Executions

	private static void _CPShowVideo (string type)
	{
		// UnityPlayer.currentActivity is the activity hosting the game; the plugin receives it as
		// its only argument.
		AndroidJavaClass jcPlayer = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jActivity = jcPlayer.GetStatic<AndroidJavaObject> ("currentActivity");


		AndroidJavaClass jc = new AndroidJavaClass ("com.valvitix.cpads.CPVideoPlayerPlugin");
		jc.CallStatic ("StartVideo", new object[] { jActivity });
	}


	//Native Method Calls

	public static void LoadStream(string source, int duration, int exitTime, string loop, CPVideoType type) {
		// Numbers cross as decimal text, so a duration of 30 arrives in Java as "30".
		_LoadStream (source, duration.ToString(), exitTime.ToString(), loop, type.ToString());	
	}


	public static void ShowVideo (CPVideoType type)
	{		
		_CPShowVideo (type.ToString ());	
	}
		

	#endregion
}
