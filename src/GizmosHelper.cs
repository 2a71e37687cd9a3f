/*
 * Draws two-dimensional ClipperLib integer points as Unity gizmos: single vertices as spheres, and
 * vertex lists as connected line segments that can be closed into a loop. DrawCircle approximates
 * a circle by sampling evenly spaced points and passes them to DrawEdges2D. Points are turned into
 * world positions through ToVector3. Because these calls use Unity's Gizmos API, they only show up
 * when called from a gizmo drawing callback.
 */
using System.Collections.Generic;
using System.Linq;
using ClipperLib;
using UnityEngine;

public static class GizmosHelper
    {
        public static void DrawVertices2D(IntPoint[] vertices)
        {
            if(vertices == null || vertices.Length == 0) return;
            foreach(var vertex in vertices) DrawVertex2D(vertex);
        }

        public static void DrawVertex2D(IntPoint vertex)
        {
            Gizmos.DrawSphere(vertex.ToVector3(), 0.5f);
        }

        public static void DrawCircle(IntPoint center, float radius, int vertexCount = 30)
        {
            // Angle step between samples, for example 30 vertices gives 2π/30, about 0.209 radians
            // (12 degrees). With zero vertices the loop never runs and nothing is drawn.
            var angle = Mathf.PI * 2 / vertexCount;
            var vertices = new List<IntPoint>();
            for(var i = 0; i < vertexCount; i++)
            {
                var curAngle = angle * i;
                // Each sample is handed to the IntPoint constructor, so coordinates end up in
                // integer form and small radii lose precision.
                vertices.Add(new IntPoint(center.X + Mathf.Cos(curAngle) * radius, center.Y + Mathf.Sin(curAngle) * radius));
            }
            DrawEdges2D(vertices.ToArray(), true);
        }

        public static void DrawEdges2D(IntPoint[] vertices, bool closed)
        {
            // Fewer than two points form no edge.
            if(vertices == null || vertices.Length <= 1) return;
            
            for(var i = 1; i < vertices.Length; i++)
            {
                var from = vertices[i - 1].ToVector3();
                var to = vertices[i].ToVector3();
                Gizmos.DrawLine(from, to);
            }

            if(closed)
            {
                // The closing segment joins the last vertex back to the first.
                Gizmos.DrawLine(vertices.First().ToVector3(), vertices.Last().ToVector3());
            }
        }
    }
