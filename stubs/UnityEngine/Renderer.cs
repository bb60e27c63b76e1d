// Stand-in for UnityEngine's Renderer family (plain C#, no engine): draw state only, nothing is drawn.
using System;

namespace UnityEngine
{
	public class Renderer : Component
	{
		public bool enabled = true;
		public Material sharedMaterial;
		public string sortingLayerName = "Default";
		public int sortingOrder;
		public bool useLightProbes;
		public Transform lightProbeAnchor;
		[NonSerialized] Material _instance;

		// As Unity: the first read clones the shared material for this renderer alone.
		public Material material
		{
			get
			{
				if (_instance == null || sharedMaterial != _instance)
				{
					_instance = sharedMaterial == null ? new Material() : new Material(sharedMaterial);
					sharedMaterial = _instance;
				}
				return _instance;
			}
			set { sharedMaterial = _instance = value; }
		}
	}

	public class MeshRenderer : Renderer { }

	public class SkinnedMeshRenderer : Renderer { }

	public class TrailRenderer : Renderer { }

	public class LineRenderer : Renderer
	{
		Vector3[] _positions = new Vector3[2];

		public void SetVertexCount(int count) { Array.Resize(ref _positions, count); }
		public void SetPosition(int index, Vector3 position) { _positions[index] = position; }
	}

	public class MeshFilter : Component
	{
		public Mesh sharedMesh;
	}
}
