/*
 * Keeps a Text in step with the shared LocallizedManager dictionary. On each language change event
 * it looks up the entry keyed by the selected KEY's name and writes it to the assigned Text or,
 * when none is assigned, to a Text on its own GameObject.
 */
using UnityEngine;
using UnityEngine.UI;

public class Locallized : MonoBehaviour
{
    public Text local;

    public KEY key;
    public enum KEY
    {
        Test1,
        Test2,
        Test3,
        Test4,
        Test5,
        Test6
    }

    void Awake()
    {
        LocallizedManager.DelegateLanguageEvent += ChangeLanguage;
    }

    void OnDestroy()
    {
        LocallizedManager.DelegateLanguageEvent -= ChangeLanguage;
    }

    public void ChangeLanguage(string strLanguage)
    {
        Refresh();

    }

    private void Refresh()
    {
        if (local != null)
        {
            Text t = local.GetComponent<Text>();
            if (t != null)
            {
                t.text = Get(key.ToString());
            }
        }
        else
        {
            Text t = gameObject.GetComponent<Text>();
            if (t != null)
            {
                t.text = Get(key.ToString());
            }
        }
    }

    /// <summary>
    /// A missing key gives an empty string instead of throwing.
    /// </summary>
    public string Get(string key)
    {
        string value;
        if (LocallizedManager.Dictionary.TryGetValue(key, out value))
        {
            return value;
        }

        return string.Empty;
    }

}
