/*
 * Holds an outline as integer x, y points in a form JSON can store; one constructor copies a
 * Clipper path point by point, the other leaves the list empty.
 */
using System.Collections.Generic;
using System.Linq;
using ClipperLib;

/// <summary>
/// The JSON form of an outline.
/// </summary>
[System.Serializable]
public class PathData
{
    [System.Serializable]
    public class Point
    {
        public long x;
        public long y;
    }

    public List<Point> path = new List<Point>();

    public PathData()
    {
    }

    public PathData(List<IntPoint> path)
    {
        this.path = path.Select(p => new Point { x = p.X, y = p.Y }).ToList();
    }
}
