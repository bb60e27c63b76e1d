// Stand-in for UnityEngine's Camera (plain C#, no engine): a perspective projection on Screen.width/height.
using System;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;
		public float nearClipPlane = 0.3f;
		public float farClipPlane = 1000f;
		public int cullingMask = -1;

		// First enabled live camera tagged MainCamera.
		public static Camera main
		{
			get
			{
				foreach (Camera c in Loop.Live<Camera>())
					if (c.enabled && c.CompareTag("MainCamera"))
						return c;
				return null;
			}
		}

		// Pixels per world unit at distance 1.
		float Focal()
		{
			return Screen.height * 0.5f / (float)Math.Tan(fieldOfView * Math.PI / 360.0);
		}

		// Screen x, y in pixels (origin bottom left), z = distance in front of the camera.
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Transform t = transform;
			Vector3 d = position - t.position;
			float z = Vector3.Dot(d, t.forward), f = z != 0f ? Focal() / z : 0f;
			return new Vector3(Screen.width * 0.5f + Vector3.Dot(d, t.right) * f, Screen.height * 0.5f + Vector3.Dot(d, t.up) * f, z);
		}

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			Transform t = transform;
			float f = position.z / Focal();
			return t.position + t.right * ((position.x - Screen.width * 0.5f) * f)
				+ t.up * ((position.y - Screen.height * 0.5f) * f) + t.forward * position.z;
		}

		internal bool Sees(Vector3 position)
		{
			Vector3 p = WorldToScreenPoint(position);
			return p.z >= nearClipPlane && p.z <= farClipPlane && p.x >= 0f && p.x <= Screen.width && p.y >= 0f && p.y <= Screen.height;
		}
	}
}
