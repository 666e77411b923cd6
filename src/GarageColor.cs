/*
 * A garage swatch button that shows a color on its sprite and reports its index when pressed.
 */
using UnityEngine;
using System;

public class GarageColor : ButtonCommand
{
	public exSprite sprite;

	private Color colorValue;
	private int id;

	public Color ColorValue
	{
		get { return colorValue; }
		set
		{
			Color colorRGB = value;
			// Alpha is forced to 1 before the color reaches the sprite.
			colorRGB.a = 1f;
			colorValue = colorRGB;
			sprite.color = colorValue;

			sprite.Commit();
		}
	}

	public void Init(int id)
	{
		// Reads the sprite's color as it is, without the alpha override that the setter applies.
		colorValue = sprite.color;
		this.id = id;
	}

	protected override void HandlePressed(Button button)
	{
		base.HandlePressed(button);

		OnGarageColorButtonPressed();
	}

	private void OnGarageColorButtonPressed()
	{
		if (GarageColorButtonPressed != null)
		{
			GarageColorButtonPressed(id);
		}
	}

	public Action<int> GarageColorButtonPressed;
}
