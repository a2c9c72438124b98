// Stand-in for NGUI's NGUIText: the text settings of the label being measured and a plain text measure (a wide character is fontSize wide, an ASCII one half; lines wrap at the rectangle's width).
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;

public static class NGUIText
{
    public enum Alignment { Automatic, Left, Center, Right }

    // Settings copied from a label by UILabel.UpdateNGUIText.
    internal static int fontSize = 16;
    internal static float rectWidth;
    internal static int maxLines;

    static readonly Regex sSymbols = new Regex(@"\[(?:[0-9a-fA-F]{6}|[0-9a-fA-F]{8}|-|/?[biusBIUS]|/?sub|/?sup|/?url(?:=[^\]]*)?)\]");

    // Removes NGUI's markup ([rrggbb], [-], [b] ...).
    internal static string StripSymbols(string text)
    {
        return string.IsNullOrEmpty(text) ? "" : sSymbols.Replace(text, "");
    }

    internal static float GlyphWidth(char c, int size)
    {
        return c < 128 ? size * 0.5f : size;
    }

    // Splits the text into printed lines, wrapping at width (when > 0).
    internal static List<float> LineWidths(string text, int size, float width)
    {
        var lines = new List<float>();
        float line = 0f;
        bool any = false;
        foreach (char c in text)
        {
            if (c == '\r')
                continue;
            if (c == '\n')
            {
                lines.Add(line);
                line = 0f;
                any = false;
                continue;
            }
            float w = GlyphWidth(c, size);
            if (width > 0f && any && line + w > width)
            {
                lines.Add(line);
                line = 0f;
            }
            line += w;
            any = true;
        }
        lines.Add(line);
        return lines;
    }

    // Size the text takes with the current settings.
    public static Vector2 CalculatePrintedSize(string text)
    {
        if (string.IsNullOrEmpty(text))
            return Vector2.zero;
        text = StripSymbols(text);
        List<float> lines = LineWidths(text, fontSize, rectWidth);
        if (maxLines > 0 && lines.Count > maxLines)
            lines.RemoveRange(maxLines, lines.Count - maxLines);
        float w = 0f;
        foreach (float l in lines)
            w = Mathf.Max(w, l);
        float h = lines.Count * fontSize;
        return new Vector2(w, h);
    }
}
