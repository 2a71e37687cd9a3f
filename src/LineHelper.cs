/*
 * Intersection solves both segments' parametric equations with float cross products. It rejects
 * parallel pairs (s is zero) and hits outside 0..1 on either segment, then rounds the hit point;
 * Intersects discards the point.
 */
using ClipperLib;
using UnityEngine;

public static class LineHelper
{
    public static bool Intersects(IntPoint a1, IntPoint a2, IntPoint b1, IntPoint b2)
    {
        return Intersection(a1, a2, b1, b2, out _);
    }

    public static bool Intersection(IntPoint a1, IntPoint a2, IntPoint b1, IntPoint b2, out IntPoint point)
    {
        point = new IntPoint();
        float s = (float)(a2.X - a1.X) * (b2.Y - b1.Y) - (float)(a2.Y - a1.Y) * (b2.X - b1.X);
        if (s == 0)
        {
            return false;
        }

        float u = ((float)(b1.X - a1.X) * (b2.Y - b1.Y) - (float)(b1.Y - a1.Y) * (b2.X - b1.X)) / s;
        float t = ((float)(b1.X - a1.X) * (a2.Y - a1.Y) - (float)(b1.Y - a1.Y) * (a2.X - a1.X)) / s;
        if (u < 0 || u > 1 || t < 0 || t > 1)
        {
            return false;
        }

        // Example: a from (0,0) to (10,0) and b from (5,-5) to (5,5) give s=100 and u=0.5, so
        // point is (5,0).
        point.X = Mathf.RoundToInt(a1.X + u * (a2.X - a1.X));
        point.Y = Mathf.RoundToInt(a1.Y + u * (a2.Y - a1.Y));

        return true;
    }
}
