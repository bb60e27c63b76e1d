/*
 * A hover effect: the outline object appears when the pointer enters and hides when it leaves.
 * imageChange is held here for subclasses such as UIMusicOnOffControl to recolour.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class UIMusicFXLanguageControl : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    public GameObject whiteOutLineObj;
    public Image imageChange;
    void Start()
    {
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
