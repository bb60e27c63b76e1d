/*
 * Holds the strings of the current language, parsed with ByteReader from the TextAsset in
 * languages that bears its name ("English", "zh_cn"). Awake loads the language saved in
 * PlayerPrefs "Language", else startingLanguage. ChangeLanguage saves the choice and tells the
 * UI through CanvasRoot.Broadcast("OnLocalize", this).
 */
using System.Collections.Generic;
using UnityEngine;

public class UILocalization : MonoBehaviour
{
	public static UILocalization instance;

	public string startingLanguage = "English";
	public TextAsset[] languages;

	private Dictionary<string, string> _strings = new Dictionary<string, string>();
	private string _language;

	public string currentLanguage { get { return _language; } }

	private void Awake()
	{
		instance = this;
		Load(PlayerPrefs.GetString("Language", startingLanguage));
	}

	// The string for key in the current language, or the key itself when it has none.
	public string Get(string key)
	{
		string val;
		return _strings.TryGetValue(key, out val) ? val : key;
	}

	public void ChangeLanguage(string name)
	{
		Load(name);
		PlayerPrefs.SetString("Language", name);
		CanvasRoot.Broadcast("OnLocalize", this);
	}

	private void Load(string name)
	{
		foreach (TextAsset asset in languages)
		{
			if (asset.name == name)
			{
				_strings = new ByteReader(asset).ReadDictionary();
				_language = name;
			}
		}
	}
}
