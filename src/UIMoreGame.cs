/*
 * A button that stays active only when UnityHelper.Current_PlatformType equals "IG". Hovering
 * shows an outline, and clicking opens a web page in the system browser.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class UIMoreGame : MonoBehaviour, IPointerClickHandler, IPointerEnterHandler, IPointerExitHandler
{

    public GameObject whiteOutLineObj;

    void Start()
    {
        if (UnityHelper.Current_PlatformType == "IG")
        {
            gameObject.SetActive(true);
        }
        else
        {
            gameObject.SetActive(false);
        }
    }
    public void OnPointerClick(PointerEventData eventData)
    {

        Application.OpenURL("http://www.play.cn/");

    }

    public void OnPointerEnter(PointerEventData data)
    {
        whiteOutLineObj.SetActive(true);
    }

    public void OnPointerExit(PointerEventData data)
    {
        whiteOutLineObj.SetActive(false);
    }
}
