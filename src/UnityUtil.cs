/*
 * Changes only the alpha of a UI Graphic's or SpriteRenderer's colour; Color is a struct, so the
 * changed copy is written back.
 */
using UnityEngine;
using UnityEngine.UI;

public static class UnityUtil
{
    public static void SetAlpha(this Graphic graphic, float alpha)
    {
        Color color = graphic.color;
        color.a = alpha;
        graphic.color = color;
    }

    public static void SetAlpha(SpriteRenderer renderer, float alpha)
    {
        Color color = renderer.color;
        color.a = alpha;
        renderer.color = color;
    }
}
