using System.Collections.Generic;
using System.Linq;
using Clipper2Lib;
using IntPoint = ClipperLib.IntPoint;
using UnityEngine;

public static class PolygonHelper
{
    /// <summary>
    /// A circle of vertexCount vertices, counter-clockwise, so its orientation is positive.
    /// </summary>
    public static List<IntPoint> PathForCircle(int x, int y, int radius, int vertexCount)
    {
        var path = new List<IntPoint>();
        for (var i = 0; i < vertexCount; i++)
        {
            var angle = Mathf.PI * 2 * i / vertexCount;
            path.Add(new IntPoint(x + Mathf.Cos(angle) * radius, y + Mathf.Sin(angle) * radius));
        }
        return path;
    }

    /// <summary>
    /// Reverses the path in place when its orientation is negative.
    /// </summary>
    public static void AssertOrientation(List<IntPoint> path)
    {
        if (!ClipperLib.Clipper.Orientation(path)) path.Reverse();
    }

    /// <summary>
    /// A flat mesh at y = 0 covering the polygon, one vertex per outline point.
    /// </summary>
    public static Mesh MeshForPath(List<IntPoint> path)
    {
        var polygon = new Paths64 { new Path64(path.Select(p => new Point64(p.X, p.Y))) };
        Clipper.Triangulate(polygon, out var solution, true);
        var vertices = new List<Vector3>();
        var indices = new Dictionary<Point64, int>();
        var triangles = new List<int>();
        foreach (var point in solution.SelectMany(triangle => triangle))
        {
            if (!indices.TryGetValue(point, out var index))
            {
                index = indices[point] = vertices.Count;
                vertices.Add(new Vector3(point.X, 0, point.Y));
            }
            triangles.Add(index);
        }
        return new Mesh { vertices = vertices.ToArray(), triangles = triangles.ToArray() };
    }

    public static IntPoint GetCenter(List<IntPoint> path) => new IntPoint(path.Average(p => p.X), path.Average(p => p.Y));

    public static float GetRadius(IntPoint center, List<IntPoint> path) => path.Max(p => Mathf.Sqrt((float)ClipperLib.Clipper.DistanceSqrd(center, p)));
}
