/*
 * Shows the value of the nearest Slider on this object or its parents in the Text on this object,
 * updating on every slider change and once during Awake.
 */
using UnityEngine;
using UnityEngine.UI;

public class SliderText : MonoBehaviour {

	Slider mySlider;
	Text myText;

	// Use this for initialization
	void Awake () {
		mySlider = GetComponentInParent<Slider>();
		if(mySlider!=null)
			mySlider.onValueChanged.AddListener ((float a)=> { UpdateTex(); });
		myText = GetComponent<Text>();
		UpdateTex();

	}

	public void UpdateTex() {
		if(mySlider!=null && myText!=null) {
			// The value uses the default float formatting, so 0.5 shows as "0.5".
			myText.text = mySlider.value.ToString();
		}
	}
}
