// Stand-in for UnityEngine's Gizmos (plain C#, no engine): records what is drawn in Gizmos.Drawn.
using System.Collections.Generic;

namespace UnityEngine
{
	// One recorded gizmo: for "Line", Center is the start and Size the end; spheres use Radius.
	public struct GizmoShape
	{
		public string Shape;
		public Vector3 Center, Size;
		public float Radius;
		public Color Color;
	}

	public static class Gizmos
	{
		public static Color color = Color.white;
		public static readonly List<GizmoShape> Drawn = new List<GizmoShape>();

		static void Add(string shape, Vector3 center, Vector3 size, float radius)
		{
			Drawn.Add(new GizmoShape { Shape = shape, Center = center, Size = size, Radius = radius, Color = color });
		}

		public static void DrawLine(Vector3 from, Vector3 to) { Add("Line", from, to, 0f); }
		public static void DrawSphere(Vector3 center, float radius) { Add("Sphere", center, Vector3.one * (radius * 2f), radius); }
		public static void DrawWireSphere(Vector3 center, float radius) { Add("WireSphere", center, Vector3.one * (radius * 2f), radius); }
		public static void DrawCube(Vector3 center, Vector3 size) { Add("Cube", center, size, 0f); }
		public static void DrawWireCube(Vector3 center, Vector3 size) { Add("WireCube", center, size, 0f); }
	}
}
