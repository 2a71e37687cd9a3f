// Stand-in for the Unity engine: meshes, renderers, canvas, animator, a top-down camera, ground raycasts and gizmos.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Mesh : Object
    {
        public Vector3[] vertices = new Vector3[0];
        public int[] triangles = new int[0];
    }

    public class MeshFilter : Component
    {
        public Mesh mesh;
    }

    public class Material : Object
    {
        public Color color = Color.white;
    }

    public class Renderer : Component
    {
        public Material material = new Material();
    }

    public class MeshRenderer : Renderer
    {
    }

    public class Canvas : Behaviour
    {
    }

    public class Animator : Behaviour
    {
        public readonly Dictionary<string, bool> flags = new Dictionary<string, bool>();

        public void SetBool(string name, bool value) => flags[name] = value;
    }

    public class Camera : Behaviour
    {
        /// <summary>
        /// Picks the first enabled camera on an active object; Unity's Camera.main takes the first
        /// enabled camera tagged MainCamera.
        /// </summary>
        public static Camera main => Engine.objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c is object && c.enabled);

        /// <summary>
        /// Looking straight down: screen point (x, y) lies over world (x, y).
        /// </summary>
        public Ray ScreenPointToRay(Vector3 pos) => new Ray(new Vector3(pos.x, transform.position.y, pos.y), Vector3.down);
    }

    public struct Ray
    {
        public Vector3 origin, direction;

        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction;
        }
    }

    public struct RaycastHit
    {
        public Vector3 point;
    }

    public static class Physics
    {
        /// <summary>
        /// The only collider is the ground plane y = 0.
        /// </summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            // The hit point is filled in even when the ray misses; Unity leaves it default on a
            // miss.
            hitInfo = new RaycastHit { point = ray.origin + ray.direction * (-ray.origin.y / ray.direction.y) };
            return ray.origin.y * ray.direction.y < 0;
        }
    }

    public static class Gizmos
    {
        public static Color color { get; set; } = Color.white;

        public static void DrawLine(Vector3 from, Vector3 to) => Console.WriteLine($"Gizmos line {from} {to} {color}");
        public static void DrawSphere(Vector3 center, float radius) => Console.WriteLine($"Gizmos sphere {center} radius {radius} {color}");
        public static void DrawCube(Vector3 center, Vector3 size) => Console.WriteLine($"Gizmos cube {center} size {size} {color}");
    }
}
