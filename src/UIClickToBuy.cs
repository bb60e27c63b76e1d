/*
 * On click, either hides the grandparent object for escape buttons or one named Image(Back), or
 * starts an in-app purchase. It then plays the menu click sound.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.EventSystems;
public class UIClickToBuy :MonoBehaviour,IPointerClickHandler
{
	public UGUIManager.DialogType type;

	public bool isEscape;

	private string objName;
	void Start () {
		objName = transform.name;
	}

	public void OnPointerClick(PointerEventData data) {
		if (isEscape || objName == "Image(Back)") {
			transform.parent.parent.gameObject.SetActive(false);
		} else {
			//BUY Button Click
			UnityHelper.Unity_Billing("com.alvara.manuganu2.item2");
		}
		MainMenuSFX.Instance.PlaySFX();
	}
}
