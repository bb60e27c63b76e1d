/*
 * Base for dialog panels: Awake makes sure a CanvasGroup exists and fades non-mask dialogs in. The
 * public fade-out methods destroy the object once their tween finishes.
 */
using UnityEngine;
using DG.Tweening;

public class BaseDialog :MonoBehaviour
{
	public UGUIManager.DialogType dialogType; //面板类型

	public bool isScale; //是否放大

	public Transform scaleTrans; //哪个子物体缩放

	private CanvasGroup group;
		
	private void Awake ()
	{
		group = GetComponent<CanvasGroup> ();
		// Only a newly added group starts at alpha 0; an existing CanvasGroup fades from its own
		// alpha.
		if (group == null) {
			group=gameObject.AddComponent<CanvasGroup>();
			group.alpha=0;
		}
		if (dialogType != UGUIManager.DialogType.MaskCanvas) { //不是遮罩就会有淡入效果
						group.DOFade (1, 0.3f).SetEase (Ease.OutCubic); //淡入
			if (isScale && scaleTrans != null) {
								// From() starts scaleTrans at 1.5 and shrinks it back to its set
								// scale.
								scaleTrans.DOScale (1.5f, 0.2f).From ();   //缩放
						}
			
				}
				else {
						group.alpha=1;
				}

		
	}
	//开始子类销毁
	public void DestoryObj(){

		group.DOFade (0, 0.3f).SetEase (Ease.InQuad).OnComplete (DestorySelf);//淡出
	}

	public void DestoryEndPanel(){
		group.DOFade (0, 1f).SetEase (Ease.InQuad).OnComplete (DestorySelf);//淡出
	}
	//子类真正销毁代码
	private void DestorySelf () {
		Destroy (gameObject);
	}
	public void AlphaFade(int target) {
		group.DOFade (target, 1f).SetEase (Ease.InQuad);
	}
}
