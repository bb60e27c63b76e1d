/*
 * Same localization routine as LanguageText, but with key shown in the Inspector. The Text on this
 * object gets UILocalization's string for key at Start, on re-enable after Start, and on
 * OnLocalize when the language differs from mLanguage.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Attaching this script to a label will make it possible to localize it's content.
/// You can also call the Localize() function to force an update if needed.
/// </summary>

public class UILocalize : MonoBehaviour
{
	public string key;

	string mLanguage;
	/// <summary>
	/// Keeps the first OnEnable, which comes before Start, from localizing twice.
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
		UILocalization loc = UILocalization.instance;
		Text lbl = GetComponent<Text>();
		
		// If no localization key has been specified, use the label's text as the key
		if (string.IsNullOrEmpty(mLanguage) && string.IsNullOrEmpty(key) && lbl != null)
		{
			// The key is taken from the label only while nothing has been localized yet, since
			// afterwards the label holds translated text.
			key = lbl.text;
		}

		// If we still don't have a key, leave the value as blank
		string val = string.IsNullOrEmpty(key) ? string.Empty : loc.Get(key);

		// An empty key blanks the label instead of leaving its old text.
		if (lbl != null) lbl.text = val;
		mLanguage = loc.currentLanguage;
	}
}
