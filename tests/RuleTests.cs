using System.Collections.Generic;
using System.Linq;
using ClipperLib;
using UnityEngine;
using Xunit;

public class RuleTests : GameTest
{
    static List<IntPoint> Rectangle(long x0, long y0, long x1, long y1) =>
        new List<IntPoint> { new IntPoint(x0, y0), new IntPoint(x1, y0), new IntPoint(x1, y1), new IntPoint(x0, y1) };

    /// <summary>
    /// A 100 by 100 island whose player left it at the given point.
    /// </summary>
    static Island SquareIsland(long exitX, long exitY)
    {
        var player = new GameObject("Player");
        var car = new GameObject("Car");
        car.transform.SetParent(player.transform);
        car.AddComponent<IslandBuilder>().path.Add(new IntPoint(exitX, exitY));
        var go = new GameObject("Island");
        go.transform.SetParent(player.transform);
        go.AddComponent<MeshFilter>();
        go.AddComponent<MeshRenderer>();
        var island = go.AddComponent<Island>();
        island.Path = Rectangle(0, 0, 100, 100);
        return island;
    }

    [Fact]
    public void SegmentsIntersectWhenTheyCrossOrTouchButNotWhenParallel()
    {
        Assert.True(LineHelper.Intersection(new IntPoint(0, 0), new IntPoint(10, 0), new IntPoint(5, -5), new IntPoint(5, 5), out var point));
        Assert.Equal(new IntPoint(5, 0), point);
        Assert.True(LineHelper.Intersects(new IntPoint(0, 0), new IntPoint(10, 0), new IntPoint(10, 0), new IntPoint(10, 10)));
        Assert.False(LineHelper.Intersects(new IntPoint(0, 0), new IntPoint(10, 0), new IntPoint(0, 5), new IntPoint(10, 5)));
    }

    [Fact]
    public void AppendingALoopGrowsTheIsland()
    {
        var island = SquareIsland(50, 50);
        var grown = 0;
        island.onGrow.AddListener(_ => grown++);
        island.AppendPath(Rectangle(50, 50, 150, 150));
        Assert.Equal(17500, island.Area);
        Assert.Equal(1, grown);
    }

    [Fact]
    public void SubtractingCutsSplitsTakesAllOrKillsThePlayerInsideTheCut()
    {
        var cut = SquareIsland(10, 50);
        Assert.True(cut.SubtractPath(Rectangle(50, -10, 110, 110)));
        Assert.Equal(5000, cut.Area);

        var split = SquareIsland(80, 50);
        Assert.True(split.SubtractPath(Rectangle(40, -10, 60, 110)));
        Assert.Equal(4000, split.Area);
        Assert.All(split.Path, p => Assert.True(p.X >= 60));

        Assert.False(SquareIsland(50, 50).SubtractPath(Rectangle(-10, -10, 110, 110)));

        var inside = SquareIsland(80, 50);
        Assert.False(inside.SubtractPath(Rectangle(50, -10, 110, 110)));
        Assert.Equal(10000, inside.Area);
    }
}
