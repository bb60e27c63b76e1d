/*
 * Restore-purchases button: with a network it shows a mask and calls UnityHelper.Unity_Restore,
 * otherwise it shows a no-network message. UnityHelper events, handled only while enabled, decide
 * the outcome: timeout, success and failure each open a localized message dialog. ShowMash cancels
 * the restore and hides the mask. Hovering the pointer toggles a white outline.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using DG.Tweening;


public class UIRenew : MonoBehaviour,IPointerEnterHandler, IPointerExitHandler {
	
	public GameObject whiteOutLineObj;
	
	public Transform dialog;
	public Text Centext;
	
	public GameObject _GameObjectMash;
	void Start() {
		// Deactivating here runs OnDisable, so the handlers stay unsubscribed until the object is
		// enabled again.
		gameObject.SetActive (false);
		
		dialog.GetComponent<CanvasGroup>().alpha = 0;
	}
	void OnEnable()
	{
		UnityHelper.TimeOutEvent  += TimeOut;
		UnityHelper.Success+=Success;
		UnityHelper.Failure+=Failure;
		UnityHelper.ShowMash += _ShowMash;
	}
	void OnDisable()
	{
		UnityHelper.TimeOutEvent -= TimeOut;
		UnityHelper.Success-=Success;
		UnityHelper.Failure-=Failure;
		UnityHelper.ShowMash -= _ShowMash;
	}
	//恢复购买点击事件
	public void ClickButton () {
		if (UnityHelper.IsNetWork()) {
			
			_GameObjectMash.SetActive(true);
			
			UnityHelper.Unity_Restore ();
		} else {
			OpenDialog("Message/NoNetwork");
		}
	}
	//遮罩显示时间
	public void _ShowMash()
	{
		UnityHelper.Unity_RestoreCancel ();
		_GameObjectMash.SetActive (false);
	}
	
	public void TimeOut ()
	{
		OpenDialog("Message/NoNetwork");
	}
	
	public void Success () {
		OpenDialog("Message/RestoreSuccess");
	}
	public void Failure()
	{
		OpenDialog("Message/RestoreFailure");
	}
	//打开对话框
	public void OpenDialog(string Key) {
		Centext.text = UILocalization.instance.Get("" + Key + "");
		dialog.gameObject.SetActive(true);
		dialog.GetComponent<CanvasGroup>().DOFade(1, 0.5f).SetEase(Ease.OutQuad);
	}
	
	public void ClickOK()
	{
		// The dialog is deactivated only after the fade-out completes.
		dialog.GetComponent<CanvasGroup>().DOFade(0, 0.5f).SetEase(Ease.InQuad)
			.OnComplete(() => dialog.gameObject.SetActive (false));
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
