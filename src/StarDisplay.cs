/*
 * Drives a title and a "count/max" star label on two exSpriteFont objects, plus an opacity that
 * fades both. Awake captures each font's bottom and top colours as defaults. ResetColor restores
 * those defaults and Opacity scales their alpha, so Awake must run before either is used.
 */
using UnityEngine;

public class StarDisplay : MonoBehaviour {

    public exSpriteFont titleFont = null;
    public exSpriteFont starCountFont = null;

    Color[] defaultTitleColors;
    Color[] defaultCountColors;

    public string Title
    {
        get
        {
            if (titleFont != null)
            {
                return titleFont.text;
            }

            return string.Empty;
        }
        set
        {
            if (titleFont != null)
            {
                titleFont.text = value;
            }

            if (!string.IsNullOrEmpty(value))
            {
                // A non-empty title also becomes the GameObject's name.
                base.gameObject.name = value;
            }
        }
    }

    int starCount;
    public int StarCount
    {
        get { return starCount; }
        set 
        {
            // Each setter rebuilds the text from the other field's stored value, so StarCount 3
            // with StarMax 5 shows 3/5.
            starCountFont.text = value.ToString() + "/" + starMax.ToString();
            starCount = value; 
        }
    }

    int starMax;
    public int StarMax
    {
        get { return starMax; }
        set 
        {
            starCountFont.text = starCount.ToString() + "/" + value.ToString();
            starMax = value; 
        }
    }

    float opacity = 1.0f;
    public float Opacity
    {
        get { return opacity; }
        set 
        {
            opacity = Mathf.Clamp01(value);
            ApplyOpacity();
        }
    }

    void Awake()
    {
        if (titleFont != null) {
            defaultTitleColors = new Color[] { titleFont.botColor, titleFont.topColor };
        }
        // starCountFont is used without a null check here and elsewhere, so it must be assigned.
        defaultCountColors = new Color[] { starCountFont.botColor, starCountFont.topColor };
    }

    public void ResetColor()
    {
        if (titleFont != null)
        {
            titleFont.botColor = defaultTitleColors[0];
            titleFont.topColor = defaultTitleColors[1];
        }

        starCountFont.botColor = defaultCountColors[0];
        starCountFont.topColor = defaultCountColors[1];
    }

    void ApplyOpacity()
    {
        if (titleFont != null)
        {
            titleFont.botColor = SetOpacityPercentage(defaultTitleColors[0], Opacity);
            titleFont.topColor = SetOpacityPercentage(defaultTitleColors[1], Opacity);
        }

        starCountFont.botColor = SetOpacityPercentage(defaultCountColors[0], Opacity);
        starCountFont.topColor = SetOpacityPercentage(defaultCountColors[1], Opacity);
    }

    Color SetOpacityPercentage(Color col, float opacity)
    {
        // Alpha scales the captured default rather than the current colour, so repeated changes
        // don't compound: a default of 0.8 at opacity 0.5 gives 0.4.
        col.a = opacity * col.a;
        return col;
    }
}
