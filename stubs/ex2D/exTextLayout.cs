// Stand-in for ex2D (2D sprite/text toolkit for Unity): the ex2D namespace and a fixed-advance text layout used by exSpriteFont.
using System.Collections.Generic;
using UnityEngine;

namespace ex2D
{
    /// <summary>
    /// Lays text out on a fixed grid: every character advances characterWidth * scale.x, every line
    /// is lineHeight * scale.y tall. Lines grow downwards from y = 0 (Unity's y axis points up, so
    /// line i spans y in [-(i+1)h, -ih]). Without multiline, line breaks are laid out as zero-width
    /// characters on the single line.
    /// </summary>
    public static class exTextLayout
    {
        public static Rect[] Layout(string text, float characterWidth, float lineHeight, Vector2 scale, bool multiline, out Rect bounds)
        {
            text = text ?? string.Empty;
            float w = characterWidth * scale.x;
            float h = lineHeight * scale.y;
            var rects = new Rect[text.Length];
            float x = 0f;
            int line = 0;
            float maxWidth = 0f;
            for (int i = 0; i < text.Length; i++)
            {
                char c = text[i];
                if (c == '\n' || c == '\r')
                {
                    rects[i] = new Rect(x, -(line + 1) * h, 0f, h);
                    if (multiline && c == '\n')
                    {
                        line++;
                        x = 0f;
                    }
                    continue;
                }
                rects[i] = new Rect(x, -(line + 1) * h, w, h);
                x += w;
                if (x > maxWidth) maxWidth = x;
            }
            int lines = text.Length == 0 ? 0 : line + 1;
            bounds = new Rect(0f, -lines * h, maxWidth, lines * h);
            return rects;
        }
    }
}
