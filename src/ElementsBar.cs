using System;
using UnityEngine;

/// <summary>
/// A bar of elements (volume segments...): ValueInt of the elements are shown, and Value is the
/// same as a fraction from 0 to 1. Each change raises ValueChange with the new Value. It is a slider
/// whose value is Value, so a SliderText below it shows that.
/// </summary>
public class ElementsBar : UnityEngine.UI.Slider
{
	public GameObject[] elements = new GameObject[0];

	private int valueInt;

	public event Action<float> ValueChange;

	public float Value
	{
		get { return elements.Length > 0 ? (float)valueInt / elements.Length : 0f; }
		set { ValueInt = Mathf.RoundToInt(Mathf.Clamp01(value) * elements.Length); }
	}

	public int ValueInt
	{
		get { return valueInt; }
		set
		{
			valueInt = Mathf.Clamp(value, 0, elements.Length);
			for (int i = 0; i < elements.Length; i++)
			{
				elements[i].SetActive(i < valueInt);
			}
			base.value = Value;
			if (ValueChange != null) ValueChange(Value);
		}
	}
}
