/*
 * Picks the logo sprite once at Start: chineseLogo for "zh_cn" and englishLogo for any other
 * language, so later switches are not shown.
 */
using UnityEngine;
using UnityEngine.UI;

public class LogoChange : MonoBehaviour
{
    public Sprite chineseLogo, englishLogo;
    void Start()
    {
        Image img = GetComponent<Image>();
        if (UILocalization.instance.currentLanguage == "zh_cn")
        {
            img.sprite = chineseLogo;
        }
        else
        {
            img.sprite = englishLogo;
        }
    }
}
