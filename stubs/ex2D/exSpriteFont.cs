// Stand-in for ex2D (2D sprite/text toolkit for Unity): exSpriteFont, a text component that lays out its characters on Commit.
using UnityEngine;

/// <summary>
/// Text sprite. Commit() (or UpdateMesh) lays the text out with ex2D.exTextLayout, after which
/// boundingRect and GetCharRect report the committed layout. Nothing is drawn.
/// </summary>
public class exSpriteFont : MonoBehaviour
{
    [SerializeField] private string text_ = string.Empty;
    [SerializeField] private Color topColor_ = Color.white;
    [SerializeField] private Color botColor_ = Color.white;
    [SerializeField] private bool useMultiline_;
    [SerializeField] private Vector2 scale_ = Vector2.one;
    /// <summary>Advance of one character before scaling.</summary>
    public float characterWidth = 10f;
    /// <summary>Height of one line before scaling.</summary>
    public float lineHeight = 16f;

    private Rect boundingRect_;
    private Rect[] charRects = new Rect[0];
    private string committedText = string.Empty;
    private bool dirty;

    public string text { get { return text_; } set { text_ = value ?? string.Empty; dirty = true; } }
    public Color topColor { get { return topColor_; } set { topColor_ = value; dirty = true; } }
    public Color botColor { get { return botColor_; } set { botColor_ = value; dirty = true; } }
    public bool useMultiline { get { return useMultiline_; } set { useMultiline_ = value; dirty = true; } }
    public Vector2 scale { get { return scale_; } set { scale_ = value; dirty = true; } }

    /// <summary>Bounds of the committed text (see ex2D.exTextLayout for the axes).</summary>
    public Rect boundingRect { get { return boundingRect_; } }

    /// <summary>The text as last committed.</summary>
    public string committed { get { return committedText; } }

    public bool isDirty { get { return dirty; } }

    /// <summary>The MeshFilter on this object, added when missing.</summary>
    public MeshFilter meshFilter
    {
        get
        {
            MeshFilter filter = GetComponent<MeshFilter>();
            if (filter == null) filter = gameObject.AddComponent<MeshFilter>();
            return filter;
        }
    }

    public void Commit()
    {
        committedText = text_ ?? string.Empty;
        charRects = ex2D.exTextLayout.Layout(committedText, characterWidth, lineHeight, scale_, useMultiline_, out boundingRect_);
        dirty = false;
    }

    /// <summary>Rebuilds the layout for the given mesh (the stand-in writes no vertices).</summary>
    public void UpdateMesh(Mesh mesh)
    {
        Commit();
    }

    /// <summary>Rect of the index-th committed character; an empty rect when out of range.</summary>
    public Rect GetCharRect(int index)
    {
        if (index < 0 || index >= charRects.Length) return new Rect(0f, 0f, 0f, 0f);
        return charRects[index];
    }
}
