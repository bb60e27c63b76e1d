/*
 * Sits on a "_CheckDistance" object with a trigger collider: tells its listeners true when the
 * player enters and false when the player leaves. Subclasses raise the event through SendEvent.
 */
using UnityEngine;

public class CheckDistance : MonoBehaviour
{
	public event System.Action<bool> OnPlayerTrigger;
	public bool isPlayerNear;

	public virtual void OnTriggerEnter(Collider other)
	{
		if(other.CompareTag("Player"))
		{
			SendEvent(true);
		}
	}

	void OnTriggerExit(Collider other)
	{
		if(other.CompareTag("Player"))
		{
			SendEvent(false);
		}
	}

	// A derived class cannot raise the event itself.
	protected void SendEvent(bool isNear)
	{
		isPlayerNear = isNear;
		if(OnPlayerTrigger != null)
		{
			OnPlayerTrigger(isNear);
		}
	}
}
