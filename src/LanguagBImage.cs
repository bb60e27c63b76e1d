/*
 * At Start, shows the flag sprite for the current language, taken from the ChangeImage on the same
 * object, and sets whether the about button is visible.
 */
using UnityEngine;

using UnityEngine.UI;
public class LanguagBImage : MonoBehaviour
{
    private Image Languageimg;
    public GameObject aboutBtn;

    // Use this for initialization
    void Start ()
    {
        Languageimg = this.gameObject.GetComponent<Image>();
        if(UILocalization.instance.currentLanguage == "zh_cn")
        {
              // Needs a ChangeImage on this object; any language other than these two leaves the
              // sprite unchanged.
              Languageimg.sprite = this.gameObject.GetComponent<ChangeImage>().tex[1];
        }
        if (UILocalization.instance.currentLanguage == "English")
        {
            Languageimg.sprite = this.gameObject.GetComponent<ChangeImage>().tex[0];
        }
        ClickChangeLanguage();
    }

    // Update is called once per frame
    void Update () {
		
	}
    public void ClickChangeLanguage()
    {
        // aboutBtn is shown only when UnityHelper.Current_PlatformType equals "IG".
        if(UnityHelper.Current_PlatformType == "IG")
        {
            aboutBtn.SetActive(true);
        }
        else
        {
            aboutBtn.SetActive(false);
        }
    }
}
