/*
 * One of the two triggers beside a RollingBall: when the player enters, tells the ball to
 * roll (enableBall true, the start trigger) or to stop (enableBall false, the stop trigger).
 */
using System;
using UnityEngine;

public class RollingBallOnOffTrigger : MonoBehaviour
{
	public bool enableBall = true;

	public event Action<bool> OnRollingBallEnable;

	void OnTriggerEnter(Collider col)
	{
		if (col.CompareTag("Player") && OnRollingBallEnable != null)
		{
			OnRollingBallEnable(enableBall);
		}
	}
}
