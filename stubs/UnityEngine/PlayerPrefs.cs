// Stand-in for UnityEngine's PlayerPrefs (plain C#, no engine): kept in memory and written to PlayerPrefs.txt under persistentDataPath.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> _values = new Dictionary<string, object>();

		static PlayerPrefs()
		{
			Load();
		}

		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

		public static int GetInt(string key, int defaultValue = 0)
		{
			return _values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
		}

		public static string GetString(string key, string defaultValue = "")
		{
			return _values.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
		}

		public static void SetInt(string key, int value) { Set(key, value); }
		public static void SetString(string key, string value) { Set(key, value ?? ""); }

		public static bool HasKey(string key)
		{
			return _values.ContainsKey(key);
		}

		public static void DeleteKey(string key)
		{
			if (_values.Remove(key))
				Save();
		}

		public static void DeleteAll()
		{
			_values.Clear();
			Save();
		}

		// "key = value" lines, sorted by key (Host.DumpPrefs).
		internal static string Dump()
		{
			List<string> keys = new List<string>(_values.Keys);
			keys.Sort(System.StringComparer.Ordinal);
			StringBuilder sb = new StringBuilder();
			foreach (string key in keys)
				sb.Append(key).Append(" = ").Append(_values[key].ToString()).Append('\n');
			return sb.ToString();
		}

		static void Set(string key, object value)
		{
			// Every Set, DeleteKey and DeleteAll writes the file at once, while Unity keeps
			// changes in memory until Save or quit.
			_values[key] = value;
			Save();
		}

		// One line per key: type letter, key and value, tab-separated and escaped.
		public static void Save()
		{
			StringBuilder sb = new StringBuilder();
			foreach (KeyValuePair<string, object> kv in _values)
			{
				string type = kv.Value is int ? "i" : "s";
				sb.Append(type).Append('\t').Append(Escape(kv.Key)).Append('\t').Append(Escape(kv.Value.ToString())).Append('\n');
			}
			Directory.CreateDirectory(Application.persistentDataPath);
			File.WriteAllText(FilePath, sb.ToString());
		}

		internal static void Load()
		{
			_values.Clear();
			if (!File.Exists(FilePath))
				return;
			foreach (string line in File.ReadAllLines(FilePath))
			{
				string[] parts = line.Split('\t');
				if (parts.Length != 3)
					continue;
				string key = Unescape(parts[1]), text = Unescape(parts[2]);
				_values[key] = parts[0] == "i" ? int.Parse(text, CultureInfo.InvariantCulture) : (object)text;
			}
		}

		static string Escape(string s)
		{
			return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
		}

		static string Unescape(string s)
		{
			StringBuilder sb = new StringBuilder();
			for (int i = 0; i < s.Length; i++)
			{
				char c = s[i];
				if (c == '\\' && i + 1 < s.Length)
				{
					c = s[++i];
					c = c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c;
				}
				sb.Append(c);
			}
			return sb.ToString();
		}
	}
}
