// Stand-in for Unity: only what the mod calls.
namespace UnityEngine;

public struct Rect { }

public struct Color
{
    public Color(float r, float g, float b) { }
    public static Color gray;
    /// <summary>
    /// Returns a unchanged, unlike Unity's component-wise product.
    /// </summary>
    public static Color operator *(Color a, Color b) => a;
}
