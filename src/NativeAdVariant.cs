/*
 * Holds scene references to one native ad layout's images, button and text fields.
 */
using UnityEngine;
using UnityEngine.UI;

public class NativeAdVariant : MonoBehaviour {

	public Image image;
	public Image icon;
	public Button button;
	public Text title;
	public Text socialContext;
	public Text callToAction;
}
