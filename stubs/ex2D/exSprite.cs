// Stand-in for ex2D (2D sprite/text toolkit for Unity): exSprite, a sprite component holding its colour, size and scale.
using UnityEngine;

/// <summary>
/// A sprite: colour, size and scale are held; Commit() marks the pending changes as applied
/// (the stand-in draws nothing).
/// </summary>
public class exSprite : MonoBehaviour
{
    [SerializeField] private Color color_ = Color.white;
    [SerializeField] private float width_ = 1f;
    [SerializeField] private float height_ = 1f;
    [SerializeField] private Vector2 scale_ = Vector2.one;
    private bool dirty;

    public Color color { get { return color_; } set { color_ = value; dirty = true; } }
    public float width { get { return width_; } set { width_ = value; dirty = true; } }
    public float height { get { return height_; } set { height_ = value; dirty = true; } }
    public Vector2 scale { get { return scale_; } set { scale_ = value; dirty = true; } }

    /// <summary>True while a change has not been committed.</summary>
    public bool isDirty { get { return dirty; } }

    /// <summary>Size after scaling.</summary>
    public Vector2 scaledSize { get { return new Vector2(width_ * scale_.x, height_ * scale_.y); } }

    public void Commit()
    {
        dirty = false;
    }
}
