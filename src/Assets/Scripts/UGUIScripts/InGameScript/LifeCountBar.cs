/*
 * Shows the player's lives as a row of images: OnEnable shows one slot per
 * GameManager.Instance.MaxLifeCount and hides the rest, then RefReshLifeBar repaints them;
 * Instence points at the most recently awakened bar.
 */
using UnityEngine.UI;
using UnityEngine;

namespace Assets.Scripts.UGUIScripts.InGameScript
{
	public class LifeCountBar : MonoBehaviour
	{
		public static LifeCountBar Instence;

		public Image[] imageLife;
		public Sprite spriteLife;
		public Sprite spriteLifeUsed;

		void Awake() {
			Instence = this;
		}

		void OnEnable()
		{
			for (int i = 0; i < imageLife.Length; i++) {
					if(i < GameManager.Instance.MaxLifeCount) {
					imageLife[i].gameObject.SetActive(true);
					}
					else{
					imageLife[i].gameObject.SetActive(false);
					}
			}
			RefReshLifeBar ();
		}
		
		public void RefReshLifeBar()
		{
			// Every shown slot is first set to used, then the first lifeCount are overwritten:
			// with MaxLifeCount 3 and lifeCount 1, slot 0 is full and slots 1 and 2 are used.
			// imageLife must hold at least MaxLifeCount entries.
			for(int i = 0; i < GameManager.Instance.MaxLifeCount; i++) {
				imageLife[i].sprite = spriteLifeUsed;
			}

			for(int j = 0; j < GameManager.Instance.lifeCount; j++) {
				imageLife[j].sprite = spriteLife;
			}
		}
	}
}
