/*
 * Puts the localized string for key into the Text on this object, using UILocalization.instance.
 * It does so at Start, on later re-enables, and whenever a language change reaches OnLocalize.
 * mLanguage records the language last applied, so a repeated notification for that same language
 * is skipped.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Attaching this script to a label will make it possible to localize it's content.
/// You can also call the Localize() function to force an update if needed.
/// </summary>
//文字对应语言脚本
public class LanguageText : MonoBehaviour
{
	[HideInInspector]
	public string key;
	[HideInInspector]
	public string value;

	string mLanguage;
	/// <summary>
	/// Stops the first OnEnable, which runs before Start, from localizing as well; Start does it
	/// once, and later enables catch changes made while the object was disabled.
	/// </summary>
	bool mStarted = false;

	// Localize the widget when the language changes.
	void OnLocalize(UILocalization loc) { if (mLanguage != loc.currentLanguage) Localize(); }

	// Localize the widget on enable, but only if it has been started already
	void OnEnable() { if (mStarted && UILocalization.instance != null) Localize(); }

	// Localize the widget on start
	void Start()
	{
		mStarted = true;
		if (UILocalization.instance != null) Localize();
	}

	/// <summary>
	/// Force-localize the widget.
	/// </summary>
	public void Localize()
	{
		// UILocalization.instance must be non-null here; Start and OnEnable check it, but a direct
		// call does not.
		UILocalization loc = UILocalization.instance;
		Text lbl = GetComponent<Text>();

		// If no localization key has been specified, use the label's text as the key
		if (string.IsNullOrEmpty(mLanguage) && string.IsNullOrEmpty(key) && lbl != null)
		{
			// This happens only before the first localization, while mLanguage is empty;
			// afterwards the label holds a translation, which would be wrong as a key.
			key = lbl.text;
		}

		// If we still don't have a key, leave the value as blank
		string val = string.IsNullOrEmpty(key) ? string.Empty : loc.Get(key);

		if (lbl != null) lbl.text = val;
		mLanguage = loc.currentLanguage;
	}
}
