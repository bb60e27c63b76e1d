/*
 * Shows a locked-key popup: it plays the fail sound, pops in the key and then its caption, and
 * deactivates the whole object after the key shrinks. The shrink starts four seconds later or on
 * the first click.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using UnityEngine.EventSystems;

public class KeyLocked : MonoBehaviour,IPointerClickHandler {

	/// <summary>
	/// 钥匙背景 Image
	/// </summary>
	public Transform keyOn;
	/// <summary>
	/// 文字说明背景 Image
	/// </summary>
	public Transform keyText;

	public AudioClip failFX;

	/// <summary>
	/// 避免屏幕重复点击
	/// </summary>
	private bool isClick;
	/// <summary>
	/// 关卡索引值
	/// </summary>
	private int levelIndex;

	
	void Start () {
		StartCoroutine (BigGateKeyOn ());
		if (failFX != null) {
			AudioManager.Instance.PlaySFX(failFX,SoundType.SFX,1f,1,true);
		}
	}
	IEnumerator BigGateKeyOn () {
		// From() grows keyOn from scale 0; the caption waits for this 1.5s pop.
		keyOn.DOScale (0, 1.5f).From ().SetEase (Ease.OutBack);
		yield return new WaitForSeconds (1.5f);
		keyText.gameObject.SetActive (true);
		keyText.DOScale (0, 1f).From ().SetEase (Ease.OutBack);
		yield return new WaitForSeconds (4);
		GoBack();
	}

	public void OnPointerClick(PointerEventData data) {
		// Only the first click calls GoBack; the timed call in BigGateKeyOn ignores isClick.
		if (!isClick) {
			isClick=true;
			GoBack();
		}
	}

	void GoBack() {
		keyOn.DOScale (0, 1.5f).SetEase (Ease.InQuad).OnComplete (NoActive);
	}
	
	void NoActive () {
		transform.gameObject.SetActive (false);
	}
}
