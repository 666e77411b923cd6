/*
 * Lays out equal-sized buttons left to right in rows on a grid measured in 0..1 screen ratios, and
 * returns one Rect per call through PMUtils.MakeRect. FirstButton puts the cursor at the start
 * row, and NextButton and SkipButton move it one cell on. A full row wraps to the next row. Once
 * the rows pass the bottom, the cursor goes back to the top and each row gets one more, narrower
 * button.
 */
using UnityEngine;

public class PMGUIButtonArranger
{
	private int			buttonsInRow = 5;
	private float		buttonWidthRatio = 0.2f;
	private float		buttonHeightRatio = 0.1f;
	
	private float		startHeightRatio = 0.0f;
	
	/// <summary>
	/// Ratio position of the last button handed out; call FirstButton before NextButton so the
	/// first button lands on startHeightRatio.
	/// </summary>
	private Vector2		lastButtonPosRatio = Vector2.zero;

	public PMGUIButtonArranger(int buttonsInRow, float buttonHeightRatio, float startHeightRatio = 0.0f)
	{
		SetParameters(buttonsInRow, buttonHeightRatio, startHeightRatio);
	}

	public void SetParameters(int buttonsInRow, float buttonHeightRatio, float startHeightRatio = 0.0f)
	{
		this.buttonHeightRatio = buttonHeightRatio;
		this.startHeightRatio  = startHeightRatio;
		RecalculateGrid(buttonsInRow);
	}

	public Rect FirstButton()
	{
		lastButtonPosRatio = Vector2.zero;
		lastButtonPosRatio.y = startHeightRatio;
		return PMUtils.MakeRect(lastButtonPosRatio.x, lastButtonPosRatio.y, buttonWidthRatio, buttonHeightRatio);
	}

	public Rect NextButton()
	{
		MoveToNextPosition();
		
		return PMUtils.MakeRect(lastButtonPosRatio.x, lastButtonPosRatio.y, buttonWidthRatio, buttonHeightRatio);
	}

	/// <summary>
	/// Shows where NextButton would go without moving the cursor, but it never wraps back to the
	/// top or widens the grid.
	/// </summary>
	public Vector2 GetNextPosRatio()
	{
		Vector2 result = new Vector2();
		result.x = lastButtonPosRatio.x + buttonWidthRatio;
		result.y = lastButtonPosRatio.y;

		if (result.x >= 1.0f)
		{
			result.x = 0f;
			result.y = lastButtonPosRatio.y + buttonHeightRatio;
		}

		return result;
	}

	public void SkipButton()
	{
		MoveToNextPosition();
	}

	private void MoveToNextPosition()
	{
		lastButtonPosRatio.x += buttonWidthRatio;
		if (lastButtonPosRatio.x >= 1.0f)
		{
			lastButtonPosRatio.x =  0f;
			lastButtonPosRatio.y += buttonHeightRatio;
			
			// For example, with 5 per row the width is 0.2; after passing the bottom it becomes 6
			// per row, about 0.1667 wide.
			if (lastButtonPosRatio.y >= 1.0f)
			{
				lastButtonPosRatio.y = 0f;
				RecalculateGrid(buttonsInRow + 1);
			}
		}
	}
	
	private void RecalculateGrid(int buttonsInRow)
	{
		this.buttonsInRow = buttonsInRow;
		// Width is always the full row split evenly.
		buttonWidthRatio  = 1.0f / this.buttonsInRow;
	}
}
