using UnityEngine;

/// <summary>
/// A text label: Text is written to the exSpriteFont on this object (or its children) and committed.
/// </summary>
public class Label : MonoBehaviour
{
	public exSpriteFont spriteFont;

	public string Text
	{
		set
		{
			if (SpriteFont == null) return;
			SpriteFont.text = value;
			SpriteFont.Commit();
		}
	}

	private exSpriteFont SpriteFont
	{
		get
		{
			if (spriteFont == null)
			{
				spriteFont = GetComponentInChildren<exSpriteFont>();
			}
			return spriteFont;
		}
	}
}
