/*
 * Tracks the ad-free purchase. On Start, a saved unlock raises OnPurchaseAdFreeMode, and the
 * unlock and lock helpers store 1 or 0 under HasUnlockedAdFreeMode before raising their events.
 * When billing is reported as supported, it calls Restore. A flag lets Restore pass only once,
 * until a failed inventory query sets it again.
 */
using UnityEngine;

public class IAPManager : MonoBehaviour {

	/// <summary>
	/// The empty delegates let these events be raised without subscribers and without a null check.
	/// </summary>
	public static event System.Action OnPurchaseAdFreeMode = delegate {};
	public static event System.Action OnFailDoubleCheck = delegate {};
	
	private const string removeAdProductID = "manuganu2_remove_ad";
	
	private bool billingSupported;
	private bool _canCheckQuerry = true;

	private void Awake() {}

	private void OnEnable () {
	}
	
	private void OnDisable() {
	}

	private void Start() {
		if(GetSaveData.adFreeModeUnlocked)
			OnPurchaseAdFreeMode();
	}
	
	private void RemoveAd() {
	} 

	private void BillingSupportedEvent() {
		billingSupported = true;

		Restore();
	}
	
	private void BillingNotSupportedEvent( string error ) { billingSupported = false; }
	
	private void QueryInventoryFailedEvent( string error ) {
		// allowed to check again
		_canCheckQuerry = true;
	}
	
	private void PurchaseFailedEvent( string error ) {
	}

	private void Restore() {
		if( _canCheckQuerry ) {
			_canCheckQuerry = false;

			string[] productIds = new string[] { removeAdProductID };
		}
	}
	
	private void UnlockAdFreeMode() {
		PlayerPrefs.SetInt( "HasUnlockedAdFreeMode", 1 );

		OnPurchaseAdFreeMode();
	}

	private void LockAdFreeMode() {
		PlayerPrefs.SetInt( "HasUnlockedAdFreeMode", 0 );

		OnFailDoubleCheck();
	}


}
