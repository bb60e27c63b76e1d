/*
 * Shows the chapter-unlocked key popup and writes a localized caption with the chapter number from
 * EndPanel.nextBigLevelText. It plays the win sound, pops in the key while its light pulses, then
 * shows the caption. After four seconds or the first click it shrinks the key and deactivates the
 * object.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class KeyOn : MonoBehaviour,IPointerClickHandler {
	/// <summary>
	/// 钥匙背景 Image
	/// </summary>
	public Transform keyOn;
	
	/// <summary>
	/// 钥匙背景 Image
	/// </summary>
	public Transform keyLight;

	/// <summary>
	/// 文字说明背景 Image
	/// </summary>
	public Text keyText;

	public AudioClip winFX;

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
		if (winFX != null) {
			AudioManager.Instance.PlaySFX(winFX,SoundType.SFX,1f,1,true);
		}
		string NextBigLevel = EndPanel.nextBigLevelText.ToString ();
		// Any language other than zh_cn gets the English text.
		if (UILocalization.instance.currentLanguage == "zh_cn") {
			
			keyText.text = "恭喜您解锁第<Color=Yellow>  "+NextBigLevel+" </Color> 章的世界！";
				
		} else {
			
			keyText.text = "Congratulations  unlocking  Chapter  <Color=Yellow>"+NextBigLevel+" </Color>!";
				
		}
	}
	IEnumerator BigGateKeyOn () {
		keyOn.DOScale (0, 1.5f).From ().SetEase (Ease.OutBack);
		if (keyLight != null) {
		
			// Loops of -1 with Yoyo repeat without end, fading the light to 0.5 alpha and back.
			keyLight.GetComponent<Image> ().DOFade (0.5f, 1.5f).SetEase (Ease.InOutSine).SetLoops (-1, LoopType.Yoyo);
		}
		yield return new WaitForSeconds (1.5f);
		keyText.gameObject.SetActive (true);
		keyText.transform.DOScale (0, 1f).From ().SetEase (Ease.OutBack);
		yield return new WaitForSeconds (4);
		GoBack();
	}

	public void OnPointerClick(PointerEventData data) {
		// Only the first click calls GoBack; the timed call in BigGateKeyOn is not guarded by
		// isClick.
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
