// Stand-in for UnityEngine's LayerMask (plain C#, no engine): a 32-bit layer mask and the layer names.
using System;

namespace UnityEngine
{
	[Serializable]
	public struct LayerMask
	{
		// Unity's built-in layers; any other name gets the next free user layer (8..31) on first use,
		// standing in for the project's layer settings.
		static readonly string[] _names = { "Default", "TransparentFX", "Ignore Raycast", null, "Water", "UI", null, null,
			null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null,
			null, null, null, null, null, null, null, null };

		int _mask;

		public static implicit operator int(LayerMask m) { return m._mask; }

		public static int NameToLayer(string layerName)
		{
			if (string.IsNullOrEmpty(layerName))
				return -1;
			int free = -1;
			for (int i = 0; i < 32; i++)
			{
				if (_names[i] == layerName)
					return i;
				if (free < 0 && i >= 8 && _names[i] == null)
					free = i;
			}
			if (free >= 0)
				_names[free] = layerName;
			return free;
		}
	}
}
