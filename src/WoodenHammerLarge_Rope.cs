/*
 * Each frame after updates, rotates this object to face target.
 */
using UnityEngine;

public class WoodenHammerLarge_Rope : MonoBehaviour
{
	public Transform target;
	
	
	#region UNITY_FUNTION
	// ====================
	private void LateUpdate()
	{
		transform.LookAt(target);
	}
	#endregion
}
