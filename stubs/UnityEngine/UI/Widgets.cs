// Stand-in for the Unity engine: UnityEngine.UI widgets (Graphic, Text, Image, RawImage, Selectable, Button, Slider); they hold values and draw nothing.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public abstract class Graphic : UIBehaviour
	{
		float alpha = 1f;

		/// <summary>The fade finishes at once (nothing is drawn, so there is nothing to tween).</summary>
		public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale) { this.alpha = alpha; }
	}

	public abstract class MaskableGraphic : Graphic { }

	public class Text : MaskableGraphic
	{
		string value = string.Empty;
		public virtual string text { get { return value; } set { this.value = value ?? string.Empty; } }
	}

	public class Image : MaskableGraphic
	{
		float fill = 1f;
		/// <summary>Filled part, kept between 0 and 1.</summary>
		public float fillAmount { get { return fill; } set { fill = Mathf.Clamp01(value); } }
	}

	public class RawImage : MaskableGraphic
	{
		public Texture texture { get; set; }
	}

	/// <summary>Base of the controls that can be selected and used.</summary>
	public class Selectable : UIBehaviour, ISelectHandler, IDeselectHandler
	{
		public bool interactable { get; set; } = true;

		public virtual bool IsInteractable() { return interactable; }
		public virtual void OnSelect(BaseEventData eventData) { }
		public virtual void OnDeselect(BaseEventData eventData) { }
	}

	/// <summary>
	/// Clicked through onClick.Invoke(), or OnPointerClick / OnSubmit as the event system would,
	/// which do nothing while the button is inactive or not interactable.
	/// </summary>
	public class Button : Selectable, IPointerClickHandler, ISubmitHandler
	{
		[Serializable]
		public class ButtonClickedEvent : UnityEvent { }

		public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();

		void Press()
		{
			if (!IsActive() || !IsInteractable()) return;
			onClick.Invoke();
		}

		public virtual void OnPointerClick(PointerEventData eventData)
		{
			if (eventData != null && eventData.button != PointerEventData.InputButton.Left) return;
			Press();
		}

		public virtual void OnSubmit(BaseEventData eventData) { Press(); }
	}

	/// <summary>
	/// value stays within [minValue, maxValue]; a change of value (also one caused by moving the
	/// limits) is reported through onValueChanged with the new value.
	/// </summary>
	public class Slider : Selectable
	{
		[Serializable]
		public class SliderEvent : UnityEvent<float> { }

		float min = 0f, max = 1f, current = 0f;

		public SliderEvent onValueChanged { get; set; } = new SliderEvent();

		public float minValue { get { return min; } set { min = value; Set(current); } }
		public float maxValue { get { return max; } set { max = value; Set(current); } }
		public float value { get { return current; } set { Set(value); } }

		void Set(float input)
		{
			float v = Mathf.Clamp(input, min, max);
			if (v == current) return;
			current = v;
			onValueChanged.Invoke(v);
		}
	}
}
