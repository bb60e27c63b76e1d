/*
 * Swaps this Image among the sprites in tex for the pause, music, sound and language buttons.
 * Pause and the toggles use tex[0] and tex[1]. ChangeLanguage steps through tex, picks the
 * language from the chosen sprite's name, then tells UGUIManager.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChangeImage : MonoBehaviour
{
    public Sprite[] tex;
    public GameObject pauseObj;

    Image spriteSelf;
    /// <summary>
    /// Both start false, so the first toggle shows tex[0].
    /// </summary>
    bool isMusicOn, isSoundOn;
    int languageNum;
    // Use this for initialization
    void Start()
    {
        spriteSelf = GetComponent<Image>();
    }

    public void Pause()
    {
        spriteSelf.sprite = tex[0];
        pauseObj.SetActive(true);
    }

    public void PauseClose()
    {
        spriteSelf.sprite = tex[1];
        pauseObj.SetActive(false);
    }

    public void ChangeMusic()
    {
        isMusicOn = !isMusicOn;
        if (isMusicOn)
        {
            spriteSelf.sprite = tex[0];
        }
        else
        {
            spriteSelf.sprite = tex[1];
        }
    }

    public void ChangeSound()
    {
        isSoundOn = !isSoundOn;
        if (isSoundOn)
        {
            spriteSelf.sprite = tex[0];
        }
        else
        {
            spriteSelf.sprite = tex[1];
        }
    }

    public void ChangeLanguage()
    {
        // From "zh_cn" the index is reset to 1 and then stepped to 2, which wraps to 0 when tex
        // holds two sprites; otherwise it steps from its last value. Example: in English with
        // languageNum 0, it becomes 1 and shows tex[1].
        if (UILocalization.instance.currentLanguage == "zh_cn")
        {
            //如果为中文，则将languageNum变为1 
            languageNum = 1;
        }
        languageNum++;
        if (languageNum >= tex.Length)
        {
            languageNum = 0;
        }
        spriteSelf.sprite = tex[languageNum];
        // A sprite named neither "English" nor "China" changes only the image, though UGUIManager
        // is still told.
        if (spriteSelf.sprite.name == "English") UILocalization.instance.ChangeLanguage("English");
        if (spriteSelf.sprite.name == "China") UILocalization.instance.ChangeLanguage("zh_cn");
        UGUIManager.Instance.ChangeLanguage();
    }
}
