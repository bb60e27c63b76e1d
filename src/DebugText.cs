/*
 * Writes to the attached GUIText whether ad-free mode is unlocked, reading
 * GetSaveData.adFreeModeUnlocked once in Start. When the billing handlers are invoked, they
 * overwrite that text with status messages.
 */
using UnityEngine;

public class DebugText : MonoBehaviour {

	private void OnEnable() {
	}

	private void OnDisable() {
	}

	private void Start() {
		// Check For Ad Free Mode
		if (CheckPurchase()) {
			guiText.text = "Unlocked AdFreeMode";

		} else {
			guiText.text = "Ad is Active";
		}

	}
	private bool CheckPurchase() {
		return GetSaveData.adFreeModeUnlocked;
	}
	
	private void BillingSupportedEvent() {

		guiText.text = "Billing Supported";
		
	}

	private void BillingNotSupportedEvent(string error) {

		guiText.text = "Billing Not Supported";
	}

	private void QueryInventoryFailedEvent(string error) {

		// This is the only handler that shows the error string it receives; the other failure
		// handlers ignore theirs.
		guiText.text = "Querry Error : " + error;
	}

	private void PurchaseFailedEvent(string error) {

		guiText.text = "Purchase Failed";
	}
}
