/*
 * Holds an island outline as an integer polygon and keeps its mesh, area and events in step with
 * it. Assigning Path rebuilds the mesh through GenerateMesh and raises onMeshUpdate. AppendPath
 * merges another polygon into the outline and raises onGrow. SubtractPath cuts one out and keeps
 * the piece holding the builder's first trail point. Start builds a circle around origin when
 * nothing assigned a path earlier.
 */
using System.Collections.Generic;
using System.Linq;
using ClipperLib;
using UnityEngine;
using UnityEngine.Events;
using Debug = UnityEngine.Debug;

[RequireComponent(typeof(MeshRenderer))]
[RequireComponent(typeof(MeshFilter))]
public class Island : MonoBehaviour {
    public class IslandEvent : UnityEvent<Island> {
    }

    MeshFilter meshFilter;
    [System.NonSerialized] public MeshRenderer meshRenderer;

    public static Island Main => PlayerController.Main.Island;

    public bool initialMesh = true;
    public int segmentCount = 20;
    public const int InitialRadius = 100;
    [System.NonSerialized] public IntPoint origin;
    [System.NonSerialized] public IslandEvent onMeshUpdate = new IslandEvent();
    [System.NonSerialized] public IslandEvent onGrow = new IslandEvent();

    public int Area { get; private set; }

    public Color MainColor {
        // Reading renderer.material gives this renderer its own material instance, so a color
        // change does not touch other renderers sharing the asset.
        get => meshRenderer.material.color;
        set => meshRenderer.material.color = value;
    }

    List<IntPoint> path = new List<IntPoint>();

    public List<IntPoint> Path {
        get { return path; }
        set {
            path = value;
            GenerateMesh();
        }
    }

    public Mesh MainMesh => meshFilter.mesh;

    private IslandBuilder builder;

    void Awake() {
        meshFilter = GetComponent<MeshFilter>();
        meshRenderer = GetComponent<MeshRenderer>();
        // The Island and its IslandBuilder must share a parent; GetComponentInChildren also
        // searches the parent itself.
        builder = transform.parent.GetComponentInChildren<IslandBuilder>();
    }

    void Start() {
        if (initialMesh && path.Count == 0) {
            CreateInitialMesh();
        }
    }

    public void CreateInitialMesh() {
        // With the default segmentCount of 20, this is a 20-point polygon of radius 100 around
        // origin.
        Path =  PolygonHelper.PathForCircle((int) origin.X, (int) origin.Y, InitialRadius, segmentCount);
    }

    [ContextMenu("Print path")]
    void PrintPath(){
        var str  = "var pathOffset = new IntPoint(0, 0);\n\n";
        str     += "var path = new IntPoint[] {\n";
        foreach (var x in path) {
            str+= $"new IntPoint(pathOffset.X + {x.X}, pathOffset.Y + {x.Y})";
            if(x != path.Last()) str+=",";
        }
        str += "};\n\n";
        str += "return path;";

        Debug.Log(str);
    }

    public void AppendPath(List<IntPoint> pathToAppend) {
        PolygonHelper.AssertOrientation(pathToAppend);
        var clipper = new Clipper();
        clipper.AddPath(path,         PolyType.ptSubject, true);
        clipper.AddPath(pathToAppend, PolyType.ptClip,    true);

        var result = new List<List<IntPoint>>();
        // Only the first output polygon is kept; an empty result leaves the outline unchanged and
        // skips onGrow.
        clipper.Execute(ClipType.ctUnion, result, PolyFillType.pftNonZero);
        if(result.Count == 0) return;
        Path = result[0];

        onGrow.Invoke(this);
    }

    public bool SubtractPath(List<IntPoint> pathToSubtract) {
        PolygonHelper.AssertOrientation(pathToSubtract);

        var clipper = new Clipper();
        clipper.AddPath(path, PolyType.ptSubject, true);
        clipper.AddPath(pathToSubtract, PolyType.ptClip, true);

        var result = new List<List<IntPoint>>();
        clipper.Execute(ClipType.ctDifference, result, PolyFillType.pftEvenOdd);
        // An empty difference means nothing is left, so false is returned and the outline is kept.
        if(result.Count == 0) return false;

        // The builder's first trail point is the player's anchor inside the island; if it lies
        // inside or on the cut polygon, the call fails and the outline is unchanged.
        if (builder.path.Count > 0 && Clipper.PointInPolygon(builder.path.First(), pathToSubtract) != 0) {
            Debug.Log("Player was killed because another has subtracted a mesh that him was inside.");
            return false;
        }

        if (result.Count == 1) {
            Path = result[0];
        }
        else {
            // With an empty trail no piece matches, so a split island always returns false here.
            var resultForPlayer = result.Find(x => builder.path.Count > 0 && Clipper.PointInPolygon(builder.path.First(), x) != 0);
            if (resultForPlayer == null) {
                Debug.Log("No solutions contains player exit point. Player will be considered dead.");
                return false;
            }

            Path = resultForPlayer;
        }

        // True only when Path was replaced.
        return true;
    }

    void GenerateMesh() {
        // Outlines of two points or fewer are skipped, so the mesh, Area and onMeshUpdate keep
        // their previous state.
        if(Path == null || Path.Count <= 2) return;
        var mesh = PolygonHelper.MeshForPath(Path);
        meshFilter.mesh = mesh;
        // Clipper's signed area, truncated to an int.
        Area = (int) Clipper.Area(path);
        onMeshUpdate.Invoke(this);
    }

    void OnDrawGizmos() {
        var center = PolygonHelper.GetCenter(path);
        var  radius = PolygonHelper.GetRadius(center, path);
        Gizmos.color = Color.magenta;
        GizmosHelper.DrawCircle(center, radius, 30);
    }
}
