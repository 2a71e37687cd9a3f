/*
 * Converts a Clipper point to a ground-level Vector3 with its Y as z, replaces a colour's alpha,
 * and formats a percent with one decimal at most.
 */
using ClipperLib;
using UnityEngine;

public static class Extensions
{
    public static Vector3 ToVector3(this IntPoint point) => new Vector3(point.X, 0, point.Y);

    public static Color WithAlpha(this Color color, float alpha) => new Color(color.r, color.g, color.b, alpha);

    /// <summary>
    /// For example 12.5%.
    /// </summary>
    public static string ToPercentString(this float value) => value.ToString("0.#") + "%";
}
