// Stand-in for UnityEngine's Resources and TextAsset (plain C#, no engine): files under the output's Resources folder.
using System;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public static class Resources
	{
		static readonly string[] _textTypes = { ".txt", ".xml" };
		
		// A TextAsset for a text file, a silent placeholder AudioClip for a sound file, null when none exists.
		public static Object Load(string path)
		{
			string basePath = Path.Combine(AppContext.BaseDirectory, "Resources", path);
			string name = Path.GetFileName(path);
			foreach (string ext in _textTypes)
				if (File.Exists(basePath + ext))
					return new TextAsset(File.ReadAllBytes(basePath + ext)) { name = name };
			if (File.Exists(basePath + ".wav"))
				return AudioClip.Placeholder(name);
			return null;
		}
	}

	public class TextAsset : Object
	{
		readonly byte[] _bytes;

		internal TextAsset(byte[] bytes)
		{
			_bytes = bytes;
		}

		public string text
		{
			get
			{
				int bom = _bytes.Length >= 3 && _bytes[0] == 0xEF && _bytes[1] == 0xBB && _bytes[2] == 0xBF ? 3 : 0;
				return Encoding.UTF8.GetString(_bytes, bom, _bytes.Length - bom);
			}
		}

		public byte[] bytes { get { return _bytes; } }
	}
}
