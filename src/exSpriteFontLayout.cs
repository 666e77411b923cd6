/*
 * Word-wraps text on an exSpriteFont by measuring each character's rect. The font is committed
 * with the raw text, widths are summed per word, and a row breaks whenever the next word would
 * exceed MaxWidth. The joined rows are then committed again. Start finds the font, forces
 * multiline and records the horizontal scale as initialScale. SetFontScale shrinks that scale by
 * row count against maxRows, so it depends on Start and SetText having run first.
 */
using UnityEngine;
using System.Collections.Generic;

public class exSpriteFontLayout : MonoBehaviour
{
    public exSpriteFont SpriteFont;
    public float MaxWidth = 400;
    public float MaxHeight = 150;
    public float initialScale = 0;
    public int maxRows = 0;
    /// <summary>
    /// Set by SetText to the number of wrapped rows and read by SetFontScale.
    /// </summary>
    private int rows;

    public int Rows
    {
        get { return rows; }
    }

    // Use this for initialization
    void Start()
    {
        if (SpriteFont == null)
            SpriteFont = GetComponent<exSpriteFont>();

        if (!SpriteFont.useMultiline)
        {
            SpriteFont.useMultiline = true;
        }
        

        // This replaces any initialScale value set beforehand with the font's current x scale.
        initialScale = SpriteFont.scale.x;
    }

    public string text
    {
        set { SetText(value); }
        get { return SpriteFont.text; }
    }

    public void SetText(string aText)
    {
        SetText(aText, false);
    }

    public void SetText(string aText, bool changeScale)
    {
        // Committing the unwrapped text first lets GetCharRect indexes line up with the characters
        // of aText.
        SpriteFont.text = aText;
        SpriteFont.Commit();
        float currentWidth = 0;
        int currentChar = 0;
        string s = string.Empty;
        // Each space is re-added to its word below, so currentChar stays aligned with the
        // characters of aText.
        string[] words = aText.Split(' ');
        List<string> rowStrings = new List<string>();
        for (int i = 0; i < words.Length; i++)
        {
            string current = words[i];
            float wordWidth = 0;
            if (i < words.Length - 1)
            {
                current += " ";
            }

            for (int j = 0; j < current.Length; j++)
            {
                wordWidth += SpriteFont.GetCharRect(currentChar).width;
                currentChar++;
            }

            // With MaxWidth 400, row width 350 and word width 80, the word starts a new row; a
            // first word wider than MaxWidth stays on the first row.
            if (currentWidth + wordWidth > MaxWidth && s.Length > 0)
            {
                rowStrings.Add(s);
                s = string.Empty;
                currentWidth = 0;
            }

            s += current;
            currentWidth += wordWidth;

            // The final row is added inside the loop, so an empty aText still yields one empty
            // row.
            if (i == words.Length - 1)
            {
                rowStrings.Add(s);
            }
        }

        rows = rowStrings.Count;

        string result = string.Empty;
        for (int i = 0; i < rowStrings.Count; i++)
        {
            string rowString = (i == rowStrings.Count - 1 ? rowStrings[i] : rowStrings[i] + "\n");
            result += rowString;
        }

        SpriteFont.text = result;
        SpriteFont.Commit();
    }

    /// <summary>
    /// Only computes the scale; applying it is left to the caller.
    /// </summary>
    public Vector2 SetFontScale()
    {
        if (rows > maxRows)
        {
            // With initialScale 1, maxRows 2 and 3 rows, the scale is 1 * 2 / 3, about 0.67. With
            // the default maxRows of 0, any text gives a scale of 0.
            float scale = (initialScale * maxRows) / rows;
            return new Vector2(scale, scale);
        }

        // keep on initial scale
        return new Vector2(initialScale, initialScale);
    }
}
