/*
 * Collects the keys of the starting language's file. LoadContent finds the TextAsset in
 * UILocalization.instance.languages whose name equals startingLanguage, parses it with ByteReader
 * and keeps only the key list, in file order and with repeats. It runs from the constructor.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[ExecuteInEditMode]

public class LanguageService : MonoBehaviour
{
    private static LanguageService _instance;
    private List<string> _keys;

    private UILocalization _localization;


    #region Public Properties

    public static LanguageService Instance
    {
        get
        {
            // With no stored instance, each access builds a new service, which loads the keys
            // again.
            if (_instance == null)
            {
                return new LanguageService();
            }
            return _instance;
        }
    }

    public List<string> Files
    {
        get;
        set;
    }

    public List<string> Keys
    {
        get
        {
            return _keys;
        }
        set
        {
            _keys = value;
        }
    }

    #endregion

    public LanguageService()
    {
        LoadContent();
    }

    public void LoadContent()
    {
        // UILocalization.instance must exist here, because it is dereferenced without a check.
        _localization = UILocalization.instance;

        if(_localization.languages != null)
        {
            for(int i = 0,max = _localization.languages.Length; i < max;++i)
            {
                TextAsset asset = _localization.languages[i];

                if (asset != null && asset.name == _localization.startingLanguage)
                {
                    Load(asset);
                    // Only the first matching asset is loaded; with no match, Keys keeps its
                    // earlier value, which is null on a new service.
                    return;
                }
            }
        }

    }

    private void Load(TextAsset asset)
    {
        ByteReader reader = new ByteReader(asset);

        // The parsed dictionary is dropped; the call is made for the keyList it fills.
        reader.ReadDictionary();

        Keys = reader.keyList;
    }
}
