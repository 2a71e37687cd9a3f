/*
 * Records a player's trail as integer points and grows the island when the trail leaves it and
 * returns. Each FixedUpdate samples a position, from the transform's x/z or a mouse raycast, and
 * TryToInsertVertex decides whether the point anchors, extends or closes the trail. While the
 * trail extends, it checks for crossings of other live players' trails, which kills their owners,
 * and of its own trail, which stops it. On closing, the trail ends are clipped to the island edge,
 * the island outline between them is appended, and the island takes the union before Restart
 * begins again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using ClipperLib;
using Debug = UnityEngine.Debug;

/// <summary>
/// A crossing of a trail end segment with the island outline. index is i for the outline edge from
/// i-1 to i, and Count-1 for the closing edge from the last vertex to vertex 0.
/// </summary>
public class Intersection {
    public IntPoint point;
    public int index;
}

public class IslandBuilder : MonoBehaviour {
    public Island island;
    public float minVertexDistance = 10;
    /// <summary>
    /// Compared with Clipper.DistanceSqrd to avoid a square root; the default 10 gives 100.
    /// </summary>
    [NonSerialized] public float MinVertexDistanceSqrd;
    public bool capturesWorldMovement = true;
    public List<IntPoint> path = new List<IntPoint>();
    public bool drawsGizmos = true;
    [NonSerialized] public UnityEvent onStartPath = new UnityEvent();
    [NonSerialized] public UnityEvent onClosePath = new UnityEvent();
    [NonSerialized] public UnityEvent onIntersectSelf = new UnityEvent();
    public bool debugging;

    public Intersection firstIntersection,
                        lastIntersection;
    /// <summary>
    /// finished stops sampling until Restart, and selfIntersection marks a trail that crossed
    /// itself.
    /// </summary>
    bool isInside, finished, selfIntersection;

    void Awake() {
        MinVertexDistanceSqrd = minVertexDistance * minVertexDistance;
    }

    void Start() {
        if (path.Count == 0) {
            CaptureMovement();
        }
    }

    /// <summary>
    /// Set in OnPathClosed and cleared by Restart; with debugging off, Restart runs in the same
    /// call, so only debugging leaves it true.
    /// </summary>
    public bool IsBuildingPath => firstIntersection != null;

    public void Restart() {
        // Keeps the first trail point, if there is one, as the new start.
        var firstPath = path.Take(1).ToList();
        path.Clear();
        path.AddRange(firstPath);
        // Samples the position at once: with a one-point trail this either moves the anchor or,
        // from outside, starts a new trail.
        CaptureMovement();
        firstIntersection = null;
        lastIntersection = null;
        finished = false;
        selfIntersection = false;
    }

    void FixedUpdate() {
        if(Input.GetKeyDown(KeyCode.R))
            Restart();

        // After a close or a self-crossing, sampling stops; while debugging, holding Space applies
        // a finished trail that did not cross itself.
        if (finished) {
            if (debugging && !selfIntersection && Input.GetKey(KeyCode.Space)) {
                IncrementIsland();
            }

            return;
        }

        CaptureMovement();
    }

    void CaptureMovement() {
        // World movement takes priority, and the mouse is only read while its left button is held.
        if (capturesWorldMovement) CaptureWorldMovement();
        else if (Input.GetMouseButton(0))
            CaptureMouseMovement();
    }

    /// <summary>
    /// PointInPolygon returns 1 inside, 0 outside and -1 on the boundary.
    /// </summary>
    void TryToInsertVertex(IntPoint vertex) {
        var islandPath = island.Path;

        var ins = Clipper.PointInPolygon(vertex, islandPath);
        // Boundary points are ignored entirely and never added to the trail.
        if(ins == -1) return;
        // Check for minimum distance.
        if (path.Count > 0 && Clipper.DistanceSqrd(path.Last(), vertex) < MinVertexDistanceSqrd) {
            return;
        }
        isInside = ins == 1;
        // An empty trail only takes an inside point as its anchor, so outside samples are dropped
        // until the player is on the island.
        if (path.Count == 0) {
            if (ins == 1) path.Add(vertex);
            return;
        }

        // With one point, the trail's anchor moves with the player while they stay inside. An
        // outside point starts the trail.
        if (path.Count == 1) {
            if (ins == 1) {
                path.Add(vertex);
                CheckIntersectsOther();
                path.RemoveAt(0);
                return;
            }

            if (ins == 0) {
                path.Add(vertex);
                onStartPath.Invoke();
            }

            return;
        }

        // This runs before the vertex is added, so it tests the segment ending at the previous
        // point; the new segment is tested on the next accepted sample.
        CheckIntersectsOther();
        if(ins != -1) path.Add(vertex);

        // Self-intersection and closing can both happen on the same point. A trail that crosses
        // itself is not closed.
        FinishIfIntersectsSelf();
        // Example: anchor inside, two outside points, then an inside point closes the trail.
        if (ins == 1 && !selfIntersection) {
            OnPathClosed();
            return;
        }
    }

    void CaptureWorldMovement() {
        // World x and z map to the polygon plane, truncated to whole units.
        var position = new IntPoint(transform.position.x, transform.position.z);
        TryToInsertVertex(position);
    }

    void CaptureMouseMovement() {
        var mainCamera = Camera.main;
        var ray = mainCamera.ScreenPointToRay(Input.mousePosition);
        RaycastHit hit;
        // Nothing is recorded unless the mouse ray hits a collider; Camera.main must exist.
        if (!Physics.Raycast(ray, out hit)) {
            return;
        }

        var hitPoint = new IntPoint(hit.point.x, hit.point.z);
        TryToInsertVertex(hitPoint);
    }

    /// <summary>
    /// Uses the first segment (anchor to first outside point) or the last segment (last outside
    /// point to re-entry point), and returns the first outline edge it crosses in index order, with
    /// the closing edge tested last. Returns null for trails under two points or with no crossing.
    /// </summary>
    Intersection FindExtremityIntersection(bool first) {
        if(path.Count < 2) return null;
        IntPoint a, b;
        if (first) {
            a = path[0];
            b = path[1];
        }
        else {
            a = path[path.Count - 2];
            b = path[path.Count - 1];
        }

        var islandPath = island.Path;
        Intersection intersection = null;

        for (int i = 1; i < islandPath.Count; i++) {
            var c = islandPath[i - 1];
            var d = islandPath[i];
            intersection = FindIntersection(i, first, a, b, c, d);
            if (intersection != null) {
                return intersection;
            }
        }

        var e = islandPath[0];
        var f = islandPath.Last();
        intersection = FindIntersection(islandPath.Count - 1, first, a, b, e, f);

        return intersection;
    }

    Intersection FindIntersection(int index, bool first, IntPoint a1, IntPoint a2, IntPoint b1, IntPoint b2) {
        if (LineHelper.Intersection(a1, a2, b1, b2, out var result)) {
            return new Intersection() {index = index, point = result};
        }

        return null;
    }

    void FinishIfIntersectsSelf() {
        if (CheckSelfIntersection()) {
            finished = true;
            selfIntersection = true;
            onIntersectSelf.Invoke();
        }
    }

    /// <summary>
    /// Tests the newest segment against every earlier one except its neighbour, which shares point
    /// p0. With 4 points, count is 2 and only segment 0–1 is tested against 2–3.
    /// </summary>
    bool CheckSelfIntersection() {
        if (path.Count < 4) return false;
        var count  = path.Count - 2;
        var p0   = path[path.Count - 2];
        var p1   = path[path.Count - 1];

        for (int i = 1; i < count; i++) {
            var p2 = path[i - 1];
            var p3 = path[i];
            if (LineHelper.Intersects(p0, p1, p2, p3)) {
                return true;
            }
        }
        return false;
    }

    void CheckIntersectsOther() {
        if(path.Count <= 1) return;
        var allPlayers = GameController.Instance.AllPlayers;
        // Other live players only, so a dead player's trail cannot kill.
        var others = allPlayers.Where(x => !x.isDead).Select(x => x.IslandBuilder).Where(x => x != this);
        var p0   = path[path.Count - 2];
        var p1   = path[path.Count - 1];
        var thisPlayer = allPlayers.FirstOrDefault(x => x.IslandBuilder == this);
        if(thisPlayer == null) {
            Debug.LogError("How come thisPlayer is null!?");
            return;
        }
        foreach (var builder in others) {
            for (int i = 1; i < builder.path.Count; i++) {
                var p2   = builder.path[i - 1];
                var p3   = builder.path[i];
                // Each crossing segment calls Kill on the owner of that trail; the device vibrates
                // only when the victim is the main player.
                if (LineHelper.Intersects(p0, p1, p2, p3)) {
                    var playerController =  builder.GetComponentInParent<PlayerController>();
                    playerController.Kill(thisPlayer);
                    if (playerController.IsMain) {
                        Vibration.ImpactLight();
                    }
                }
            }
        }
    }

    int LoopIslandPathIndex(int index) {
        var islandPath = island.Path;
        // Wraps any index into 0..Count-1: with 20 vertices, -1 gives 19 and 21 gives 1.
        return ((index % islandPath.Count) + islandPath.Count) % islandPath.Count;
    }

    void OnPathClosed() {
        finished = true;
        PolygonHelper.AssertOrientation(path);
        firstIntersection = FindExtremityIntersection(true);
        lastIntersection = FindExtremityIntersection(false);
        // If an end does not reach the outline, the trail stays finished and unchanged until
        // Restart.
        if (firstIntersection == null || lastIntersection == null) {
            return;
        }

        // Example: in a 20-point outline, both ends cross edge 5 (vertices 4–5). First becomes
        // vertex 4 and its point, so the walk below adds vertices 6 to 19 and then 0 to 3.
        if (firstIntersection.index == lastIntersection.index) {
            firstIntersection.index = LoopIslandPathIndex(firstIntersection.index - 1);
            firstIntersection.point = island.Path[firstIntersection.index];
        }

        // The inside anchor and the inside closing point are replaced by the two crossing points,
        // so the trail starts and ends on the outline.
        path.RemoveAt(0);
        path.RemoveAt(path.Count - 1);

        path.Insert(0, firstIntersection.point);
        path.Add(lastIntersection.point);

        // Closes the loop along the outline: with last.index 12 and first.index 5 on 20 vertices,
        // vertices 13 to 19 and then 0 to 4 are appended.
        path = GetResultantPath(true);

        // onClosePath fires after IncrementIsland, so listeners already see the grown island and a
        // reset trail.
        if (!debugging) {
            IncrementIsland();
        }

        onClosePath.Invoke();
    }

    void IncrementIsland() {
        island.AppendPath(path);
        // Restart keeps path[0], which is now the entry crossing point, as the next anchor.
        Restart();
    }

    List<IntPoint> GetResultantPath(bool forward) {
        var delta = forward ? 1 : -1;
        List<IntPoint> result = new List<IntPoint>(path);
        var index = LoopIslandPathIndex(lastIntersection.index + delta);
        var islandPath = island.Path;
        while (index != firstIntersection.index) {
            result.Add(islandPath[index]);
            index = LoopIslandPathIndex(index + delta);
        }

        return result;
    }

    void OnDrawGizmos() {
        if(!drawsGizmos) return;
        var pathArray = path.ToArray();

        // Set color to the path.
        Gizmos.color = selfIntersection ? Color.red : Color.blue;
        GizmosHelper.DrawEdges2D(pathArray, false);
        GizmosHelper.DrawVertices2D(pathArray);

        if (firstIntersection != null) {
            Gizmos.color = Color.green;
            Gizmos.DrawCube(new Vector3(firstIntersection.point.X, 0, firstIntersection.point.Y), Vector3.one * 2);
        }

        if (lastIntersection != null) {
            Gizmos.color = Color.yellow;
            Gizmos.DrawCube(new Vector3(lastIntersection.point.X, 0, lastIntersection.point.Y), Vector3.one * 2);
        }
    }
}
