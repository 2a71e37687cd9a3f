// Stand-in for Clipper 6 (namespace ClipperLib): the calls the game makes, handed on to the Clipper2 package.
using System.Collections.Generic;
using System.Linq;
using Clipper2Lib;

namespace ClipperLib
{
    public struct IntPoint
    {
        public long X;
        public long Y;

        public IntPoint(long x, long y)
        {
            X = x;
            Y = y;
        }

        public IntPoint(double x, double y)
        {
            X = (long)x;
            Y = (long)y;
        }

        public static bool operator ==(IntPoint a, IntPoint b) => a.X == b.X && a.Y == b.Y;
        public static bool operator !=(IntPoint a, IntPoint b) => !(a == b);
        public override bool Equals(object obj) => obj is IntPoint other && this == other;
        public override int GetHashCode() => (X, Y).GetHashCode();
    }

    public enum PolyType { ptSubject, ptClip }

    /// <summary>
    /// Only union and difference exist here, where Clipper 6 also has intersection and xor.
    /// </summary>
    public enum ClipType { ctUnion, ctDifference }

    public enum PolyFillType { pftEvenOdd, pftNonZero }

    public class Clipper
    {
        readonly Clipper64 clipper = new Clipper64();

        /// <summary>
        /// Returns true for any path and ignores closed for clip paths; Clipper 6 returns false for
        /// a degenerate path and throws on an open clip path.
        /// </summary>
        public bool AddPath(List<IntPoint> path, PolyType polyType, bool closed)
        {
            if (polyType == PolyType.ptClip) clipper.AddClip(ToPath64(path));
            else if (closed) clipper.AddSubject(ToPath64(path));
            else clipper.AddOpenSubject(ToPath64(path));
            return true;
        }

        public bool Execute(ClipType clipType, List<List<IntPoint>> solution, PolyFillType fillType)
        {
            var result = new Paths64();
            var succeeded = clipper.Execute(
                clipType == ClipType.ctUnion ? Clipper2Lib.ClipType.Union : Clipper2Lib.ClipType.Difference,
                fillType == PolyFillType.pftNonZero ? FillRule.NonZero : FillRule.EvenOdd,
                result);
            solution.Clear();
            solution.AddRange(result.Select(path => path.Select(p => new IntPoint(p.X, p.Y)).ToList()));
            return succeeded;
        }

        /// <summary>
        /// +1 inside, 0 outside, -1 on the boundary.
        /// </summary>
        public static int PointInPolygon(IntPoint pt, List<IntPoint> path)
        {
            switch (Clipper2Lib.Clipper.PointInPolygon(new Point64(pt.X, pt.Y), ToPath64(path)))
            {
                case PointInPolygonResult.IsInside: return 1;
                case PointInPolygonResult.IsOn: return -1;
                default: return 0;
            }
        }

        public static double Area(List<IntPoint> path) => Clipper2Lib.Clipper.Area(ToPath64(path));

        public static bool Orientation(List<IntPoint> path) => Area(path) >= 0;

        public static double DistanceSqrd(IntPoint a, IntPoint b)
        {
            double dx = a.X - b.X, dy = a.Y - b.Y;
            return dx * dx + dy * dy;
        }

        static Path64 ToPath64(List<IntPoint> path) => new Path64(path.Select(p => new Point64(p.X, p.Y)));
    }
}
