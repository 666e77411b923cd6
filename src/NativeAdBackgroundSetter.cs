/*
 * Sizes this object's RectTransform to twice the screen width and height when Initialize is
 * called.
 */
using UnityEngine;

public class NativeAdBackgroundSetter : MonoBehaviour {

	RectTransform bgRect;

	public void Initialize()
	{
		bgRect = GetComponent<RectTransform> ();
		bgRect.sizeDelta = new Vector2 ((float)(Screen.width * 2), (float)(Screen.height * 2));
	}



}
