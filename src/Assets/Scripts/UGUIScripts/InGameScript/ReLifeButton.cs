/*
 * Button handlers for the extra-life dialog: GetLife passes a fixed item identifier to
 * UnityHelper.Unity_Billing, and Close opens the gate panel through UGUIManager.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace Assets.Scripts.UGUIScripts.InGameScript
{	
	public class ReLifeButton : MonoBehaviour {
		public void GetLife() {
		
			UnityHelper.Unity_Billing("com.alvara.manuganu2.item1");
		}
		
		public void Close() {
			UGUIManager.Instance.OpenDialog(UGUIManager.DialogType.GatePanel, false);
		}
	}
}
