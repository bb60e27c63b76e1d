/*
 * Holds the current UI language and a static key-to-text dictionary shared by all Locallized
 * components. Setting Language reloads the dictionary and then raises DelegateLanguageEvent, so
 * subscribers read the new texts; Start selects English. Load fills ten test entries: one set for
 * English and another for every other language.
 */
using UnityEngine;
using System.Collections.Generic;

public class LocallizedManager : MonoBehaviour
{
    private static Dictionary<string, string> mDictionary = new Dictionary<string, string>();

    public delegate void DelegateLanguage(string strParam);
    public static event DelegateLanguage DelegateLanguageEvent;


    private static LocallizedManager mInstance = new LocallizedManager();

    public static Dictionary<string, string> Dictionary
    {
        get { return mDictionary; }
    }

    public static LocallizedManager Instance()
    {
        return mInstance;
    }

	/// <summary>
	/// Load must run before ChangeLanguage, or listeners refreshing in the event would read the
	/// previous language's texts.
	/// </summary>
	public LanguageType Language
     {
        set
         {
    		mlanguage = value;
    		Load(mlanguage.ToString());
    		ChangeLanguage(mlanguage.ToString());
        }
        get {return mlanguage;}
     }

    /// <summary>
    /// Subscribers get the stored mlanguage name, not the strLanguage argument, which is only
    /// logged. With no subscribers, only the log happens.
    /// </summary>
    public void ChangeLanguage(string strLanguage)
    {
        Logger.LogError("----------AlvaRaHelper.ChangeLanguageEvent:" + strLanguage);
        if (DelegateLanguageEvent != null)
        {
            DelegateLanguageEvent(mlanguage.ToString());
        }
    }
	
    public void Start( )
	 {
        Language = LanguageType.English;
    }
    /// <summary>
    /// Clearing first stops Dictionary.Add from throwing on keys left from the previous language.
    /// Only "English" selects the English set; any other name, such as "Korean", loads the
    /// Simplified set.
    /// </summary>
    private void Load(string strFile)
    {
        mDictionary.Clear();

        //test 调试代码
        if (strFile == "English")
        {
            mDictionary.Add("Test1", "English1");
            mDictionary.Add("Test2", "English2");
            mDictionary.Add("Test3", "English3");
            mDictionary.Add("Test4", "English4");
            mDictionary.Add("Test5", "English5");
            mDictionary.Add("Test6", "English6");
            mDictionary.Add("Test7", "English7");
            mDictionary.Add("Test8", "English8");
            mDictionary.Add("Test9", "English9");
            mDictionary.Add("Test10", "English10");
        }
        else
        {
            mDictionary.Add("Test1", "Simplified1");
            mDictionary.Add("Test2", "Simplified2");
            mDictionary.Add("Test3", "Simplified3");
            mDictionary.Add("Test4", "Simplified4");
            mDictionary.Add("Test5", "Simplified5");
            mDictionary.Add("Test6", "Simplified6");
            mDictionary.Add("Test7", "Simplified7");
            mDictionary.Add("Test8", "Simplified8");
            mDictionary.Add("Test9", "Simplified9");
            mDictionary.Add("Test10", "Simplified10");
        }
    }

    public enum LanguageType
    {
        English,
        ChineseTranditional,
        ChineseSimplified,
        Korean,
        Japanese,
    }

    LanguageType mlanguage;

    void Update()
    {

    }
}
