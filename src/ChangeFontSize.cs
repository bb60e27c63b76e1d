/*
 * Sets this Text's font size once at Start from the current language: 55 for "zh_cn" and 45 for
 * any other; later language changes do not resize it.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChangeFontSize : MonoBehaviour
{
    Text textSelf;
    void Start()
    {
        textSelf = GetComponent<Text>();

        if (textSelf == null)
        {
            Debug.LogError("No Font!!!");
        }
        else
        {
            if (UILocalization.instance.currentLanguage == "zh_cn")
                textSelf.fontSize = 55;
            else
                textSelf.fontSize = 45;
        }
    }
}
