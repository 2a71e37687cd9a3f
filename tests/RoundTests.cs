using System.IO;
using System.Linq;
using ClipperLib;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class RoundTests : GameTest
{
    const string DriveALoop = "press RightArrow\nframes 75\nhold RightArrow\nframes 33\nrelease RightArrow\nframes 45\n";

    static Vector3 Position(string name) => GameObject.Find(name).transform.position;

    [Fact]
    public void TheFirstTouchStartsTheRoundAndHidesTheInstructions()
    {
        Play(IntoGame + "frames 5");
        Assert.False(GameController.Instance.IsRunning);
        Assert.True(GameObject.Find("Instructions").GetComponent<Canvas>().enabled);

        Play(IntoGame + "down Left\nup Left\nframes 5");
        Assert.True(GameController.Instance.IsRunning);
        Assert.False(GameObject.Find("Instructions").GetComponent<Canvas>().enabled);
        Assert.Equal(8, Car.Main.transform.position.z, 1);
    }

    [Fact]
    public void HoldingLeftOrRightTurnsTheCarAndClearsTheInstructionFlag()
    {
        Play(IntoGame + "down Left\nframes 10\nup Left\nhold D\nframes 5\nhold A\nframes 5");
        Assert.Equal(-54 + 27, Car.Main.transform.eulerAngles.y, 2);
        Assert.False(GameObject.Find("Joystick").GetComponent<Animator>().flags["Instructions"]);
    }

    [Fact]
    public void AHoldButtonFadesInWhilePressedAndOutWhenReleased()
    {
        Play(IntoGame + "down Right\nframes 3");
        var image = GameObject.Find("Right").GetComponent<Image>();
        Assert.Equal(1, image.color.a);
        Play(IntoGame + "down Right\nframes 3\nup Right\nframes 5");
        image = GameObject.Find("Right").GetComponent<Image>();
        Assert.InRange(image.color.a, 0.2f, 0.4f);
        Play(IntoGame + "down Right\nframes 3\nup Right\nframes 20");
        Assert.Equal(0, GameObject.Find("Right").GetComponent<Image>().color.a);
    }

    [Fact]
    public void EachPlayerStartsWithATwentySidedIslandRoundItsCar()
    {
        Play(IntoGame + "frames 1");
        Assert.Equal(2, GameController.Instance.AllPlayers.Count);
        foreach (var player in GameController.Instance.AllPlayers)
        {
            var car = player.Car.transform.position;
            Assert.Equal(20, player.Island.Path.Count);
            Assert.All(player.Island.Path, p => Assert.InRange(Clipper.DistanceSqrd(p, new IntPoint(car.x, car.z)), 98 * 98, 101 * 101));
        }
        Assert.Same(Island.Main.MainMesh, GameObject.Find("IslandShadow").GetComponent<MeshFilter>().mesh);
    }

    [Fact]
    public void ALoopOutAndBackGrowsTheIslandAndRaisesTheBestFillPercent()
    {
        Play(IntoGame + DriveALoop);
        Assert.InRange(Island.Main.Area, 33000, 34000);
        Assert.Equal(MainPlayerController.Instance.FillPercent, MainPlayerController.BestFillPercent);
        Assert.InRange(MainPlayerController.BestFillPercent, 3.3f, 3.4f);
    }

    [Fact]
    public void RRestartsTheTrailFromItsFirstPoint()
    {
        Play(IntoGame + "press RightArrow\nframes 75");
        var builder = MainPlayerController.Instance.IslandBuilder;
        var first = builder.path.First();
        Assert.True(builder.path.Count > 3);
        Play(IntoGame + "press RightArrow\nframes 75\npress R\nframes 1");
        var car = Car.Main.transform.position;
        Assert.Equal(new[] { first, new IntPoint(car.x, car.z) }, MainPlayerController.Instance.IslandBuilder.path);
    }

    [Fact]
    public void CrossingTheRivalsTrailKillsTheRival()
    {
        var output = Play(IntoGame + "hold LeftArrow\nframes 8\nrelease LeftArrow\nframes 250");
        Assert.Contains("Player killed Rival", output);
        Assert.True(GameController.Instance.AllPlayers.Single(p => !p.IsMain).isDead);
    }

    [Fact]
    public void ACaptureOverTheRivalsIslandCutsIt()
    {
        Play(IntoGame + "hold LeftArrow\nframes 17\nrelease LeftArrow\nframes 100\nhold LeftArrow\nframes 33\nrelease LeftArrow\nframes 120");
        var rival = GameController.Instance.AllPlayers.Single(p => !p.IsMain);
        Assert.False(rival.isDead);
        Assert.InRange(rival.Island.Area, 28000, 30000);
        Assert.All(rival.Island.Path, p => Assert.NotEqual(1, Clipper.PointInPolygon(p, Island.Main.Path)));
    }

    [Fact]
    public void DeathFinishesTheRoundAndContinueBringsThePlayerAndJoystickBack()
    {
        var output = Play(IntoGame + "press RightArrow\nframes 75\nhold RightArrow\nframes 80\nshow");
        Assert.Contains("Player killed Player", output);
        Assert.Contains("Joystick (inactive)", output);
        Assert.False(GameController.Instance.IsRunning);
        var stopped = Car.Main.transform.position;

        Play(IntoGame + "press RightArrow\nframes 75\nhold RightArrow\nframes 80\nclick Continue");
        Assert.False(MainPlayerController.Instance.isDead);
        Assert.NotNull(GameObject.Find("Player"));
        Assert.NotNull(GameObject.Find("Joystick"));
        Assert.Equal(stopped, Car.Main.transform.position);
        Assert.True(GameController.Instance.IsRunning);
    }

    [Fact]
    public void TheMinimapCameraStaysAboveTheMainCar()
    {
        Play(IntoGame + "hold RightArrow\nframes 20");
        var car = Car.Main.transform.position;
        Assert.Equal((car.x, car.y + 100, car.z), (Position("MinimapCamera").x, Position("MinimapCamera").y, Position("MinimapCamera").z));
    }

    [Fact]
    public void SpaceSavesTheIslandAndJAndLLoadTheShapesTheLogNames()
    {
        var shapes = Path.Combine(Application.dataPath, "Resources", "InitialPaths");
        var output = Play(IntoGame + "press Space\nframes 2\npress Space\nframes 2\npress L\nframes 1");
        Assert.Contains("Saving path at " + Path.Combine(shapes, "3.json"), output);
        Assert.True(File.Exists(Path.Combine(shapes, "4.json")));
        Assert.Contains("PATH NUMBER = 2", output);
        Assert.Equal(6, Island.Main.Path.Count);

        Play(IntoGame + "press L\nframes 1\npress J\nframes 1");
        Assert.Equal(4, Island.Main.Path.Count);
    }

    [Fact]
    public void InTheDebugSceneAMouseDrawnLoopWaitsForSpaceAndGizmosDrawTheTrailAndIsland()
    {
        const string loop = "frames 2\nload Debug\nhold Mouse0\nmouse 98 150\nframes 1\nmouse 98 120\nframes 1\nmouse 98 95\nframes 1\nmouse 98 80\nframes 1\nmouse 60 80\nframes 1\nmouse 60 95\nframes 1\nmouse 60 120\nframes 1\nrelease Mouse0\nframes 1\n";
        var output = Play(loop + "menu Island Print path\ngizmos");
        Assert.Equal(269, Island.Main.Path.Count);
        var outlineArea = Island.Main.Area;
        Assert.Contains("new IntPoint(pathOffset.X + 225, pathOffset.Y + -64),new IntPoint(pathOffset.X + 235", output);
        Assert.Contains("Gizmos sphere (60.0, 0.0, 95.0) radius 0.5 RGBA(0.000, 0.000, 1.000, 1.000)", output);
        Assert.Contains("RGBA(1.000, 0.000, 1.000, 1.000)", output);

        Play(loop + "hold Space\nframes 1");
        Assert.True(Island.Main.Area > outlineArea);
    }
}
